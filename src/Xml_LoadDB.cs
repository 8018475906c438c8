/*
 * Fills two color tables on the first Update and starts a coroutine that builds the skill, weapon,
 * ship and event databases one after another, then sets XMLLoadEnd. EventDB parses five XML text
 * resources into lists. Object statuses are grouped by mission and object type, and waves are
 * grouped by difficulty. Its Select methods find entries by index or pick waves at random.
 * XML_LoadDB_NonCorutine performs the same loading in one call without yielding. Other code should
 * wait for XMLLoadEnd before reading the databases.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class InShip_LoadDB : MonoBehaviour
{
    private float corEndTime;

    public bool tempLoadBool;
    public bool starmapLoadBool;

    public Color[] Function_ColorSetting;

    public Color[] Skill_ColorSetting;

    public GameObject UIRoot;

    //이 값이 false 일 경우 XML 파일 로딩이 완료되지 않은 상태이고, true 일 경우 XML 파일 로딩이 완료된 상태이다.
    public bool XMLLoadEnd;
    public bool aa;

    public SkillDB _SkillDB;
    public WeaponDB _WeaponDB;
    public ShipDB _ShipDB;
    public EventDB _EventDB;

    /// <summary>
    /// -1 means loading has not started. Update moves it to 10 right after starting the coroutine,
    /// so the load starts only once.
    /// </summary>
    int updateSequence = -1;

    /// <summary>
    /// Channels are given as 0–255 values divided by 255. For example, 133/255 ≈ 0.52 is the green
    /// part of the energy color.
    /// </summary>
    void ColorSetting()
    {
        Function_ColorSetting = new Color[8];
        //0 Energy
        Function_ColorSetting[0] = new Color(1, (float)133 / 255, (float)13 / 255);
        //1 Weapon
        Function_ColorSetting[1] = new Color((float)205 / 255, 1, 1);
        //2 Hull
        Function_ColorSetting[2] = new Color((float)84 / 255, (float)77 / 255, (float)77 / 255);
        //3 Option
        Function_ColorSetting[3] = Color.gray;
        //4 UseMaterial
        Function_ColorSetting[4] = new Color(1, 1, 1);
        //5 Xenocide Background
        Function_ColorSetting[5] = new Color((float)78 / 255, (float)85 / 255, (float)101 / 255);
        //6 Intriks Background
        Function_ColorSetting[6] = new Color((float)198 / 255, 0, 0);
        //7 UnionSYS Background
        Function_ColorSetting[7] = new Color((float)2 / 255, (float)247 / 255, (float)198 / 255);

        Skill_ColorSetting = new Color[4];
        //0 Energy
        Skill_ColorSetting[0] = new Color((float)2 / 255, (float)247 / 255, (float)198 / 255);
        //1 Weapon
        Skill_ColorSetting[1] = new Color((float)14 / 255, (float)247 / 255, (float)2 / 255);
        //2 Hull
        Skill_ColorSetting[2] = Color.red;
        //3 Option
        Skill_ColorSetting[3] = new Color((float)2 / 255, (float)192 / 255, (float)247 / 255);
    }

    void Start()
    {

    }

    void Update()
    {
        switch (updateSequence)
        {
            // This runs on the first Update only, because updateSequence leaves -1 here.
            case -1:
                {
                    ColorSetting();
                    StartCoroutine(XML_LoadDB());
                    print("InShip_LoadDB Before WaitAndPrint Finishes " + Time.time);
                    updateSequence = 10;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    void XML_LoadDB_NonCorutine()
    {
        _SkillDB = new SkillDB();

        if (UIRoot != null)
        {
            for (int i = 0; i < UIRoot.transform.childCount; i++)
            {
                Transform childUI = UIRoot.transform.GetChild(i);
                // A UIRoot child is linked to every skill with useRange above 0 whose useAngle, as
                // text, equals the child's name. For example, a child named "3" attaches to each
                // such skill with useAngle 3. A later matching child replaces an earlier one.
                for (int j = 0; j < _SkillDB.user_Skills.Count; j++)
                {
                    if (_SkillDB.user_Skills[j].useRange > 0 && childUI.name == _SkillDB.user_Skills[j].useAngle.ToString())
                    {
                        _SkillDB.user_Skills[j].skillUI = childUI;
                    }
                }
            }
        }

        _WeaponDB = new WeaponDB();
        _ShipDB = new ShipDB();
        _EventDB = new EventDB();

        // Set last, so a true value means all four database fields are assigned.
        XMLLoadEnd = true;
    }

    IEnumerator XML_LoadDB()
    {
        _SkillDB = new SkillDB();

        if (UIRoot != null)
        {
            for (int i = 0; i < UIRoot.transform.childCount; i++)
            {
                Transform childUI = UIRoot.transform.GetChild(i);
                for (int j = 0; j < _SkillDB.user_Skills.Count; j++)
                {
                    if (_SkillDB.user_Skills[j].useRange > 0 && childUI.name == _SkillDB.user_Skills[j].useAngle.ToString())
                    {
                        _SkillDB.user_Skills[j].skillUI = childUI;
                    }
                }
            }
        }

        // Each yield suspends the coroutine, so the remaining database builds are spread over
        // later frames instead of one long call.
        yield return new WaitForSeconds(0f);
        _WeaponDB = new WeaponDB();

        yield return new WaitForSeconds(0f);
        _ShipDB = new ShipDB();

        yield return new WaitForSeconds(0f);
        _EventDB = new EventDB();

        yield return new WaitForSeconds(0f);
        XMLLoadEnd = true;
    }

    /// <summary>
    /// Every list is built in the constructor, so an instance is ready to query as soon as it
    /// exists.
    /// </summary>
    public class EventDB
    {
        public List<MissionDBStatus> MissionDB_List;

        public List<StageSetDBStatus> StageSetDB_List;

        public List<ObjectCreatePointStatus> ObjectCreatePoint_List;

        public List<ObjectStatusContainer> ObjectStatusContainer_List;

        public List<WaveDBStatusContainer> WaveDBStatusContainer_List;

        public bool loadEnd;

        /// <summary>
        /// The five resources are loaded, parsed and unloaded in turn. A missing resource leaves
        /// asset null, and reading its text throws, so the remaining lists and loadEnd are not set.
        /// </summary>
        public EventDB()
        {
            TextAsset asset = Resources.Load("XML/Ship/Inship_Mission_DB") as TextAsset;
            XmlDocument xmlDataDB = new XmlDocument();
            xmlDataDB.LoadXml(asset.text);

            XmlNodeList xmlNodeList;

            //이벤트 정보 DB 불러오기
            xmlNodeList = xmlDataDB.GetElementsByTagName("Mission");
            MissionDB_List = new List<MissionDBStatus>();
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                MissionDB_List.Add(new MissionDBStatus(xmlNode));
            }

            Resources.UnloadAsset(asset);

			asset = Resources.Load ("XML/Ship/Inship_StageSet_DB") as TextAsset;
			xmlDataDB = new XmlDocument ();
			xmlDataDB.LoadXml (asset.text);

			xmlNodeList = xmlDataDB.GetElementsByTagName("StageSet");
			StageSetDB_List = new List<StageSetDBStatus>();
			foreach (XmlNode xmlNode in xmlNodeList)
			{
				StageSetDB_List.Add(new StageSetDBStatus (xmlNode));
			}

			Resources.UnloadAsset(asset);

            //Object CreatePoint 불러오기
            asset = Resources.Load("XML/Ship/Inship_Object_CreatePoint") as TextAsset;
            xmlDataDB = new XmlDocument();
            xmlDataDB.LoadXml(asset.text);

            // Entries in this resource are also tagged ObjectStatus but are read as
            // ObjectCreatePointStatus.
            xmlNodeList = xmlDataDB.GetElementsByTagName("ObjectStatus");
            ObjectCreatePoint_List = new List<ObjectCreatePointStatus>();
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                ObjectCreatePoint_List.Add(new ObjectCreatePointStatus(xmlNode));
            }

            Resources.UnloadAsset(asset);

            asset = Resources.Load("XML/Ship/Inship_Object_Status") as TextAsset;
            xmlDataDB = new XmlDocument();
            xmlDataDB.LoadXml(asset.text);

            xmlNodeList = xmlDataDB.GetElementsByTagName("ObjectStatus");
            ObjectStatusContainer_List = new List<ObjectStatusContainer>();
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                ObjectStatus OS = new ObjectStatus(xmlNode);

                // Entries are grouped into one container per (MissionType, ObjectType) pair, in
                // order of first appearance. Matching entries are appended to the existing
                // container by a linear search.
                bool b = false;
                for (int i = 0; i < ObjectStatusContainer_List.Count; i++)
                {
                    if (ObjectStatusContainer_List[i].MissionType == OS.MissionType && ObjectStatusContainer_List[i].ObjectType == OS.ObjectType)
                    {
                        b = true;
                        ObjectStatusContainer_List[i].ObjectStatus_List.Add(OS);
                        break;
                    }
                }
                if (!b)
                {
                    ObjectStatusContainer container = new ObjectStatusContainer();
                    container.MissionType = OS.MissionType;
                    container.ObjectType = OS.ObjectType;
                    container.ObjectStatus_List.Add(OS);
                    ObjectStatusContainer_List.Add(container);
                }
            }

            Resources.UnloadAsset(asset);

            asset = Resources.Load("XML/Ship/Inship_Enemey_Wave_DB") as TextAsset;
            xmlDataDB = new XmlDocument();
            xmlDataDB.LoadXml(asset.text);

            xmlNodeList = xmlDataDB.GetElementsByTagName("EnemyWave");
            WaveDBStatusContainer_List = new List<WaveDBStatusContainer>();
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                WaveDBStatus WS = new WaveDBStatus(xmlNode);

                // Waves are grouped the same way, with one container per DifficultyType.
                bool b = false;
                for (int i = 0; i < WaveDBStatusContainer_List.Count; i++)
                {
                    if (WaveDBStatusContainer_List[i].DifficaltyType == WS.DifficultyType)
                    {
                        b = true;
                        WaveDBStatusContainer_List[i].WaveDB_List.Add(WS);
                        break;
                    }
                }
                if (!b)
                {
                    WaveDBStatusContainer container = new WaveDBStatusContainer();
                    container.DifficaltyType = WS.DifficultyType;
                    container.WaveDB_List.Add(WS);
                    WaveDBStatusContainer_List.Add(container);
                }
            }

            Resources.UnloadAsset(asset);

            loadEnd = true;
        }



        /// <summary>
        /// Returns the first mission whose MissionIndex equals EventIndex, or null when none
        /// matches.
        /// </summary>
        public MissionDBStatus SelectMissionDBStatusFilter(string EventIndex)
        {
            MissionDBStatus filter = null;
            foreach (MissionDBStatus objects in MissionDB_List)
            {
                if (objects.MissionIndex == EventIndex)
                {
                    filter = objects;
					break;
                }
            }
            return filter;
        }

		public StageSetDBStatus SelectStageSetDBStatusFilter (string EventIndex)
		{
			StageSetDBStatus filter = null;
			foreach (StageSetDBStatus objects in StageSetDB_List)
			{
				if (objects.Index == EventIndex)
				{
					filter = objects;
					break;
				}
			}
			return filter;
		}

        /// <summary>
        /// Consumes the caller's list. Each matched index is removed, and the scan stops once the
        /// list is empty, leaving the caller only indexes that were not found. Results follow
        /// ObjectCreatePoint_List order rather than request order. A request ["A","A"] adds the
        /// same A entry twice.
        /// </summary>
        public List<ObjectCreatePointStatus> SelectObjectCreatePointStatusFilter(List<string> UsePointIndex_List)
        {
            List<ObjectCreatePointStatus> filter = new List<ObjectCreatePointStatus>();
            foreach (ObjectCreatePointStatus objects in ObjectCreatePoint_List)
            {
                for (int i = 0; i < UsePointIndex_List.Count; i++)
                {
                    if (objects.Index == UsePointIndex_List[i])
                    {
                        // Removing at i and then stepping i back makes the loop re-check the index
                        // that moved into position i.
                        UsePointIndex_List.RemoveAt(i--);
                        filter.Add(objects);
                    }
                }
                if (UsePointIndex_List.Count == 0)
                    break;
            }
            return filter;
        }

        /// <summary>
        /// Pairs the two lists by position, so they must be the same length. Matched pairs are
        /// removed from both lists, like the create-point filter. Each match adds the container's
        /// own list rather than a copy, so changing a result changes the database.
        /// </summary>
        public List<List<ObjectStatus>> SelectObjectStatusFilter(List<int> UseObjMissionType_List, List<int> UseObjObjectType_List)
        {
            List<List<ObjectStatus>> filter = new List<List<ObjectStatus>>();
            foreach (ObjectStatusContainer objects in ObjectStatusContainer_List)
            {
                for (int i = 0; i < UseObjMissionType_List.Count; i++)
                {
                    if (objects.MissionType == UseObjMissionType_List[i] && objects.ObjectType == UseObjObjectType_List[i])
                    {
                        UseObjMissionType_List.RemoveAt(i);
                        UseObjObjectType_List.RemoveAt(i--);
                        filter.Add(objects.ObjectStatus_List);
                    }
                }
                if (UseObjMissionType_List.Count == 0)
                    break;
            }
            return filter;
        }

        /// <summary>
        /// Picks WaveCount waves at random, with repeats allowed, from the container for that
        /// difficulty. An unknown difficulty returns an empty list. The integer Random.Range
        /// excludes its upper bound, so the index always lands inside WaveDB_List.
        /// </summary>
        public List<WaveDBStatus> SelectWaveDBStatusFilter(int DifficaltyType, int WaveCount)
        {

            List<WaveDBStatus> rtn_list = new List<WaveDBStatus>();

            foreach (WaveDBStatusContainer container in WaveDBStatusContainer_List)
            {
                if (container.DifficaltyType == DifficaltyType)
                {
                    for (int i = 0; i < WaveCount; i++)
                    {
                        rtn_list.Add(container.WaveDB_List[(int)Random.Range(0, container.WaveDB_List.Count)]);
                    }
                    break;
                }
            }

            return rtn_list;
        }

        /// <summary>
        /// Created only with its first status already added, so ObjectStatus_List is never empty
        /// once stored.
        /// </summary>
        public class ObjectStatusContainer
        {
            public int MissionType;
            public int ObjectType;
            public List<ObjectStatus> ObjectStatus_List;
            public ObjectStatusContainer()
            {
                this.MissionType = 0;
                this.ObjectType = 0;
                this.ObjectStatus_List = new List<ObjectStatus>();
            }
        }

        /// <summary>
        /// Also created with one wave already in it, so the random pick in SelectWaveDBStatusFilter
        /// always has an element.
        /// </summary>
        public class WaveDBStatusContainer
        {
            public int DifficaltyType;
            public List<WaveDBStatus> WaveDB_List;
            public WaveDBStatusContainer()
            {
                this.DifficaltyType = 0;
                this.WaveDB_List = new List<WaveDBStatus>();
            }
        }
    }
}
