/*
 * Pools AudioSources for ship-scene sound effects and keeps music and effect volumes in step with
 * the option values. Update starts LoadSound when Sequence is -1. Sequence holds at 10 while the
 * coroutine builds SoundDB, which sets it to 0. From then on each frame returns finished sources
 * to the ready pool and pushes volume changes. SoundDB reads sound definitions from an XML
 * resource and clones a template child into a ready pool of 20. SoundUse moves a ready source into
 * a looping list or a one-shot list, and SoundReturn moves it back.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;

public class InShip_SoundManager : MonoBehaviour
{
    public SoundDB _SoundDB;

    /// <summary>
    /// These fields set SoundDB's starting volumes and are the targets whenever
    /// XmlSaveLoad.Game_Data is null.
    /// </summary>
    public float MusicVolume;
    public float EffecVolume;

    public Transform CamOBJ;

    /// <summary>
    /// -1 starts loading, 10 waits for the coroutine, and 0 runs the per-frame pool return and
    /// volume sync.
    /// </summary>
    public int Sequence = -1;

    void Start()
    {

    }

    void Update()
    {
        switch (this.Sequence)
        {
            case -1:
                StartCoroutine(LoadSound());
                this.Sequence = 10;
                break;
            case 0:
                this._SoundDB.SoundReturn();
                OptionBgmVolumeControl();
                OptionSeVolumeControl();
                break;
        }
    }

    /// <summary>
    /// When Game_Data exists, the music volume comes from Status_Data; otherwise the inspector
    /// field is used. SoundDB is only called when the value differs.
    /// </summary>
    public void OptionBgmVolumeControl()
    {
        if (XmlSaveLoad.Game_Data != null)
        {
            if (this._SoundDB.MusicVolume != XmlSaveLoad.Status_Data.MusicVolume)
            {
                this._SoundDB.MusicVolumeControl(XmlSaveLoad.Status_Data.MusicVolume);
            }
        }
        else
        {
            if (this._SoundDB.MusicVolume != MusicVolume)
            {
                this._SoundDB.MusicVolumeControl(MusicVolume);
            }
        }
    }

    public void OptionSeVolumeControl()
    {
        if (XmlSaveLoad.Game_Data != null)
        {
            if (this._SoundDB.EffecVolume != XmlSaveLoad.Status_Data.EffectSoundVolume)
            {
                this._SoundDB.EffecVolumeControl(XmlSaveLoad.Status_Data.EffectSoundVolume);
            }
        }
        else
        {
            if (this._SoundDB.EffecVolume != EffecVolume)
            {
                this._SoundDB.EffecVolumeControl(EffecVolume);
            }
        }
    }

    /// <summary>
    /// SoundDB is built before the yield. Sequence becomes 0 only afterwards, so Update never calls
    /// into a null SoundDB.
    /// </summary>
    private IEnumerator LoadSound()
    {
        this._SoundDB = new SoundDB(CamOBJ, this.transform, MusicVolume, EffecVolume);
        yield return new WaitForSeconds(0.0f);

        Sequence = 0;
        Debug.Log("LoadSound End : " + Time.time);
    }

    [System.Serializable]
    public class SoundDB
    {
        //카메라 변수.
        public Transform CamOBJ;
        /// <summary>
        /// Sound definitions, looked up by their Index in SoundUse.
        /// </summary>
        public List<ClipStatus> SoundDataList;
        /// <summary>
        /// Inactive sources that are ready for use; SoundUse takes index 0 and grows the pool when
        /// it is empty.
        /// </summary>
        public List<AudioSource> SoundReadyPool;
        public List<AudioSource> SoundLoopingPool;            //루핑 사운드 배열.
        public List<float> SoundLoopingStartTime;             //루핑 사운드 시작 시간 배열.
        public List<AudioSource> SoundOneShotPool;            //루핑 X 사운드 배열.
        public List<float> SoundOneShotStartTime;             //루핑 X 사운드 시작 시간 배열.
        public Transform SoundPF;                             //사운드 오브젝트 프리팹.
        public float EffecVolume;
        public float MusicVolume;
        public AudioSource BGM;                               //인게임 배경 음향.
        public float SoundArea;                               //사운드 출력 영역.
        /// <summary>
        /// CamOBJ needs a child named "BGMAudio" for BGM to be set. The first child of rootTrans is
        /// the template, and it is deactivated so that its clones start inactive.
        /// </summary>
        public SoundDB(Transform CamOBJ, Transform rootTrans, float MusicVolume, float EffecVolume)
        {
            this.CamOBJ = CamOBJ;
            this.MusicVolume = MusicVolume;
            this.EffecVolume = EffecVolume;

            for (int i = 0; i < CamOBJ.childCount; i++)
            {
                if (CamOBJ.GetChild(i).name == "BGMAudio")
                {
                    this.BGM = CamOBJ.GetChild(i).GetComponent<AudioSource>();
                }
            }
            TextAsset xmlObj = Resources.Load("XML/Ship/Inship_Sound") as TextAsset;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(xmlObj.text);
            XmlNodeList xmlElement = xmldoc.GetElementsByTagName("SoundEffect");
            this.SoundDataList = new List<ClipStatus>();
            foreach (XmlNode xn in xmlElement)
            {
                this.SoundDataList.Add(new ClipStatus(xn));
            }

            this.SoundPF = rootTrans.GetChild(0);
            this.SoundPF.gameObject.SetActive(false);

            AudioSource AS = this.SoundPF.GetComponent<AudioSource>();
            // The template's maxDistance sets how far from the camera a one-shot may be before
            // SoundUse skips it.
            this.SoundArea = AS.maxDistance;

            this.SoundReadyPool = new List<AudioSource>();
            this.SoundLoopingPool = new List<AudioSource>();
            this.SoundLoopingStartTime = new List<float>();
            this.SoundOneShotPool = new List<AudioSource>();
            this.SoundOneShotStartTime = new List<float>();
            // Creates 20 ready sources up front.
            for (int i = 0; i < 20; i++)
            {
                CreatePool();
            }

            Resources.UnloadAsset(xmlObj);
        }

        /// <summary>
        /// Updates looping sources whose parent is active and one-shots whose clip length has not
        /// yet run out. The plain effect volume is assigned, so the random per-play factor from
        /// SoundUse is not kept.
        /// </summary>
        public void EffecVolumeControl(float newVolume)
        {
            if (this.EffecVolume != newVolume)
            {
                this.EffecVolume = newVolume;

                for (int i = 0; i < SoundLoopingPool.Count; i++)
                {
                    if (SoundLoopingPool[i].transform.parent.gameObject.activeSelf)
                    {
                        this.SoundLoopingPool[i].volume = this.EffecVolume;
                    }
                }
                for (int i = 0; i < SoundOneShotPool.Count; i++)
                {
                    if ((this.SoundOneShotPool[i].clip.length + SoundOneShotStartTime[i]) >= Time.time)
                    {
                        this.SoundOneShotPool[i].volume = this.EffecVolume;
                    }
                }
            }
        }

        public void MusicVolumeControl(float newVolume)
        {
            if (this.MusicVolume != newVolume)
            {
                this.MusicVolume = newVolume;
                this.BGM.volume = this.MusicVolume;
            }
        }

        /// <summary>
        /// The clone is placed beside the template under the same parent, and it stays inactive
        /// until SoundUse activates it.
        /// </summary>
        public void CreatePool()
        {
            Transform tempObj = GameObject.Instantiate(SoundPF, Vector3.zero, Quaternion.identity) as Transform;
            tempObj.parent = this.SoundPF.parent;

            AudioSource ready = tempObj.GetComponent<AudioSource>();

            SoundReadyPool.Add(ready);
        }

        /// <summary>
        /// Searches the definitions in order for a matching Index; an unknown Index plays nothing.
        /// The clip is chosen at random from the definition's clips. The volume is a random value
        /// between MinVolume and MaxVolume times EffecVolume: 0.6–0.8 with an effect volume of 0.5
        /// gives 0.3–0.4.
        /// </summary>
        public void SoundUse(int Index, Transform attachOBJ)
        {
            for (int i = 0; i < SoundDataList.Count; i++)
            {
                ClipStatus Table = SoundDataList[i];

                if (SoundReadyPool.Count == 0)
                {
                    CreatePool();
                }

                if (Table.Index == Index)
                {
                    if (!Table.LoopType)
                    {
                        // Comparing squared distances avoids a square root. Looping sounds skip
                        // this check and always play.
                        if ((CamOBJ.position - attachOBJ.position).sqrMagnitude > Mathf.Pow(SoundArea, 2))
                        {
                            return;
                        }
                    }

                    AudioSource tempSound;
                    tempSound = SoundReadyPool[0];

                    tempSound.gameObject.SetActive(true);
                    tempSound.transform.position = attachOBJ.position;
                    tempSound.clip = Table.SoundResources[UnityEngine.Random.Range(0, Table.SoundResources.Count)];
                    tempSound.volume = UnityEngine.Random.Range(Table.MinVolume, Table.MaxVolume) * this.EffecVolume;

                    // The source leaves the ready pool here. Its start time goes into a list whose
                    // indexes line up with the pool it joins.
                    SoundReadyPool.Remove(tempSound);

                    if (Table.LoopType)
                    {
                        this.SoundLoopingStartTime.Add(Time.time);
                        this.SoundLoopingPool.Add(tempSound);
                        tempSound.loop = true;
                        // Parenting a loop to its target makes it follow the target. It also lets
                        // SoundReturn reclaim the loop once that parent is inactive.
                        tempSound.transform.parent = attachOBJ;
                    }
                    else
                    {
                        this.SoundOneShotStartTime.Add(Time.time);
                        this.SoundOneShotPool.Add(tempSound);
                        tempSound.loop = false;
                    }
                    tempSound.Play();
                    break;
                }
            }
        }

        /// <summary>
        /// Plays a clip given directly instead of by Index, with a random volume of 0.5–1.0 times
        /// EffecVolume.
        /// </summary>
        public void SoundUse(AudioClip Clip, bool LoopType, Transform attachOBJ)
        {
            if (!LoopType)
            {
                if ((CamOBJ.position - attachOBJ.position).sqrMagnitude > Mathf.Pow(SoundArea, 2))
                {
                    return;
                }
            }

            if (SoundReadyPool.Count == 0)
            {
                CreatePool();
            }

            AudioSource tempSound;
            tempSound = SoundReadyPool[0];

            tempSound.gameObject.SetActive(true);
            tempSound.transform.position = attachOBJ.position;
            tempSound.clip = Clip;
            tempSound.volume = UnityEngine.Random.Range(0.5f, 1.0f) * this.EffecVolume;

            SoundReadyPool.Remove(tempSound);

            if (LoopType)
            {
                this.SoundLoopingStartTime.Add(Time.time);
                this.SoundLoopingPool.Add(tempSound);
                tempSound.loop = true;
                tempSound.transform.parent = attachOBJ;
            }
            else
            {
                this.SoundOneShotStartTime.Add(Time.time);
                this.SoundOneShotPool.Add(tempSound);
                tempSound.loop = false;
            }
            tempSound.Play();            
        }

        /// <summary>
        /// Loops come back when their parent is inactive, and one-shots once start time plus clip
        /// length has passed. Each returned source is reparented under the template's parent,
        /// deactivated, and removed together with its start time.
        /// </summary>
        public void SoundReturn()
        {
            for (int i = 0; i < SoundLoopingPool.Count; i++)
            {
                if (!SoundLoopingPool[i].transform.parent.gameObject.activeSelf)
                {
                    SoundReadyPool.Add(SoundLoopingPool[i]);
                    SoundLoopingPool[i].transform.parent = this.SoundPF.parent;
                    SoundLoopingPool[i].gameObject.SetActive(false);
                    SoundLoopingPool.RemoveAt(i);
                    SoundLoopingStartTime.RemoveAt(i);
                }
            }
            for (int i = 0; i < SoundOneShotPool.Count; i++)
            {
                if ((SoundOneShotPool[i].clip.length + SoundOneShotStartTime[i]) < Time.time)
                {
                    SoundReadyPool.Add(SoundOneShotPool[i]);
                    SoundOneShotPool[i].transform.parent = this.SoundPF.parent;
                    SoundOneShotPool[i].gameObject.SetActive(false);
                    SoundOneShotPool.RemoveAt(i);
                    SoundOneShotStartTime.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// One XML definition holds an Index, a set of numbered clips, a volume range and a looping
        /// flag.
        /// </summary>
        [System.Serializable]
        public class ClipStatus
        {
            public int Index;
            public List<AudioClip> SoundResources;
            public float MinVolume;
            public float MaxVolume;
            public bool LoopType;

            public ClipStatus(XmlNode xn)
            {
                SoundResources = new List<AudioClip>();
                int MaxCount = int.Parse(xn["ResourceMaxCount"].InnerText);
                for (int i = 1; i <= MaxCount; i++)
                {
                    // Clip paths are the resource name plus "0" plus a count that starts at 1. A
                    // name "X" with count 3 loads Sound/InShip/X01, X02 and X03.
                    string LoadData = "Sound/InShip/"+ xn["ResourceName"].InnerText + "0" + i;
                    SoundResources.Add(Resources.Load(LoadData) as AudioClip);
                }
                Index = int.Parse(xn["Index"].InnerText);

                // Parsing with the invariant culture means values such as "0.5" are read the same
                // way on any system locale.
                MinVolume = float.Parse(xn["MinVolume"].InnerText, CultureInfo.InvariantCulture);
                MaxVolume = float.Parse(xn["MaxVolume"].InnerText, CultureInfo.InvariantCulture);

                LoopType = bool.Parse(xn["LoopType"].InnerText);
            }
        }
    }
}
