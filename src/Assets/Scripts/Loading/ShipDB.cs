/*
 * Loads the ship tables from Unity Resources in the constructor and turns them into in-memory
 * lists: user ships, enemy ships, three buckets of random-part enemy ships, user and enemy AI and
 * skill-AI scripts, and random enemy names. Each table is read as a TextAsset, parsed into an
 * XmlDocument and split by tag name into XmlNodeLists. Each node is then handed to a data-class
 * constructor. Enemy ship name keys are rewritten in place from a string table before the enemy
 * ships are built, so the parsed objects carry display text. loadEnd is set as the constructor's
 * last step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ShipDB  
{
    /// <summary>
    /// One entry per UserVesselStatus element, in document order.
    /// </summary>
    public List<User_Ship_Data> UserShipDataList;
    public List<Enemy_AIScript> UserAIDataList;
    public List<Enemy_SkillAIScript> UserSkillAIDataList;

    public List<Enemy_Ship_Data> EnemyShipDataList;
    /// <summary>
    /// Always holds exactly three inner lists, filled by which part type each random ship has set
    /// (see the split near the end of the constructor).
    /// </summary>
    public List<List<Enemy_Ship_Data>> EnemyRandomShipDataList;
    public List<Enemy_AIScript> EnemyAIDataList;
    public List<Enemy_SkillAIScript> EnemySkillAIDataList;

    public List<TextInfoData> ShipInfoDataList;
    public List<string> ShipRandomName;

    public  XmlNodeList elem_UserShip;
    public  XmlNodeList elem_UserShipAI;
    public  XmlNodeList elem_UserShipSkill;
    public  XmlNodeList elem_EnemyShip;
    public  XmlNodeList elem_EnemyRandomPartsShip;

    public  XmlNodeList elem_EnemyShipAI;
    public  XmlNodeList elem_EnemyShipSkill;
    public  XmlNodeList elem_ShipRandomName;

    /// <summary>
    /// It is set only after every parse above has run, so a caller that sees true can use the
    /// filled lists.
    /// </summary>
    public bool loadEnd = false;

    public ShipDB()
    {
        //사용자 함선 리스트 초기화       
        TextAsset TempText = Resources.Load("XML/Ship/Inship_User_Vessel_Status") as TextAsset;
        // The && short-circuits, so InfinityModeCheck is read only when Game_Data exists. Only the
        // user and enemy status tables have an infinity variant here; the AI, skill, random-part
        // and name tables always come from the normal paths.
        if (XmlSaveLoad.Game_Data != null && XmlSaveLoad.InfinityModeCheck == true)
            TempText = Resources.Load("XML/Infinity/Infinite_Inship_User_Vessel_Status") as TextAsset;

        XmlDocument xml = new XmlDocument();
        // Resources.Load yields null for an asset it cannot find, so a wrong path fails here with
        // a NullReferenceException on TempText.text.
        xml.LoadXml(TempText.text);
        elem_UserShip = xml.GetElementsByTagName("UserVesselStatus");

        //사용자 함선 AI 리스트 초기화
        TempText = Resources.Load("XML/Ship/Inship_User_Vessel_AI_Status") as TextAsset;
        xml = new XmlDocument();
        xml.LoadXml(TempText.text);
        // The AI and skill-AI files both use the "Status" tag, but each is parsed into its own
        // XmlDocument, so the node lists do not mix.
        elem_UserShipAI = xml.GetElementsByTagName("Status");

        //사용자 함선 AI_Skill 리스트 초기화
        TempText = Resources.Load("XML/Ship/Inship_User_Vessel_AI_SkillStatus") as TextAsset;
        xml = new XmlDocument();
        xml.LoadXml(TempText.text);
        elem_UserShipSkill = xml.GetElementsByTagName("Status");

        //적 함선 리스트 초기화
        TempText = Resources.Load("XML/Ship/Inship_Enemy_Vessel_Status") as TextAsset;
        if(XmlSaveLoad.Game_Data != null && XmlSaveLoad.InfinityModeCheck == true)
            TempText = Resources.Load("XML/Infinity/Infinite_Inship_Enemy_Vessel_Status") as TextAsset;
        xml = new XmlDocument();
        xml.LoadXml(TempText.text);
        elem_EnemyShip = xml.GetElementsByTagName("EnemyVesselStatus");

        //적 일반몹 리스트 초기화
        TempText = Resources.Load("XML/Ship/Inship_Enemy_Random_Vessel_Parts") as TextAsset;
        xml = new XmlDocument();
        xml.LoadXml(TempText.text);
        elem_EnemyRandomPartsShip = xml.GetElementsByTagName("RandomVessel");

        //적 함선 AI 리스트 초기화
        TempText = Resources.Load("XML/Ship/Inship_Enemy_Vessel_AI_Status") as TextAsset;
        xml = new XmlDocument();
        xml.LoadXml(TempText.text);
        elem_EnemyShipAI = xml.GetElementsByTagName("Status");

        //적 함선 AI_Skill 리스트 초기화
        TempText = Resources.Load("XML/Ship/Inship_Enemy_Vessel_AI_SkillStatus") as TextAsset;
        xml = new XmlDocument();
        xml.LoadXml(TempText.text);
        elem_EnemyShipSkill = xml.GetElementsByTagName("Status");

        //적 함선 이름 리스트 초기화
        TempText = Resources.Load("XML/Enemy/Game_Enemy_RandomName") as TextAsset;
        xml = new XmlDocument();
        xml.LoadXml(TempText.text);
        elem_ShipRandomName = xml.GetElementsByTagName("EnemyRandomName");

        ShipRandomName = new List<string>();        
        // Names from all EnemyRandomName elements are flattened into one list in document order,
        // one entry per child node.
        foreach (XmlNode elem in elem_ShipRandomName)
        {
            for (int i = 0; i < elem.ChildNodes.Count; i++)
            {
                ShipRandomName.Add(elem.ChildNodes[i].InnerText);
            }
        }

        // ================== Start Data Set ==================

        //사용자 함선 stat 기본 값
        UserShipDataList = new List<User_Ship_Data>();
        foreach (XmlNode elem in elem_UserShip)
        {
            UserShipDataList.Add(new User_Ship_Data(elem));
        }

        //사용자 함선 ai
        UserAIDataList = new List<Enemy_AIScript>();
        foreach (XmlNode elem in elem_UserShipAI)
        {
            UserAIDataList.Add(new Enemy_AIScript(elem));
        }

        //사용자 함선 ai skill
        UserSkillAIDataList = new List<Enemy_SkillAIScript>();
        foreach (XmlNode elem in elem_UserShipSkill)
        {
            UserSkillAIDataList.Add(new Enemy_SkillAIScript(elem));
        }

        //적 함선 ai
        EnemyAIDataList = new List<Enemy_AIScript>();
        foreach (XmlNode elem in elem_EnemyShipAI)
        {
            EnemyAIDataList.Add(new Enemy_AIScript(elem));
        }


        //적 함선 ai skill
        EnemySkillAIDataList = new List<Enemy_SkillAIScript>();
        foreach (XmlNode elem in elem_EnemyShipSkill)
        {
            EnemySkillAIDataList.Add(new Enemy_SkillAIScript(elem));
        }

        //적 함선 stat 기본 값

        EnemyShipDataList = new List<Enemy_Ship_Data>();

        //적 함선 이름 "Kor" 번역
        TempText = Resources.Load("XML/Text/Resource_String_Ship_Status") as TextAsset;
        // LastChild is taken as the table root, so the string file must end with its root element
        // and no trailing comment or processing instruction.
        xml.LoadXml(TempText.text);
        XmlNodeList childNode = xml.LastChild.ChildNodes;

        foreach (XmlNode elem in elem_EnemyShip)
        {
            for (int i = 0; i < childNode.Count; i++)
            {
                // A ship's NameKor text is compared with each table entry's InnerXml. On a match
                // the XML node itself is rewritten to the entry's Kor attribute when GameLanguage
                // is "Kor", and to Eng for any other language. The loop does not stop at a match,
                // so later entries are compared against the already rewritten text.
                if (elem["NameKor"].InnerText == childNode[i].InnerXml)
                {
                    if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                        elem["NameKor"].InnerText = childNode[i].Attributes["Kor"].InnerText;
                    else
                        elem["NameKor"].InnerText = childNode[i].Attributes["Eng"].InnerText;
                    
                }
            }

            // The ship is built only after the rewrite, so Enemy_Ship_Data reads the translated
            // name.
            EnemyShipDataList.Add(new Enemy_Ship_Data(elem));
        }

        //랜덤 일반몹
        EnemyRandomShipDataList = new List<List<Enemy_Ship_Data>>();

        for (int i = 0; i < 3; i++)
            EnemyRandomShipDataList.Add(new List<Enemy_Ship_Data>());

        foreach (XmlNode elem in elem_EnemyRandomPartsShip)
        {
            Enemy_Ship_Data TempEnemyShipData = new Enemy_Ship_Data(elem);

            // The front part type takes precedence: a ship with both front and middle types set
            // goes to bucket 0, one with only a middle type goes to bucket 1, and one with neither
            // goes to bucket 2.
            if (TempEnemyShipData.FrontPartsType != null)
            {
                EnemyRandomShipDataList[0].Add(TempEnemyShipData);
            }
            else if (TempEnemyShipData.MiddlePartsType != null)
            {
                EnemyRandomShipDataList[1].Add(TempEnemyShipData);
            }
            else
            {
                EnemyRandomShipDataList[2].Add(TempEnemyShipData);
            }
        }

        loadEnd = true;
        // Only the asset TempText holds at this point, the ship-status string table, is passed to
        // UnloadAsset; the earlier TextAssets are not unloaded here.
        Resources.UnloadAsset(TempText);
    }

    

    public class TextInfoData
    {
        public string Index; // 표시할 신의 Index 번호
        public string Contents; // 실제 표시할 내용

        /// <summary>
        /// Both the ScriptIndex and Kor child elements must exist: XmlNode's indexer returns null
        /// for a missing element, and reading InnerText from it then throws.
        /// </summary>
        public TextInfoData(XmlNode xn)
        {
            Index = xn["ScriptIndex"].InnerText;
            Contents = xn["Kor"].InnerText;
        }
    }
}
