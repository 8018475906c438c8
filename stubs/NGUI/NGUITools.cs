// Small working replacement of the NGUI UI kit, written from the game's calls: NGUITools.PlaySound (through one
// AudioSource of the engine stand-in, at NGUI's sound volume) and NGUITools.AddChild (a prefab instance as a child).
using UnityEngine;

static public class NGUITools
{
	static AudioSource mSource;
	static bool mLoaded = false;
	static float mGlobalVolume = 1f;

	// NGUI's global sound volume, kept in PlayerPrefs "Sound".
	static public float soundVolume
	{
		get
		{
			if (!mLoaded)
			{
				mLoaded = true;
				mGlobalVolume = PlayerPrefs.GetFloat("Sound", 1f);
			}
			return mGlobalVolume;
		}
		set
		{
			if (mGlobalVolume != value)
			{
				mLoaded = true;
				mGlobalVolume = value;
				PlayerPrefs.SetFloat("Sound", value);
			}
		}
	}

	static public AudioSource PlaySound (AudioClip clip) { return PlaySound(clip, 1f, 1f); }

	static public AudioSource PlaySound (AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }

	static public AudioSource PlaySound (AudioClip clip, float volume, float pitch)
	{
		volume *= soundVolume;

		if (clip != null && volume > 0.01f)
		{
			if (mSource == null)
			{
				GameObject go = new GameObject("NGUITools.PlaySound");
				mSource = go.AddComponent<AudioSource>();
			}
			mSource.clip = clip;
			mSource.volume = volume;
			mSource.pitch = pitch;
			mSource.Play();
			return mSource;
		}
		return null;
	}

	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;

		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
