/*
 * Holds game sound data in static lists and plays clips through AudioSources chosen by the caller.
 * Awake must run before any other call. It caches this object's AudioSource for UI sounds and
 * loads the SoundEffect entries and the UI clips. Two seconds later it drops a set of effect
 * entries. Weapons call AudioInjection or AudioSet once to fetch an entry, then pass it to
 * Audio_Play. Other callers play by index and volume. Audio_Off stops a unit's looping sound.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;

public class Ingame_Sound_Manager : MonoBehaviour
{
    /// <summary>
    /// Static lists are shared by every instance, and a second Awake refills the effect list.
    /// </summary>
    static private System.Collections.Generic.List<SoundStatus> EffectSoundList = new List<SoundStatus>();
    static private System.Collections.Generic.List<SoundStatus> WalkSoundList = new List<SoundStatus>();
    static AudioClip[] UI_Source;
    static AudioSource Audio;

    void Awake()
    {
        Audio = GetComponent<AudioSource>();

        TextAsset textasset = Resources.Load("XML/Unit/Ingame_Sound") as TextAsset;
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(textasset.text);
        XmlNodeList xmlnodelist = xmldoc.GetElementsByTagName("SoundEffect");
        // Clearing first stops a reloaded scene from doubling the entries.
        EffectSoundList.Clear();
        foreach (XmlNode xmlnode in xmlnodelist)
        {
            EffectSoundList.Add(new SoundStatus(xmlnode));
        }

        UI_Source = Resources.LoadAll<AudioClip>("Sound/UI");

        // The removal runs two seconds after Awake, so entries fetched in that window are still
        // found.
        Invoke("EffectSoundListReset", 2);
    }

    void EffectSoundListReset()
    {
        // Walking backwards lets entries be removed without skipping the next one. Substring(4)
        // needs every Index to be at least four characters long, or it throws.
        for(int i=EffectSoundList.Count-1;i>=0;i--)
        {
            if(EffectSoundList[i].Index.Substring(4) == "1101" || EffectSoundList[i].Index.Substring(4) == "2101")
            {
                EffectSoundList.Remove(EffectSoundList[i]);
            }
        }
    }

    static public void UI_Play(string AudioName)
    {
        // Every clip with a matching name plays, so duplicate names play more than once; an
        // unknown name plays nothing.
        foreach(AudioClip Sound in UI_Source)
        {
            if(Sound.name == AudioName)
            {
                Audio.PlayOneShot(Sound,1);
            }
        }
    }

    static public void UI_Play(string AudioName, float Volume)
    {
        foreach (AudioClip Sound in UI_Source)
        {
            if (Sound.name == AudioName)
            {
                Audio.PlayOneShot(Sound,Volume);
            }
        }
    }

    /// <summary>
    /// Returns the first entry with an equal Index, or default(SoundStatus) when none matches.
    /// </summary>
    static public SoundStatus AudioInjection(string SoundIndex)
    {
        for (int i = 0; i < EffectSoundList.Count; i++)
        {
            if (EffectSoundList[i].Index == SoundIndex)
            {
                return EffectSoundList[i];
            }
        }

        return default(SoundStatus);
    }

    static public void Audio_Play(AudioSource Source, SoundStatus Status)
    {
        // Muted effects or an entry without an Index play nothing. Random.Range with an int upper
        // bound never returns Count, but SoundResources must not be empty.
        if (XmlSaveLoad.Status_Data.EffectSoundVolume == 0 || Status.Index == null)
            return;
        if (Status.LoopType)
        {
            // A looping entry replaces the source's clip and restarts it at the current effect
            // volume.
            Source.loop = true;
            Source.clip = Status.SoundResources[UnityEngine.Random.Range(0, Status.SoundResources.Count)];
            Source.volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
            Source.Play();
        }
        else
        {
            Source.PlayOneShot(Status.SoundResources[UnityEngine.Random.Range(0, Status.SoundResources.Count)], XmlSaveLoad.Status_Data.EffectSoundVolume);
        }
    }

    /// <summary>
    /// Unlike the overload above, this one takes the volume from the caller, and a volume of 0
    /// returns before any lookup.
    /// </summary>
    static public void Audio_Play(AudioSource Source, string SoundIndex, float Volume)
    {
        if (Volume == 0)
            return;


        // The scan does not stop at a match, so every entry with this index plays.
        for (int i = 0; i < EffectSoundList.Count; i++)
        {
            if (EffectSoundList[i].Index == SoundIndex)
            {
                if (EffectSoundList[i].LoopType == false)
                {
                    Source.loop = false;
                    if (EffectSoundList[i].SoundResources.Count != 1)
                        Source.PlayOneShot(EffectSoundList[i].SoundResources[UnityEngine.Random.Range(0, EffectSoundList[i].SoundResources.Count)], Volume);
                    else
                        Source.PlayOneShot(EffectSoundList[i].SoundResources[0], Volume);
                }
                else
                {
                    Source.loop = true;

                    if (EffectSoundList[i].SoundResources.Count != 1)
                    {
                        Source.clip = EffectSoundList[i].SoundResources[UnityEngine.Random.Range(0, EffectSoundList[i].SoundResources.Count)];
                        Source.volume = Volume;
                        Source.Play();
                    }
                    else
                    {
                        Source.clip = EffectSoundList[i].SoundResources[UnityEngine.Random.Range(0, EffectSoundList[i].SoundResources.Count)];
                        Source.volume = Volume;
                        Source.Play();
                    }
                }
            }
        }
    }

    static public void Audio_Off(GameObject Unit)
    {
        // Clearing loop and clip before Stop keeps a later Play from resuming the old looping
        // sound.
        Unit.GetComponent<AudioSource>().loop = false;
        Unit.GetComponent<AudioSource>().clip = null;
        Unit.GetComponent<AudioSource>().Stop();
    }

    static public void Walk_Play(GameObject Unit, string Index)
    {
        // Only the first clip of each matching walk entry is played, at full PlayOneShot volume.
        for (int i = 0; i < WalkSoundList.Count; i++)
        {
            if (WalkSoundList[i].Index == Index)
            {
                Unit.GetComponent<AudioSource>().PlayOneShot(WalkSoundList[i].SoundResources[0]);
            }
        }
    }

    /// <summary>
    /// Differs from AudioInjection only in the miss case, where it returns a freshly constructed
    /// SoundStatus.
    /// </summary>
    static public SoundStatus AudioSet(string Index)
    {
        SoundStatus Temp;
        Temp = new SoundStatus();
        for (int i = 0; i < EffectSoundList.Count; i++)
        {
            if (EffectSoundList[i].Index == Index)
            {
                Temp = EffectSoundList[i];
                return Temp;
            }
        }

        return Temp;
    }
}
