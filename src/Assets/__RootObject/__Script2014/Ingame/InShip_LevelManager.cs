/*
 * Translates on-screen text into the game's language. Label texts, skill texts and mission strings
 * act as keys, and each key is looked up against the inner XML of nodes read from resource files.
 * A match is replaced with that node's attribute named after the language code. The XNL_ lists are
 * filled on the first pass and kept as shared state for every later pass. The same class also
 * picks a skybox and light preset and, for mission events, turns on environment objects and places
 * one star; it then advances updateSequence after a wait. NameSetting maps a category/type/number
 * triple to a fixed ship display name.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public partial class InShip_LevelManager : MonoBehaviour
{
    /// <summary>
    /// Needs stageLevel, gui_Setting and, for mission events, LevelMissionDB to be filled before it
    /// runs, because all of them are read and rewritten here.
    /// </summary>
    public void TextUIConvert()
    {
        // Working XML Files Path define
        string LanguagePath = null;
        // The language code is used as an XML attribute name on every matched node. Each node must
        // carry that attribute: a missing one gives null, and reading its InnerText then throws.
        if (XmlSaveLoad.Status_Data != null)
        {
            // Status data
            LanguagePath = XmlSaveLoad.Status_Data.GameLanguage;
        }
        else
        {
            // default
            LanguagePath = "Kor";
        }

        // localization text data
        if (XNL_BasicTextUI.Count == 0 || XNL_ResultTextUI.Count == 0)
        {
            // Load Xml for localization
            TextAsset textAsset;
            // One XmlDocument is reused for both files, since LoadXml replaces everything it held
            // before.
            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNodeList;

            string LevelName = Application.loadedLevelName;
            // The cast with "as" yields null if the asset is missing or is not a TextAsset, and
            // reading .text then throws.
            textAsset = Resources.Load("XML/Text/Resource_String_Main") as TextAsset;
            xmlDoc.LoadXml(textAsset.text);
            // LastChild is taken as the root element, so a declaration or other node placed before
            // it is skipped; each child of the root is one string entry.
            xmlNodeList = xmlDoc.LastChild.ChildNodes;
            // The text has already been parsed into xmlDoc, so the loaded asset is no longer
            // needed from here on.
            Resources.UnloadUnusedAssets();

            // main text data
            UILabel[] tempUILabel;
            tempUILabel = gui_Setting._QuitUIRoot.GetComponentsInChildren<UILabel>();
            for (int z = 0; z < tempUILabel.Length; z++)
            {
                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    // Keys are compared against InnerXml, so any markup inside an entry becomes
                    // part of the key.
                    if (tempUILabel[z].text == xmlNodeList[i].InnerXml)
                    {
                        // Labels that match no key keep their text; break stops at the first
                        // matching node.
                        tempUILabel[z].text = xmlNodeList[i].Attributes[LanguagePath].InnerText;
                        break;
                    }
                }
            }
            // The quit UI is hidden only after its labels are translated; hiding it earlier would
            // leave them untranslated.
            gui_Setting._QuitUIRoot.gameObject.SetActive(false);



            // ingame contents text data
            // Load Xml for localization
            textAsset = Resources.Load("XML/Text/Resource_String_Game") as TextAsset;
            // Same load pattern as the main file, but these nodes are sorted into lists instead of
            // being applied to labels straight away.
            xmlDoc.LoadXml(textAsset.text);
            xmlNodeList = xmlDoc.LastChild.ChildNodes;
            Resources.UnloadUnusedAssets();

            // main text data
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                // Entries are sorted by the prefix of their key. An "INS" key goes by its eighth
                // character: 'E' to break texts, 'S' to skill texts, anything else to basic UI. A
                // "RES" key goes to result texts. Every key needs at least one character, and an
                // "INS" key at least eight, or the indexing throws.
                if (xmlNodeList[i].InnerXml[0].ToString() == "I")
                {
                    if (xmlNodeList[i].InnerXml[1].ToString() == "N")
                    {
                        if (xmlNodeList[i].InnerXml[2].ToString() == "S")
                        {
                            // Ingame String
                            if (xmlNodeList[i].InnerXml[7].ToString() == "E")
                            {
                                // The order of this list follows file order. The ship loops read
                                // it by fixed index 0–5, so the file has to supply at least six
                                // such entries, in the order those slots expect.
                                XNL_BreakEffText.Add(xmlNodeList[i]);
                            }
                            else if (xmlNodeList[i].InnerXml[7].ToString() == "S")
                            {
                                XNL_SkillEffText.Add(xmlNodeList[i]);
                            }
                            else
                            {
                                XNL_BasicTextUI.Add(xmlNodeList[i]);
                            }
                        }
                    }
                }
                else if (xmlNodeList[i].InnerXml[0].ToString() == "R")
                {
                    if (xmlNodeList[i].InnerXml[1].ToString() == "E")
                    {
                        if (xmlNodeList[i].InnerXml[2].ToString() == "S")
                        {
                            // Result String
                            XNL_ResultTextUI.Add(xmlNodeList[i]);
                        }
                    }
                }
            }
        }

        // ally side ship text data
        for (int i = 0; i < stageLevel.allyLevel.Count; i++)
        {
            // Ship entries with a null status are skipped, so empty slots in a level are allowed.
            for (int T = 0; T < stageLevel.allyLevel[i].shipDatas.Count; T++)
            {
                if (stageLevel.allyLevel[i].shipDatas[T].shipStatus == null)
                {
                    continue;
                }

                InShip_Status tempStatus = stageLevel.allyLevel[i].shipDatas[T].shipStatus;

                // break text data
                tempStatus.SC.BreakeText01 = XNL_BreakEffText[0].Attributes[LanguagePath].InnerText;
                // For ally ships, the second and third break texts come from entries 2 and 1, and
                // the second and third repair texts from entries 5 and 4. The enemy and event
                // loops take all six entries in order.
                tempStatus.SC.BreakeText02 = XNL_BreakEffText[2].Attributes[LanguagePath].InnerText;
                tempStatus.SC.BreakeText03 = XNL_BreakEffText[1].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText01 = XNL_BreakEffText[3].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText02 = XNL_BreakEffText[5].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText03 = XNL_BreakEffText[4].Attributes[LanguagePath].InnerText;

                // skill text data
                for (int z1 = 0; z1 < tempStatus._InShip_Skill._SetSkill.Count; z1++)
                {
                    // Each skill's on and off texts are keys. Because of the else-if, a node that
                    // matches OnEffectText is not also tested against OffEffectText in that step.
                    // Once replaced, a text no longer equals its key, so a later call leaves it
                    // unchanged.
                    for (int z2 = 0; z2 < XNL_SkillEffText.Count; z2++)
                    {
                        if (tempStatus._InShip_Skill._SetSkill[z1].OnEffectText == XNL_SkillEffText[z2].InnerXml)
                        {
                            tempStatus._InShip_Skill._SetSkill[z1].OnEffectText = XNL_SkillEffText[z2].Attributes[LanguagePath].InnerText;
                        }
                        else if (tempStatus._InShip_Skill._SetSkill[z1].OffEffectText == XNL_SkillEffText[z2].InnerXml)
                        {
                            tempStatus._InShip_Skill._SetSkill[z1].OffEffectText = XNL_SkillEffText[z2].Attributes[LanguagePath].InnerText;
                        }
                    }
                }

                stageLevel.allyLevel[i].shipDatas[T].shipStatus = tempStatus;
            }
        }

        // enemy side ship text data
        for (int i = 0; i < stageLevel.enemyLevel.Count; i++)
        {
            // Enemy ships get the same break, repair and skill translation, with break and repair
            // entries read in index order 0–5.
            for (int T = 0; T < stageLevel.enemyLevel[i].shipDatas.Count; T++)
            {
                if (stageLevel.enemyLevel[i].shipDatas[T].shipStatus == null)
                {
                    continue;
                }

                InShip_Status tempStatus = stageLevel.enemyLevel[i].shipDatas[T].shipStatus;

                // break text data
                tempStatus.SC.BreakeText01 = XNL_BreakEffText[0].Attributes[LanguagePath].InnerText;
                tempStatus.SC.BreakeText02 = XNL_BreakEffText[1].Attributes[LanguagePath].InnerText;
                tempStatus.SC.BreakeText03 = XNL_BreakEffText[2].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText01 = XNL_BreakEffText[3].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText02 = XNL_BreakEffText[4].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText03 = XNL_BreakEffText[5].Attributes[LanguagePath].InnerText;

                // skill text data
                for (int z1 = 0; z1 < tempStatus._InShip_Skill._SetSkill.Count; z1++)
                {
                    // Same per-skill key matching as the ally loop, over every entry in
                    // XNL_SkillEffText.
                    for (int z2 = 0; z2 < XNL_SkillEffText.Count; z2++)
                    {
                        if (tempStatus._InShip_Skill._SetSkill[z1].OnEffectText == XNL_SkillEffText[z2].InnerXml)
                        {
                            tempStatus._InShip_Skill._SetSkill[z1].OnEffectText = XNL_SkillEffText[z2].Attributes[LanguagePath].InnerText;
                        }
                        else if (tempStatus._InShip_Skill._SetSkill[z1].OffEffectText == XNL_SkillEffText[z2].InnerXml)
                        {
                            tempStatus._InShip_Skill._SetSkill[z1].OffEffectText = XNL_SkillEffText[z2].Attributes[LanguagePath].InnerText;
                        }
                    }
                }

                stageLevel.enemyLevel[i].shipDatas[T].shipStatus = tempStatus;
            }
        }

        // event ally side ship text data
        for (int i = 0; i < stageLevel.eventAllyLevel.Count; i++)
        {
            // Event ally ships get the same treatment as the enemy loop.
            for (int T = 0; T < stageLevel.eventAllyLevel[i].shipDatas.Count; T++)
            {
                if (stageLevel.eventAllyLevel[i].shipDatas[T].shipStatus == null)
                {
                    continue;
                }

                InShip_Status tempStatus = stageLevel.eventAllyLevel[i].shipDatas[T].shipStatus;

                // break text data
                tempStatus.SC.BreakeText01 = XNL_BreakEffText[0].Attributes[LanguagePath].InnerText;
                tempStatus.SC.BreakeText02 = XNL_BreakEffText[1].Attributes[LanguagePath].InnerText;
                tempStatus.SC.BreakeText03 = XNL_BreakEffText[2].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText01 = XNL_BreakEffText[3].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText02 = XNL_BreakEffText[4].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText03 = XNL_BreakEffText[5].Attributes[LanguagePath].InnerText;

                // skill text data
                for (int z1 = 0; z1 < tempStatus._InShip_Skill._SetSkill.Count; z1++)
                {
                    // Skill texts of event ally ships are matched against the same skill entries.
                    for (int z2 = 0; z2 < XNL_SkillEffText.Count; z2++)
                    {
                        if (tempStatus._InShip_Skill._SetSkill[z1].OnEffectText == XNL_SkillEffText[z2].InnerXml)
                        {
                            tempStatus._InShip_Skill._SetSkill[z1].OnEffectText = XNL_SkillEffText[z2].Attributes[LanguagePath].InnerText;
                        }
                        else if (tempStatus._InShip_Skill._SetSkill[z1].OffEffectText == XNL_SkillEffText[z2].InnerXml)
                        {
                            tempStatus._InShip_Skill._SetSkill[z1].OffEffectText = XNL_SkillEffText[z2].Attributes[LanguagePath].InnerText;
                        }
                    }
                }

                stageLevel.eventAllyLevel[i].shipDatas[T].shipStatus = tempStatus;
            }
        }

        // event enemy side ship text data
        for (int i = 0; i < stageLevel.eventEnemyLevel.Count; i++)
        {
            // Event enemy ships also read break and repair entries in index order 0–5.
            for (int T = 0; T < stageLevel.eventEnemyLevel[i].shipDatas.Count; T++)
            {
                if (stageLevel.eventEnemyLevel[i].shipDatas[T].shipStatus == null)
                {
                    continue;
                }

                InShip_Status tempStatus = stageLevel.eventEnemyLevel[i].shipDatas[T].shipStatus;

                // break text data
                tempStatus.SC.BreakeText01 = XNL_BreakEffText[0].Attributes[LanguagePath].InnerText;
                tempStatus.SC.BreakeText02 = XNL_BreakEffText[1].Attributes[LanguagePath].InnerText;
                tempStatus.SC.BreakeText03 = XNL_BreakEffText[2].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText01 = XNL_BreakEffText[3].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText02 = XNL_BreakEffText[4].Attributes[LanguagePath].InnerText;
                tempStatus.SC.RepairText03 = XNL_BreakEffText[5].Attributes[LanguagePath].InnerText;

                // skill text data
                for (int z1 = 0; z1 < tempStatus._InShip_Skill._SetSkill.Count; z1++)
                {
                    // Skill texts of event enemy ships are matched against the same skill entries.
                    for (int z2 = 0; z2 < XNL_SkillEffText.Count; z2++)
                    {
                        if (tempStatus._InShip_Skill._SetSkill[z1].OnEffectText == XNL_SkillEffText[z2].InnerXml)
                        {
                            tempStatus._InShip_Skill._SetSkill[z1].OnEffectText = XNL_SkillEffText[z2].Attributes[LanguagePath].InnerText;
                        }
                        else if (tempStatus._InShip_Skill._SetSkill[z1].OffEffectText == XNL_SkillEffText[z2].InnerXml)
                        {
                            tempStatus._InShip_Skill._SetSkill[z1].OffEffectText = XNL_SkillEffText[z2].Attributes[LanguagePath].InnerText;
                        }
                    }
                }

                stageLevel.eventEnemyLevel[i].shipDatas[T].shipStatus = tempStatus;
            }
        }


        
        // ingame mission data
        if (IsTutorial == false && IsLoadEvent == true)
        {
            // task list title
            for (int i = 0; i < XNL_BasicTextUI.Count; i++)
            {
                // Runs only for a loaded mission event outside the tutorial. Because of the
                // else-if chain, each node updates at most one of the five fields.
                // MissionConditionType must hold at least three entries, or indexing throws.
                if (XNL_BasicTextUI[i].InnerXml == LevelMissionDB.MissionSubTitle)
                {
                    LevelMissionDB.MissionSubTitle = XNL_BasicTextUI[i].Attributes[LanguagePath].InnerText;
                }
                else if (XNL_BasicTextUI[i].InnerXml == LevelMissionDB.MissionDB.Title)
                {
                    LevelMissionDB.MissionDB.Title = XNL_BasicTextUI[i].Attributes[LanguagePath].InnerText;
                }
                else if (XNL_BasicTextUI[i].InnerXml == LevelMissionDB.MissionConditionType[0])
                {
                    LevelMissionDB.MissionConditionType[0] = XNL_BasicTextUI[i].Attributes[LanguagePath].InnerText;
                }
                else if (XNL_BasicTextUI[i].InnerXml == LevelMissionDB.MissionConditionType[1])
                {
                    LevelMissionDB.MissionConditionType[1] = XNL_BasicTextUI[i].Attributes[LanguagePath].InnerText;
                }
                else if (XNL_BasicTextUI[i].InnerXml == LevelMissionDB.MissionConditionType[2])
                {
                    LevelMissionDB.MissionConditionType[2] = XNL_BasicTextUI[i].Attributes[LanguagePath].InnerText;
                }
            }
        }



        // button label
        UILabel[] tempUILabel2 = gui_Setting.ui_BasicRoot.GetComponentsInChildren<UILabel>();
        // The labels under the basic UI root are translated the same way as the quit UI, using the
        // basic entries, and the first matching key wins.
        for (int i = 0; i < tempUILabel2.Length; i++)
        {
            for (int j = 0; j < XNL_BasicTextUI.Count; j++)
            {
                if (tempUILabel2[i].text == XNL_BasicTextUI[j].InnerXml)
                {
                    tempUILabel2[i].text = XNL_BasicTextUI[j].Attributes[LanguagePath].InnerText;
                    // Without this break, later nodes would be compared against the text that was
                    // just translated.
                    break;
                }
            }
        }

        // elements data
        for (int i = 0; i < XNL_ResultTextUI.Count; i++)
        {
            // Result Dignity
            if (XmlSaveLoad.Game_Data.WinDialogue == XNL_ResultTextUI[i].InnerXml)
            {
                // Win Dignity
                gui_Setting.ui_ResultUI.WinDialogue = XNL_ResultTextUI[i].Attributes[LanguagePath].InnerText;
            }
            else if (XmlSaveLoad.Game_Data.LoseDialogue == XNL_ResultTextUI[i].InnerXml)
            {
                // Lose Dignity
                gui_Setting.ui_ResultUI.LoseDialogue = XNL_ResultTextUI[i].Attributes[LanguagePath].InnerText;
            }
        }

        // result button label
        UILabel[] tempUILabel3 = gui_Setting._ResultUIRoot.GetComponentsInChildren<UILabel>();
        // Before this, the win and lose dialogue are copied to the result UI only when the saved
        // dialogue keys match a result entry; otherwise the result UI keeps its previous values.
        // Here the result screen's own labels are translated against the same result entries.
        for (int i = 0; i < tempUILabel3.Length; i++)
        {
            for (int j = 0; j < XNL_ResultTextUI.Count; j++)
            {
                if (tempUILabel3[i].text == XNL_ResultTextUI[j].InnerXml)
                {
                    tempUILabel3[i].text = XNL_ResultTextUI[j].Attributes[LanguagePath].InnerText;
                    break;
                }
            }
        }
        // Hidden after translation for the same reason as the quit UI: inactive labels would be
        // skipped.
        gui_Setting._ResultUIRoot.gameObject.SetActive(false);
    }



    // Xml Component Call
    private void InShip_RootDBComponent()
    {
        // Fetched only once, from the root object, and kept in LDB for later calls.
        if (LDB == null)
        {
            LDB = transform.root.GetComponent<InShip_LoadDB>();
        }
    }



    // Build Evironment Function
    private IEnumerator EnvironmentBuild(int nextSequence, float waitTime)
    {
        // The Skybox is looked up by type name on this same object; if none is found, the
        // assignment below throws.
        Skybox spaceEnvironment = gameObject.GetComponent("Skybox") as Skybox;

        // One random index selects the skybox, light rotation, light colour and intensity
        // together. liteRot, liteColor and liteIntensity therefore need at least as many entries
        // as skyBoxArray. The upper bound of Random.Range is excluded, so a length of 4 gives 0–3.
        int randomNum = Random.Range(0, skyBoxArray.Length);
        if (IsTutorial == true)
        {
            // The tutorial always uses preset 5, so every preset array needs at least six entries.
            randomNum = 5;
        }

        /* skybox settings */
        spaceEnvironment.material = skyBoxArray[randomNum];

        /* light settings */
        liteOBJ.transform.eulerAngles = liteRot[randomNum];
        // Colour and intensity come from the same preset index as the rotation set just above.
        liteOBJ.color = liteColor[randomNum];
        liteOBJ.intensity = liteIntensity[randomNum];

        // standard event
        if (IsLoadEvent == false || IsTutorial == true)
        {
            // The coroutine waits, then sets updateSequence to the caller's next step. This is how
            // the level moves on once the environment is built.
            yield return new WaitForSeconds(waitTime);
            updateSequence = nextSequence;
            print("EnvironmentBuild End : " + Time.time);
        }
        // mission event
        else
        {
            /* special objects */
            // 1
            if (LevelMissionDB.StageSetDB.EnvironmentObject01 > 0)
            {
                // The environment object values are 1-based, and 0 or below means none. For
                // example, a value of 3 turns on EnvironmentOBJs[2].
                EnvironmentOBJs[LevelMissionDB.StageSetDB.EnvironmentObject01 - 1].SetActive(true);
            }
            // 2
            if (LevelMissionDB.StageSetDB.EnvironmentObject02 > 0)
            {
                EnvironmentOBJs[LevelMissionDB.StageSetDB.EnvironmentObject02 - 1].SetActive(true);
            }

            /* star settings */
            if (LevelMissionDB.StageSetDB.EnvironmentObject01 != 2 && LevelMissionDB.StageSetDB.EnvironmentObject02 != 2)
            {
                // display range compensate
                int randomNum2 = Random.Range(0, StarsOBJ.childCount);
                // Runs only when neither environment object is 2. One random child of StarsOBJ is
                // picked and moved up to StarsOBJ's parent before StarsOBJ is destroyed, so that
                // child survives and the remaining children are destroyed with StarsOBJ.
                Transform selectStar = StarsOBJ.GetChild(randomNum2);
                selectStar.parent = StarsOBJ.parent;
                // x and z are drawn within ±warSpace of the orbit camera, with y set to 0.
                selectStar.position = new Vector3(Random.Range(-orbitCamera.warSpace, orbitCamera.warSpace), 0.0f,
                                                  Random.Range(-orbitCamera.warSpace, orbitCamera.warSpace));
                Destroy(StarsOBJ.gameObject);
                selectStar.gameObject.SetActive(true);

                // Setting localPosition replaces the whole position: the star ends 600–999 units
                // (integer range) straight below the new parent's origin. Its scale is then 0–10,
                // and its rotation is the light's rotation combined with random Euler angles of
                // 0–179 on each axis.
                selectStar.localPosition = Vector3.down * Random.Range(600, 1000);
                selectStar.localScale = Vector3.one * Random.Range(0.0f, 1.0f) * 10;
                selectStar.rotation = liteOBJ.transform.rotation *
                                      Quaternion.Euler(new Vector3(Random.Range(0, 180),
                                                                   Random.Range(0, 180),
                                                                   Random.Range(0, 180)));
            }

            // The mission path finishes the same way as the standard one: it waits, then advances
            // updateSequence.
            yield return new WaitForSeconds(waitTime);
            updateSequence = nextSequence;
            print("EnvironmentBuild End : " + Time.time);
        }
    }



    // Name Setting Function
    private string NameSetting(int Category, int Type, int Num)
    {
        // Any combination not listed below leaves this null, so callers can get a null name back.
        string tempName = null;

        // Category 1 is player ships, 2 fleet ships, 3 the chimera fleet and 4 the berus fleet.
        // Categories 1, 3 and 4 only define Type 1. For example, NameSetting(2, 2, 3) returns
        // "Flag Ship".
        switch (Category)
        {
            case 1 :
                // player
                switch (Type)
                {
                    case 1:
                        // fleetCount
                        switch (Num)
                        {
                            // Player numbering differs from category 2: (1, 1, 6) and (2, 1, 1)
                            // both return "Corvette".
                            case 1: tempName = "Chindy"; break;
                            case 2: tempName = "Colony"; break;
                            case 3: tempName = "Skan"; break;
                            case 4: tempName = "Pan Carrier"; break;
                            case 5: tempName = "Crack"; break;
                            case 6: tempName = "Corvette"; break;
                            case 7: tempName = "Frigate"; break;
                            case 8: tempName = "Destroyer"; break;
                            case 9: tempName = "Cruiser"; break;
                            case 10: tempName = "Small Chindy"; break;

                            case 11: tempName = "Valas"; break;

                            case 12: tempName = "Ion Corvette"; break;
                            case 13: tempName = "Repair Corvette"; break;
                            case 14: tempName = "Resource Corvette"; break;
                        }
                        break;
                }
                break;
            case 2 :
                // fleet
                switch(Type)
                {
                    case 1:
                        // battleship
                        switch (Num)
                        {
                            // Fleet battleships begin with the warship classes, so the same name
                            // sits at a different number than in the player table.
                            case 1: tempName = "Corvette"; break;
                            case 2: tempName = "Frigate"; break;
                            case 3: tempName = "Destroyer"; break;
                            case 4: tempName = "Cruiser"; break;
                            case 5: tempName = "Colony"; break;
                            case 6: tempName = "Skan"; break;
                            case 7: tempName = "Pan Carrier"; break;
                            case 8: tempName = "Crack"; break;

                            case 9: tempName = "Valas"; break;

                            case 10: tempName = "Ion Corvette"; break;
                            case 11: tempName = "Repair Corvette"; break;
                            case 12: tempName = "Resource Corvette"; break;
                        }
                        break;
                    case 2:
                        // command ship
                        switch (Num)
                        {
                            // Type 2 holds command ships, numbered 1–3.
                            case 1: tempName = "Crane Ship"; break;
                            case 2: tempName = "Transport Ship"; break;
                            case 3: tempName = "Flag Ship"; break;
                        }
                        break;
                    case 3:
                        // other ship
                        switch (Num)
                        {
                            // Type 3 holds other ships, numbered 1–2.
                            case 1: tempName = "NPC Transport Ship"; break;
                            case 2: tempName = "NPC Mining Ship"; break;
                        }
                        break;
                }
                break;
            case 3 :
                // chimera fleet
                switch (Type)
                {
                    case 1:
                        // fleetCount
                        switch (Num)
                        {
                            // The chimera fleet uses Type 1 only, numbered 1–3.
                            case 1: tempName = "Chimera Coward"; break;
                            case 2: tempName = "Chimera Warriors"; break;
                            case 3: tempName = "Chimera Versatile"; break;
                        }
                        break;
                }
                break;
            case 4 :
                // berus fleet
                switch (Type)
                {
                    case 1:
                        // fleetCount
                        switch (Num)
                        {
                            // The berus fleet uses Type 1 only, numbered 1–5.
                            case 1: tempName = "NPC Valas"; break;
                            case 2: tempName = "NPC Berus"; break;
                            case 3: tempName = "NPC Cruiser"; break;
                            case 4: tempName = "NPC Colony"; break;
                            case 5: tempName = "NPC Pan"; break;
                        }
                        break;
                }
                break;
        }

        // Returns the matched name, or null when Category, Type or Num has no case above.
        return tempName;
    }
}
