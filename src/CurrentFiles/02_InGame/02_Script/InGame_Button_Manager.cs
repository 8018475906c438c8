/*
 * Drives the in-game HUD: the opening dialogue, an optional scripted camera tour, and the buttons
 * that build each selected unit's orders for the turn. Start caches frames and scene objects,
 * loads portrait textures, then waits on DialogueCoroutine. When the dialogue ends, either the HUD
 * comes back at once or CameraMove runs and restores it afterwards. The order handlers all read
 * and write the entry IngameMng.PU[IngameMng.SelectUnitNum], and they share its setting-check
 * flags as a lock, so only one order editor can be open at a time. Orders go into two slots, index
 * 0 and index 1, recorded in TurnBehaviour, and the Ready handler locks them in for the turn.
 */
using UnityEngine;

using System;


using System.Xml;



using System.Collections;

using System.Collections.Generic;



/// <summary>
/// Every FindChild path in this class is resolved against this component's own transform. The UI
/// hierarchy under it must keep names such as "02_ActionBar/AttackFrame" and "00_BasicFrame", or
/// the lookups return null and the handlers throw.
/// </summary>
public class InGame_Button_Manager : MonoBehaviour

{

    /// <summary>
    /// Fetched from Camera.main in Start. Every handler dereferences it without a null check, so
    /// none of them can run before Start has assigned it.
    /// </summary>
    private GameMng IngameMng;



    /*Frame*/

    public GameObject OrderFrame;

    /// <summary>
    /// Start overwrites these public references by looking up children under "02_ActionBar", so any
    /// value set in the inspector is replaced at load.
    /// </summary>
    public GameObject MoveFrame, AttackDirectionFrame, AttackTargetFrame, AttackFrame;

    /// <summary>
    /// Start never assigns this field. Slider_Change reads its "WinFrame" arrows during the result
    /// phase, so it has to be set from outside.
    /// </summary>
    public GameObject ResultFrame;

    public GameObject InventoryFrame;

    public GameObject MissionFailFrame, GameOverFrame;



    // 다이얼로그 관련함

    public GameObject DialogueFrame;



    int CurrentSelectRewardItemNum;

    public int DialogueSequence;



    /// <summary>
    /// Portrait textures, loaded in Start through "as Texture", so a missing resource leaves the
    /// field null. DialogueCoroutine chooses one of them from each line's three-character speaker
    /// tag.
    /// </summary>
    Texture Chindy, Gray, Unhappy, Kal, Survival, Techne;

    /// <summary>
    /// Used instead of the three regular portraits for the "%SG", "%CH" and "%UH" tags whenever
    /// XmlSaveLoad.InfinityModeCheck is true.
    /// </summary>
    Texture InfiChindy, InfiGray, InfiUnhappy;

    Texture Heart;



    /*Area*/

    public Transform AimArea;

    public Transform SupplyArea;

    public Transform SupplyCollider;

    /// <summary>
    /// Icon transforms for order slot 0 and slot 1. Their spriteName also records which kind of
    /// order each slot holds, and OrderCancel later compares that name to decide how much to undo.
    /// </summary>
    public Transform[] OrderCancelButton = new Transform[2];

    /// <summary>
    /// Start does not assign these. UnitTray[0].parent is toggled to show or hide the whole tray,
    /// and Ready clears the "Check" child of all three entries.
    /// </summary>
    public UISprite[] UnitTray = new UISprite[3];

    /// <summary>
    /// Movement range rings. Move scales MoveArea[0] to a diameter of 2×MoveDistance and
    /// MoveArea[1] to 4×MoveDistance, both centred on the unit.
    /// </summary>
    public Transform[] MoveArea = new Transform[2];



    //공격시

    UILabel BulletLabel, MaxBulletLabel;



    /// <summary>
    /// DialogueCoroutine plays this clip once, without looping, for the three level names it
    /// checks. CameraMove swaps back to IngameMain, looping, when the camera tour ends.
    /// </summary>
    public AudioClip BossDialogue;

    public AudioClip IngameMain;



    /// <summary>
    /// Set after the boss clip has been started, so the clip is assigned and played only once even
    /// though the dialogue loop checks the condition every frame.
    /// </summary>
    bool BGMCheck = false;



    /// <summary>
    /// Waypoints for CameraMove. DialogueCoroutine rebuilds the array for each level right before
    /// it starts the coroutine.
    /// </summary>
    public Vector3[] CameraMoveTarget;



    /// <summary>
    /// Dwell timer used only by CameraMove. It counts up to 2.5 seconds while the camera is within
    /// one unit of a waypoint, then resets to 0 for the next waypoint.
    /// </summary>
    float Timer = 0;

    /// <summary>
    /// Camera tilt state: -1 is level, -2 is tilting down, 1 is tilted, 2 is tilting back.
    /// CamChange ignores clicks in the two moving states, and camchange sets the resting state once
    /// the rotation arrives.
    /// </summary>
    int CamStatus = -1;



    /// <summary>
    /// Holds the time scale that Option computes before it pauses: the current slowed value if slow
    /// mode is on, otherwise 1.
    /// </summary>
    public float timescale;



    /*other value or script*/

    private static Dictionary<string, int> aip;





    /// <summary>
    /// If the object is named "Confirm", the application quits. Any other object hides the
    /// GameObject two levels above it, which is its parent's parent. Application.Quit has no effect
    /// inside the editor.
    /// </summary>
    void GameExit(GameObject Obj)

    {

        if (Obj.name == "Confirm")
        {

            Application.Quit();

        }

        else
        {

            Obj.transform.parent.parent.gameObject.SetActive(false);

        }

    }



    /// <summary>
    /// The effect depends on the phase DialogueCoroutine is in. A click while a line is still
    /// typing moves to phase 2, where the coroutine sets SkipCheck so the text finishes at once. A
    /// click after the text has finished moves on to phase 0 of the next line.
    /// </summary>
    void DialogueClick()
    {
        DialogueSequence++;
    }



    /// <summary>
    /// Runs once from Start. It looks up this level's dialogue keys, resolves them to text in the
    /// current language, then steps through the lines one frame at a time, driven by
    /// DialogueSequence, until it reaches a "0" entry. After that it either restores the HUD or
    /// starts a level-specific camera tour.
    /// </summary>
    IEnumerator DialogueCoroutine()

    {

        // Ready refuses to act while this flag is false, so clearing it here blocks turn input for
        // the whole dialogue.
        IngameMng.CameraMovingCheck = false;

        // Loads the dialogue table, where each "Dialogue" element carries a UnitIndex and numbered
        // UnitTextNN keys.
        TextAsset textXML = (TextAsset)Resources.Load("XML/Unit/" + "Ingame_Dialogue");

        XmlDocument xmldoc = new XmlDocument();
        
        xmldoc.LoadXml(textXML.text);

        XmlNodeList elem = xmldoc.GetElementsByTagName("Dialogue");



        // Defaults to the first "Dialogue" element. If no element's UnitIndex matches the loaded
        // level name, the first level's dialogue is used.
        XmlNode Xn = elem[0];

        // Loop exit flag. It is set when the "0" end marker is reached, so the loop stops after
        // that frame's yield.
        bool check = false;

        // Counts how many times the speaker has changed. Its parity decides whether the portrait
        // goes in the left slot or the right slot.
        int num = 0;

        // Speaker tag of the previous line, without the "%", so that a run of lines by one speaker
        // does not bump num.
        string DialoguePerson = string.Empty;



        foreach (XmlNode xn in elem)
        {

            // Every element needs a "UnitIndex" child; without one the indexer returns null and
            // reading InnerText throws.
            if (xn["UnitIndex"].InnerText == Application.loadedLevelName)
            {

                Xn = xn;

                break;

            }

        }



        // Resolved lines in display order. It includes a "0" for every key whose text is "0", and
        // the dialogue loop treats "0" as the end marker.
        List<string> DialogueString = new List<string>();

        // Reuses xmldoc for the string table. The entries are the children of the document's last
        // child node: an entry's inner XML is the key, and each language's text is stored in an
        // attribute named by XmlSaveLoad.Status_Data.GameLanguage.
        textXML = (TextAsset)Resources.Load("XML/Text/Resource_String_Ingame_Dialogue");

        xmldoc.LoadXml(textXML.text);
        
        elem = xmldoc.LastChild.ChildNodes;

        // Runs after both XML texts have been parsed into xmldoc, so the loaded TextAssets are not
        // needed past this point.
        Resources.UnloadUnusedAssets();

        // Treats every child except one, UnitIndex, as a numbered key. For example, a node with 5
        // children reads UnitText01 through UnitText04.
        for (int i = 0; i < Xn.ChildNodes.Count - 1; i++)
        {

            for (int j = 0; j < elem.Count; j++)
            {

                // The key name is zero-padded to two digits, so i = 0 reads "UnitText01". A key
                // that matches no entry and is not "0" adds nothing, so the list can end up
                // shorter than the key count. The "0" test also sits inside the inner loop, so it
                // only runs when the string table has at least one entry.
                if (Xn["UnitText" + (i + 1).ToString("00")].InnerText == elem[j].InnerXml)
                {

                    DialogueString.Add(elem[j].Attributes[XmlSaveLoad.Status_Data.GameLanguage].InnerText);

                    break;

                }

                else if (Xn["UnitText" + (i + 1).ToString("00")].InnerText == "0")
                {

                    // "0" is the end-of-dialogue marker. Reaching it at index DialogueSequence / 3
                    // takes the else branch below.
                    DialogueString.Add("0");

                    break;

                }

            }

        }



        // Each iteration handles one frame. The yield at the bottom lets TypewriterEffect and
        // DialogueClick change state between checks.
        do
        {

            // The list must contain a "0" entry that the counter reaches, otherwise
            // DialogueSequence / 3 runs past the end and the indexer throws.
            if (DialogueString[DialogueSequence / 3] != "0")
            {

                // Only these three level names switch the background music to BossDialogue and
                // later build a camera tour.
                if (Application.loadedLevelName == "19001102" || Application.loadedLevelName == "19101103" || Application.loadedLevelName == "19201103")
                {
                    if (transform.FindChild("BGM").GetComponent<AudioSource>().clip != BossDialogue && !BGMCheck)
                    {
                        transform.FindChild("BGM").GetComponent<AudioSource>().clip = BossDialogue;

                        transform.FindChild("BGM").GetComponent<AudioSource>().loop = false;

                        transform.FindChild("BGM").GetComponent<AudioSource>().Play();

                        BGMCheck = true;
                    }

                }

                // Hides the unit tray and the basic frame every frame while a line is shown. They
                // come back either below or at the end of CameraMove.
                UnitTray[0].parent.gameObject.SetActive(false);

                transform.FindChild("00_BasicFrame").gameObject.SetActive(false);

                // Looked up each frame. Phases 1 and 2 read EndCheck from this same component and
                // write SkipCheck to it.
                TypewriterEffect TE = DialogueFrame.transform.FindChild("DialogueLabel").GetComponent<TypewriterEffect>();

                // Phase 0 runs exactly once per line, because it ends by incrementing the counter
                // into phase 1 without waiting for a click.
                if (DialogueSequence % 3 == 0)
                {

                    // Cleared so that phase 1 waits for the new line's typing to finish, not the
                    // previous line's.
                    TE.EndCheck = false;





                    // A line is a three-character speaker tag such as "%SG" followed by the text.
                    // A line shorter than three characters makes both Substring calls throw.
                    string tempstr = DialogueString[DialogueSequence / 3];

                    // Any tag not matched by the switch keeps this default portrait and does not
                    // change num or the speaker.
                    Texture MainTexture = Chindy;



                    // Each case increments num only when the speaker differs from the previous
                    // line. For example, the tags %SG, %SG, %CH give num values 1, 1, 2, which
                    // place the portraits left, left, right.
                    switch (tempstr.Substring(0, 3))
                    {

                        case "%SG":

                            if (DialoguePerson != "SG")
                            {

                                DialoguePerson = "SG";

                                num++;

                            }

                            // In infinity mode this speaker uses the alternate portrait. The tag
                            // handling and the speaker counting do not change.
                            if (!XmlSaveLoad.InfinityModeCheck)

                            {

                                MainTexture = Gray;

                            }

                            else

                            {

                                MainTexture = InfiGray;

                            }

                            break;



                        case "%CH":

                            if (DialoguePerson != "CH")
                            {

                                DialoguePerson = "CH";

                                num++;

                            }

                            if (!XmlSaveLoad.InfinityModeCheck)

                            {

                                MainTexture = Chindy;

                            }

                            else

                            {

                                MainTexture = InfiChindy;

                            }

                            break;



                        case "%UH":

                            if (DialoguePerson != "UH")
                            {

                                DialoguePerson = "UH";

                                num++;

                            }

                            if (!XmlSaveLoad.InfinityModeCheck)

                            {

                                MainTexture = Unhappy;

                            }

                            else

                            {

                                MainTexture = InfiUnhappy;

                            }

                            break;



                        case "%KA":

                            if (DialoguePerson != "KA")
                            {

                                DialoguePerson = "KA";

                                num++;

                            }
                            // Unlike the first three tags, this tag and the ones after it have no
                            // infinity-mode variant.
                            MainTexture = Kal;

                            break;



                        case "%SU":

                            if (DialoguePerson != "SU")
                            {

                                DialoguePerson = "SU";

                                num++;

                            }
                            MainTexture = Survival;

                            break;



                        case "%TE":

                            if (DialoguePerson != "TE")
                            {

                                DialoguePerson = "TE";

                                num++;

                            }
                            MainTexture = Techne;

                            break;



                        case "%HE":

                            if (DialoguePerson != "HE")
                            {

                                DialoguePerson = "HE";

                                num++;

                            }

                            MainTexture = Heart;

                            break;

                    }


                    // When num is odd, the new portrait goes in the left slot, which is lit white
                    // while the right slot is tinted gray. When num is even, the roles swap. The
                    // portrait still in the dimmed slot is left unchanged.
                    if (num % 2 == 1)
                    {
                        DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture = MainTexture;
                        DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.white;
                        DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.gray;
                    }

                    else
                    {
                        DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture = MainTexture;
                        DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.white;
                        DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.gray;
                    }



                    // Passes only the text after the three-character tag to the typewriter.
                    DialogueFrame.transform.FindChild("DialogueLabel").GetComponent<TypewriterEffect>().mText = tempstr.Substring(3, tempstr.Length - 3);

                    // The arrow is shown and the phase advances immediately, so the next frame
                    // starts waiting for the typing to finish.
                    DialogueFrame.transform.FindChild("DialogueArrow").gameObject.SetActive(true);
                    DialogueSequence += 1;

                }

                else if (DialogueSequence % 3 == 1)
                {

                    // Phase 1 advances on its own once TypewriterEffect reports EndCheck. If a
                    // click has already pushed the counter into phase 2, this branch never runs
                    // for the current line.
                    if (TE.EndCheck)
                    {

                        DialogueFrame.transform.FindChild("DialogueArrow").gameObject.SetActive(false);

                        DialogueSequence += 1;

                    }

                }

                else if (DialogueSequence % 3 == 2)
                {

                    // Phase 2 runs when the typing is still unfinished, which means a click came
                    // during phase 1. SkipCheck asks the typewriter to finish the text. Once the
                    // text is done, nothing happens until the next click starts a new line.
                    if (!TE.EndCheck)
                    {

                        DialogueFrame.transform.FindChild("DialogueArrow").gameObject.SetActive(false);

                        TE.SkipCheck = true;

                    }

                }

            }

            else
            {

                // End marker reached: the label and both portraits are cleared before the frame is
                // hidden after the loop.
                DialogueFrame.transform.FindChild("DialogueLabel").GetComponent<UILabel>().text = string.Empty;

                DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture = null;

                DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture = null;

               

                check = true;

                // Re-enabled here. If a tour starts below, CameraMove clears it again until the
                // tour ends.
                IngameMng.CameraMovingCheck = true;

                // For these three levels, when ResultSequence is 0 a camera tour is built and
                // started. When it is 1 it is advanced to 2, and the HUD is not restored in this
                // method.
                if (Application.loadedLevelName == "19001102")

                {

                    if (IngameMng.ResultSequence == 0)
                    {

                        // One waypoint: CameraMove waits 1.5 seconds, eases the camera rig there,
                        // holds for 2.5 seconds, then restores the HUD and the music.
                        CameraMoveTarget = new Vector3[1];

                        CameraMoveTarget[0] = new Vector3(-10f, 0f, 12f);



                        StartCoroutine(CameraMove());

                    }


                    else if (IngameMng.ResultSequence == 1)
                    {

                        IngameMng.ResultSequence = 2;

                    }


                }

                else if (Application.loadedLevelName == "19101103")

                {

                    if (IngameMng.ResultSequence == 0)
                    {

                        // Five waypoints. The first KappaGenerator is started now, and CameraMove
                        // starts generator i each time waypoint i-1 finishes, as long as i is
                        // within the array.
                        CameraMoveTarget = new Vector3[5];

                        CameraMoveTarget[0] = new Vector3(-36f, 0f, -26f);

                        CameraMoveTarget[1] = new Vector3(32f, 0f, -29f);

                        CameraMoveTarget[2] = new Vector3(33f, 0f, -98f);

                        CameraMoveTarget[3] = new Vector3(-37f, 0f, -99f);

                        CameraMoveTarget[4] = new Vector3(-77f, 0f, -64f);

                        // Starts the coroutine by name, so the "InstantObj" method on the
                        // generator has to exist under exactly this name.
                        IngameMng.KappaGenerator[0].StartCoroutine("InstantObj");

                        StartCoroutine(CameraMove());

                    }

                    else if (IngameMng.ResultSequence == 1)
                    {

                        IngameMng.ResultSequence = 2;

                    }


                }

                else if (Application.loadedLevelName == "19201103")

                {



                    if (IngameMng.ResultSequence == 0)
                    {

                        CameraMoveTarget = new Vector3[1];

                        CameraMoveTarget[0] = new Vector3(-13f, 0f, -5f);



                        StartCoroutine(CameraMove());

                    }

                    else if (IngameMng.ResultSequence == 1)
                    {

                        IngameMng.ResultSequence = 2;

                    }

                }
                else
                {

                    // In every other level no tour runs, so the tray and basic frame that were
                    // hidden during the dialogue are shown again right away.
                    UnitTray[0].parent.gameObject.SetActive(true);

                    transform.FindChild("00_BasicFrame").gameObject.SetActive(true);

                }

            }



            // One yield per iteration, so each dialogue step and each EndCheck check happens on
            // its own frame.
            yield return null;

        }

        while (!check);



        // Hidden only after the loop exits. Any CameraMove started above keeps running on its own.
        DialogueFrame.SetActive(false);

    }


    /// <summary>
    /// Waits 1.5 seconds, then moves the parent of IngameMng's transform toward each waypoint in
    /// turn. Each frame it covers 3% of the remaining distance. For example, from 100 units away it
    /// takes about 152 frames to get within 1 unit, because 0.97^152 is just under 0.01. The step
    /// is per frame, so the travel time depends on the frame rate.
    /// </summary>
    IEnumerator CameraMove()
    {

        // Set to false again because DialogueCoroutine turned it back on just before starting this
        // coroutine.
        IngameMng.CameraMovingCheck = false;

        int i = 0;

        yield return new WaitForSeconds(1.5f);

        do
        {

            IngameMng.transform.parent.position = Vector3.Lerp(IngameMng.transform.parent.position, CameraMoveTarget[i], 0.03f);

            // The camera counts as arrived within 1 unit. The Lerp only approaches the waypoint
            // and never lands on it exactly, so a threshold is needed.
            if (Vector3.Distance(IngameMng.transform.parent.position, CameraMoveTarget[i]) < 1)
            {

                // Time.deltaTime follows Time.timeScale, so slow mode stretches the 2.5-second
                // hold and a time scale of 0 stops it.
                if (Timer < 2.5f)
                {

                    Timer += Time.deltaTime;

                }

                else
                {

                    // Resets the hold timer and moves to the next waypoint. The loop ends when i
                    // reaches CameraMoveTarget.Length.
                    Timer = 0; i++;

                    // Only for this level name is a generator started at each new waypoint. The
                    // length check skips waypoints beyond the generator array.
                    if (Application.loadedLevelName == "19101103" && i < IngameMng.KappaGenerator.Length)
                    {
                        IngameMng.KappaGenerator[i].StartCoroutine("InstantObj");

                    }

                }

            }

            yield return null;

        }

        while (i < CameraMoveTarget.Length);



        // Restores camera input and the HUD hidden during the dialogue. The music returns to the
        // looping main clip only if the boss clip is still assigned.
        IngameMng.CameraMovingCheck = true;

        UnitTray[0].parent.gameObject.SetActive(true);

        transform.FindChild("00_BasicFrame").gameObject.SetActive(true);

        if (transform.FindChild("BGM").GetComponent<AudioSource>().clip == BossDialogue)
        {

            transform.FindChild("BGM").GetComponent<AudioSource>().clip = IngameMain;

            transform.FindChild("BGM").GetComponent<AudioSource>().loop = true;

            transform.FindChild("BGM").GetComponent<AudioSource>().Play();

        }



    }



    /// <summary>
    /// Declared as a coroutine so it can wait for the whole dialogue after caching. IngameMng is
    /// fetched first because the dialogue and every handler depend on it.
    /// </summary>
    IEnumerator Start()
    {
        IngameMng = Camera.main.GetComponent<GameMng>();

        OrderFrame = transform.FindChild("01_OrderFrame").gameObject;



        MoveFrame = transform.FindChild("02_ActionBar/MoveFrame").gameObject;

        AttackDirectionFrame = transform.FindChild("02_ActionBar/AttackDirectionFrame").gameObject;

        AttackTargetFrame = transform.FindChild("02_ActionBar/AttackTargetFrame").gameObject;

        AttackFrame = transform.FindChild("02_ActionBar/AttackFrame").gameObject;



        // Icon transforms for the two order slots. AttackConfirm, Reload and OrderCancel change
        // their sprites, and the sprite names also serve as slot state.
        OrderCancelButton[0] = OrderFrame.transform.FindChild("Order/UnitIcon/Order_0/Icon");

        OrderCancelButton[1] = OrderFrame.transform.FindChild("Order/UnitIcon/Order_1/Icon");



        // Shared ammo labels. Attack, Aiming, WeaponSwap and Slider_Change write to them, and
        // several handlers read the count back with int.Parse.
        BulletLabel = transform.FindChild("02_ActionBar/AttackFrame/DynamicLabel").GetComponent<UILabel>();

        MaxBulletLabel = transform.FindChild("02_ActionBar/AttackFrame/DMaxLabel").GetComponent<UILabel>();
        DialogueFrame = transform.FindChild("DialogueUI").gameObject;



        // GameObject.Find only returns active objects, so these scene objects have to be active at
        // load. Each is deactivated right after being cached, except Supply_Detect.
        AimArea = GameObject.Find("AimingArea").transform;

        AimArea.gameObject.SetActive(false);



        MoveArea[0] = GameObject.Find("MoveArea_1").transform;

        MoveArea[1] = GameObject.Find("MoveArea_2").transform;

        MoveArea[0].gameObject.SetActive(false);

        MoveArea[1].gameObject.SetActive(false);



        SupplyArea = GameObject.Find("Supply_Area").transform;

        SupplyArea.gameObject.SetActive(false);

        SupplyCollider = GameObject.Find("Supply_Detect").transform;



        // Resources.Load with "as Texture" gives null for a missing path. A null portrait simply
        // shows no texture when it is assigned.
        Chindy = Resources.Load("New UI/Bridge/01_Dialogue_Chindy") as Texture;

        Gray = Resources.Load("New UI/Bridge/02_Dialogue_Grey") as Texture;

        Unhappy = Resources.Load("New UI/Bridge/03_Dialogue_Unhappy") as Texture;

        Kal = Resources.Load("New UI/Bridge/00_Dialogue_Karl") as Texture;

        Survival = Resources.Load("New UI/Bridge/00_Dialogue_Sur") as Texture;

        Techne = Resources.Load("New UI/Bridge/00_Dialogue_Techne") as Texture;

        InfiChindy = Resources.Load("New UI/Bridge/00_Dialogue_Crew02") as Texture;

        InfiGray = Resources.Load("New UI/Bridge/00_Dialogue_Crew01") as Texture;

        InfiUnhappy = Resources.Load("New UI/Bridge/00_Dialogue_Crew03") as Texture;

        Heart = Resources.Load("New UI/Bridge/00_Dialogue_Heart") as Texture;



        // Start does not continue until the dialogue loop has reached its end marker.
        yield return StartCoroutine("DialogueCoroutine");



        yield return null;

    }


    /// <summary>
    /// Selects a unit from a tray button. It does nothing once Ready is set, or while the currently
    /// selected unit has any order editor open.
    /// </summary>
    void TrayClick(GameObject Obj)
    {

        if (IngameMng.Ready)

        {

            return;

        }


        // SelectUnitNum of -1 means no unit is selected, so there are no flags to check.
        if (IngameMng.SelectUnitNum != -1)
        {

            if (IngameMng.PU[IngameMng.SelectUnitNum].AttackSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].MoveSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].BulletSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].ActiveSupplySettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].TargetSupplySettingCheck)

            {

                return;

            }

        }



        // The tenth character of the object's name is read as a 1-based tray number. For example,
        // '3' gives num 2. A name shorter than ten characters, or a non-digit there, throws.
        int num = int.Parse(Obj.name[9].ToString()) - 1;

        // Remaps tray numbers when FinalUnit slots hold -1. With exactly one of FinalUnit[0] or
        // FinalUnit[1] at -1, tray 3 maps to index 1. With both at -1, tray 3 maps to 0. With
        // FinalUnit[0] at -1, tray 2 maps to 0. For example, FinalUnit {-1, 5} with tray 3 gives
        // 1.
        if ((XmlSaveLoad.Game_Data.FinalUnit[1] == -1 && (int.Parse(Obj.name[9].ToString()) - 1) == 2 || XmlSaveLoad.Game_Data.FinalUnit[0] == -1 && (int.Parse(Obj.name[9].ToString()) - 1) == 2) && XmlSaveLoad.Game_Data.FinalUnit[0] != XmlSaveLoad.Game_Data.FinalUnit[1])

        {

            num = 1;//카타나

        }

        else if (XmlSaveLoad.Game_Data.FinalUnit[0] == -1 && XmlSaveLoad.Game_Data.FinalUnit[1] == -1 && (int.Parse(Obj.name[9].ToString()) - 1) == 2)

        {

            num = 0;//블레이드

        }

        else if (XmlSaveLoad.Game_Data.FinalUnit[0] == -1 && (int.Parse(Obj.name[9].ToString()) - 1) == 1)

        {

            num = 0;

        }



        // Selecting a dead entry is ignored. Otherwise the camera target takes the unit's x and z
        // and keeps the camera rig's current height.
        if (IngameMng.PU[num].Dead == false)
        {

            int index = num;

            IngameMng.ClickUISetting(index, Obj);



            IngameMng.CamTarget = new Vector3(IngameMng.PU[index].transform.position.x, IngameMng.transform.parent.position.y, IngameMng.PU[index].transform.position.z);

        }

    }


    /// <summary>
    /// Only hides the order frame. It does not change any unit flag.
    /// </summary>
    void OrderDeactive()
    {

        OrderFrame.SetActive(false);

    }


    /// <summary>
    /// Switches the selected unit between SelectWeapon 0 (SubWeapon) and 1 (MainWeapon). It has no
    /// effect once order slot 1 is filled. Clicking the weapon that is already selected skips both
    /// branches and only refreshes the UI and re-ticks its checkbox.
    /// </summary>
    void WeaponSwap(GameObject Obj)
    {

        if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] != 0)
        {

            return;

        }



        if (Obj.name == "SubWeaponButton" && IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 1)
        {
            // Floats the weapon name plus a localized suffix over the unit. The colour components
            // are (2, 247, 198) divided by 255.
            IngameMng.PU[IngameMng.SelectUnitNum].UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add(IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Name + " " + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_EFFECT_TEXT_01"), new Color(2f / 255, 247f / 255, 198f / 255), 0f);

            IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon = 0;

            // Passes the unit's WeaponAIM component so the weapon can reconfigure it.
            IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.WeaponChange(IngameMng.PU[IngameMng.SelectUnitNum].GetComponent<WeaponAIM>());



            // Only when the aiming editor is open: it resizes AimArea to the new weapon's range
            // (diameter 2×Distance) and re-marks the enemies inside the new radius.
            if (IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck)

            {

                AimArea.localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance * 2, IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance * 2, 0);



                for (int i = 0; i < IngameMng.EU.Count; i++)

                {

                    if (Vector3.Distance(AimArea.position, IngameMng.EU[i].transform.position) < IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance)

                    {

                        IngameMng.EU[i].transform.FindChild("TargetObj").gameObject.SetActive(true);

                    }

                    else

                    {

                        IngameMng.EU[i].transform.FindChild("TargetObj").gameObject.SetActive(false);

                    }

                }

            }



            // The bar is reset to a full magazine. The sub weapon has no reserve display, so the
            // maximum label shows " / -".
            AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine;

            AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().value = 1;



            BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine.ToString();

            MaxBulletLabel.text = " / -";



            // The range cone goes to slot 0 while slot 0 is empty, otherwise to slot 1.
            if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

            {

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovAngle = (int)IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.CurrentAngle;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovMaxDistance = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance;

            }


            else

            {

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovAngle = (int)IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.CurrentAngle;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovMaxDistance = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance;

            }



            // Unticks the other weapon's checkbox. This button's own tick is set after the
            // branches.
            Obj.transform.parent.FindChild("MainWeaponButton/CheckBox/Check").gameObject.SetActive(false);

        }


        else if (Obj.name == "MainWeaponButton" && IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 0)

        {
            // Mirrors the branch above for MainWeapon, adding the P51 half-step bar and the
            // RemainMaxMagazine reserve label.
            IngameMng.PU[IngameMng.SelectUnitNum].UnitUI.transform.FindChild("StatusHud").GetComponent<HUDText>().Add(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Name + " " + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_EFFECT_TEXT_01"), new Color(2f / 255f, 247f / 255f, 198f / 255f), 0f);

            IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon = 1;

            IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.WeaponChange(IngameMng.PU[IngameMng.SelectUnitNum].GetComponent<WeaponAIM>());



            if (IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck)

            {

                AimArea.localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance * 2, IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance * 2, 0);



                for (int i = 0; i < IngameMng.EU.Count; i++)

                {

                    if (Vector3.Distance(AimArea.position, IngameMng.EU[i].transform.position) < IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance)

                    {

                        IngameMng.EU[i].transform.FindChild("TargetObj").gameObject.SetActive(true);

                    }

                    else

                    {

                        IngameMng.EU[i].transform.FindChild("TargetObj").gameObject.SetActive(false);

                    }

                }

            }

            if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디
            {

                // Mathf.RoundToInt rounds .5 to the even integer, so a Magazine of 5 gives 2 steps
                // and 7 gives 4. Slider_Change later doubles the value shown for this weapon, so 2
                // steps display at most 4.
                AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine * 0.5f);

            }

            else
            {

                AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine;

            }



            AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().value = 1;



            BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine.ToString();

            // Unlike the sub weapon, the main weapon shows its remaining reserve after the slash.
            MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.RemainMaxMagazine;



            if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

            {

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovAngle = (int)IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.CurrentAngle;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovMaxDistance = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance;

            }


            else

            {

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovAngle = (int)IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.CurrentAngle;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovMaxDistance = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance;

            }



            Obj.transform.parent.FindChild("SubWeaponButton/CheckBox/Check").gameObject.SetActive(false);

        }



        // Lets the manager refresh the unit UI after the swap, then ticks the button that was
        // used.
        IngameMng.ClickUISetting(IngameMng.SelectUnitNum);

        Obj.transform.FindChild("CheckBox/Check").gameObject.SetActive(true);

    }


    /// <summary>
    /// Opens the move editor for the selected unit. It is blocked while another editor is open or
    /// once slot 1 is filled.
    /// </summary>
    void Move()
    {

        if (IngameMng.PU[IngameMng.SelectUnitNum].AttackSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] != 0 || IngameMng.PU[IngameMng.SelectUnitNum].BulletSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].ActiveSupplySettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].TargetSupplySettingCheck)

        {

            return;

        }



        // Slot 0 empty: both rings are centred on the unit. For example, a MoveDistance of 5 gives
        // local scales of 10 and 20.
        if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

        {

            Transform MoveTrans = MoveArea[0].transform;

            Vector3 OriginVec3 = IngameMng.PU[IngameMng.SelectUnitNum].transform.position;



            MoveArea[1].position = OriginVec3;
            MoveTrans.position = OriginVec3;



            MoveArea[0].localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].MoveDistance * 2, IngameMng.PU[IngameMng.SelectUnitNum].MoveDistance * 2, 0);

            MoveArea[1].localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].MoveDistance * 4, IngameMng.PU[IngameMng.SelectUnitNum].MoveDistance * 4, 0);



            MoveArea[0].gameObject.SetActive(true);

            MoveArea[1].gameObject.SetActive(true);

        }


        else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 3)//either 오더 취소 3번이나 항시 디파짓 오더 3번의 경우...

        {
            // Slot 0 holds order 3, which keeps a planned move, so the second move's range is
            // measured from that planned endpoint MoveTarget[0], and only the inner ring is shown.
            MoveArea[0].position = IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0];

            MoveArea[0].localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].MoveDistance * 2, IngameMng.PU[IngameMng.SelectUnitNum].MoveDistance * 2, 0);

            MoveArea[0].gameObject.SetActive(true);

        }



        else

        {

            // Any other slot 0 order measures range from the unit's current position, again with
            // only the inner ring.
            MoveArea[0].position = IngameMng.PU[IngameMng.SelectUnitNum].transform.position;

            MoveArea[0].localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].MoveDistance * 2, IngameMng.PU[IngameMng.SelectUnitNum].MoveDistance * 2, 0);

            MoveArea[0].gameObject.SetActive(true);

        }



        // Swaps the order frame for the move frame and blocks camera input, which also blocks
        // Ready until MoveCancel or other code turns it back on.
        OrderFrame.SetActive(false);

        MoveFrame.SetActive(true);

        IngameMng.CameraMovingCheck = false;

        // Marks the move editor as open. The other handlers check this flag to refuse to open.
        IngameMng.PU[IngameMng.SelectUnitNum].MoveSettingCheck = true;

    }


    /// <summary>
    /// Opens the direction-attack editor for whichever slot is free. It is blocked by other open
    /// editors, by a filled slot 1, or by a button tinted gray. Because a filled slot 1 already
    /// returns early, the second branch below always runs when slot 0 is taken. For each weapon it
    /// sets the cone angle and range, and it computes the ammo bar from what an earlier slot has
    /// already committed.
    /// </summary>
    void Attack(GameObject Obj)
    {
        //PU.Item0.TurnBehaviour.Item0 == 0 : 명령 없을때,
        //PU.Item0.TurnBehaviour.Item0 == 1 : 공격명령
        //PU.Item0.TurnBehaviour.Item0 == 2 : 조준후 공격명령(K11, 수콰드 특수능력)
        //PU.Item0.TurnBehaviour.Item0 == 3 : 명령 취소(이동 명령 상시 작용)
        //PU.Item0.TurnBehaviour.Item0 == 4 : 장전 명령
        

        if (IngameMng.PU[IngameMng.SelectUnitNum].MoveSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] != 0 || Obj.GetComponent<UISprite>().color == Color.gray || IngameMng.PU[IngameMng.SelectUnitNum].BulletSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].ActiveSupplySettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].TargetSupplySettingCheck)

        {

            return;

        }



        // Slot 0 empty: the full magazine is available, and the cone and markers are placed on
        // slot-0 objects.
        if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

        {

            if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 0)

            {

                // Sub weapon: the angle is CurrentAngle plus SubWeaponAngleDebuff, truncated by
                // the int cast. For example, 30 plus 2.7 gives 32.
                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovAngle = (int)(IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.CurrentAngle + IngameMng.PU[IngameMng.SelectUnitNum].SubWeaponAngleDebuff);

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovMaxDistance = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance;



                AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine;



                BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine.ToString();
                // The magazine is parsed back from the label text, so AttackBullet[0] starts at a
                // full magazine until Slider_Change lowers it.
                IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = int.Parse(BulletLabel.text);

                // Units whose index is not 2000121 show no reserve. Index 2000121 shows the
                // reserve and halves the bar steps, with .5 rounding to even.
                if (IngameMng.PU[IngameMng.SelectUnitNum].Index != "2000121")//K11 아이디
                {

                    MaxBulletLabel.text = " / -";

                }

                else
                {

                    MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.RemainMaxMagazine;

                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt(IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine * 0.5f);

                }
            }


            else if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 1)

            {

                // For these four main-weapon indices the debuff narrows the cone, because it is
                // subtracted. Every other main weapon adds it.
                if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000205" || IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000208" || IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000213" || IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000217")

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovAngle = (int)(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.CurrentAngle - IngameMng.PU[IngameMng.SelectUnitNum].MainWeaponAngleDebuff);

                }

                else

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovAngle = (int)(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.CurrentAngle + IngameMng.PU[IngameMng.SelectUnitNum].MainWeaponAngleDebuff);

                }

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovMaxDistance = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance;



                if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디

                {

                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine * 0.5f);

                }

                else

                {

                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine;

                }



                BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine.ToString();
                IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = int.Parse(BulletLabel.text);

                MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.RemainMaxMagazine;

            }



            // Places the attack marker 5.5 above the unit and the range area 0.2 above it.
            // AttackCancel and OrderCancel move them away again.
            IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.position = IngameMng.PU[IngameMng.SelectUnitNum].transform.position + new Vector3(0, 5.5f, 0);

            IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].transform.position = IngameMng.PU[IngameMng.SelectUnitNum].transform.position + new Vector3(0, 0.2f, 0);

        }


        else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 0)

        {

            // Slot 1, sub weapon. The ammo available depends on what slot 0 has already spent.
            if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 0)

            {

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovAngle = (int)(IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.CurrentAngle + IngameMng.PU[IngameMng.SelectUnitNum].SubWeaponAngleDebuff);

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovMaxDistance = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance;



                // AttackBullet[0] is 0 when slot 0 fires nothing. If slot 0 is a reload (4) of
                // this same sub weapon, the reloaded rounds are added. For example, a Magazine of
                // 2 plus ReloadBullet[0] of 6 gives 8 steps.
                if (IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] == 0)

                {

                    int temp = 0;

                    if (IngameMng.PU[IngameMng.SelectUnitNum].TurnReloadWeapon[0] == 0 && IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 4)

                    {

                        temp = IngameMng.PU[IngameMng.SelectUnitNum].ReloadBullet[0];

                    }



                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine + temp;



                    BulletLabel.text = (IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine + temp).ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    if (IngameMng.PU[IngameMng.SelectUnitNum].Index != "2000121")//K11 아이디
                    {

                        MaxBulletLabel.text = " / -";

                    }

                    else
                    {

                        MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.RemainMaxMagazine;

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt((IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine + temp) * 0.5f);

                    }

                }


                else if (IngameMng.PU[IngameMng.SelectUnitNum].AttackWeaponNum[0] != IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon)

                {

                    // Slot 0 fired the other weapon, so this weapon's whole magazine is still
                    // available.
                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine;



                    BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine.ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    if (IngameMng.PU[IngameMng.SelectUnitNum].Index != "2000121")//K11 아이디
                    {

                        MaxBulletLabel.text = " / -";

                    }

                    else
                    {

                        MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.RemainMaxMagazine;

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt(IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine * 0.5f);

                    }

                }


                else

                {

                    // Same weapon as slot 0: only what slot 0 left over is available. For example,
                    // a Magazine of 10 with AttackBullet[0] of 4 leaves 6.
                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0];



                    BulletLabel.text = (IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0]).ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    if (IngameMng.PU[IngameMng.SelectUnitNum].Index != "2000121")//K11 아이디
                    {

                        MaxBulletLabel.text = " / -";

                    }

                    else
                    {

                        MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.RemainMaxMagazine;

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt((IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0]) * 0.5f);

                    }

                }

            }


            else if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 1)

            {

                // Slot 1, main weapon: the same four-index narrowing as in the slot 0 branch.
                if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000205" || IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000208" || IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000213" || IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000217")

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovAngle = (int)(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.CurrentAngle - IngameMng.PU[IngameMng.SelectUnitNum].MainWeaponAngleDebuff);

                }

                else

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovAngle = (int)(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.CurrentAngle + IngameMng.PU[IngameMng.SelectUnitNum].MainWeaponAngleDebuff);

                }

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovMaxDistance = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance;



                if (IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] == 0)

                {

                    int temp = 0;

                    // Same rule as the sub-weapon case, but the reload counts only when slot 0
                    // reloads the main weapon, which is TurnReloadWeapon 1.
                    if (IngameMng.PU[IngameMng.SelectUnitNum].TurnReloadWeapon[0] == 1 && IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 4)

                    {

                        temp = IngameMng.PU[IngameMng.SelectUnitNum].ReloadBullet[0];

                    }



                    // The label shows the full count while the P51 bar uses half as many steps.
                    // Slider_Change doubles the bar value back when it rewrites the label.
                    if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt((IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine + temp) * 0.5f);

                    }

                    else

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine + temp;

                    }



                    BulletLabel.text = (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine + temp).ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.RemainMaxMagazine;

                }


                else if (IngameMng.PU[IngameMng.SelectUnitNum].AttackWeaponNum[0] != IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon)

                {

                    if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine * 0.5f);

                    }

                    else

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine;

                    }



                    BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine.ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.RemainMaxMagazine;

                }


                else

                {

                    if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt((IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0]) * 0.5f);

                    }

                    else

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0];

                    }



                    BulletLabel.text = (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0]).ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.RemainMaxMagazine;

                }

            }



            // Slot 1 uses its own marker objects, so slot 0's planned attack stays visible.
            IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[1].transform.position = IngameMng.PU[IngameMng.SelectUnitNum].transform.position + new Vector3(0, 5.5f, 0);

            IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].transform.position = IngameMng.PU[IngameMng.SelectUnitNum].transform.position + new Vector3(0, 0.2f, 0);

        }



        // Resets the bar to full, hides the order buttons and opens the direction frame. Camera
        // input stays off until the attack is confirmed or cancelled.
        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().value = 1;

        OrderFrame.transform.FindChild("Order").gameObject.SetActive(false);

        AttackDirectionFrame.SetActive(true);



        IngameMng.CameraMovingCheck = false;



        IngameMng.PU[IngameMng.SelectUnitNum].AttackSettingCheck = true;

    }


    /// <summary>
    /// Opens the aimed-attack editor. Unlike Attack, it is not blocked by a filled slot 1. With
    /// both slots filled neither branch runs, range stays 0, and every enemy marker is turned off.
    /// Otherwise it centres AimArea, sizes it to the weapon range, fills the ammo bar, and marks
    /// the live enemies in range.
    /// </summary>
    void Aiming(GameObject Obj)
    {

        if (IngameMng.PU[IngameMng.SelectUnitNum].AttackSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].MoveSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].BulletSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].ActiveSupplySettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].TargetSupplySettingCheck || Obj.GetComponent<UISprite>().color == Color.gray)

        {

            return;

        }







        // Radius for the marker pass at the end. It takes the selected weapon's Distance.
        int range = 0;



        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().value = 1;



        if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

        {

            // Slot 0 aims from where the unit stands.
            AimArea.position = IngameMng.PU[IngameMng.SelectUnitNum].transform.position;



            if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 0)

            {

                AimArea.localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance * 2, IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance * 2, 0);

                range = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance;

                AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine;



                BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine.ToString();
                IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = int.Parse(BulletLabel.text);

                if (IngameMng.PU[IngameMng.SelectUnitNum].Index != "2000121")

                {

                    MaxBulletLabel.text = " / -";

                }

                else
                {

                    MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.RemainMaxMagazine;

                }

            }

            else if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 1)

            {

                AimArea.localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance * 2, IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance * 2, 0);

                range = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance;



                // The P51 half-step bar is used here too, while the label keeps the full magazine
                // count.
                if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디

                {

                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine * 0.5f);

                }

                else

                {

                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine;

                }



                BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine.ToString();
                IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = int.Parse(BulletLabel.text);

                MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.RemainMaxMagazine;

            }

        }

        else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 0)

        {

            // A slot 0 order of 3 moves the unit first, so the second aim is centred on the
            // planned move target.
            if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 3)

            {

                AimArea.position = IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0];

            }

            else

            {

                AimArea.position = IngameMng.PU[IngameMng.SelectUnitNum].transform.position;

            }



            if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 0)

            {

                AimArea.localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance * 2, IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance * 2, 0);

                range = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Distance;



                // Same three-way ammo rule as in Attack: full magazine if slot 0 spent nothing,
                // full if slot 0 used the other weapon, otherwise what slot 0 left. Reload rounds
                // are not added here.
                if (IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] == 0)

                {

                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine;



                    BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine.ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    if (IngameMng.PU[IngameMng.SelectUnitNum].Index != "2000121")

                    {

                        MaxBulletLabel.text = " / -";

                    }

                    else
                    {

                        MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.RemainMaxMagazine;

                    }

                }


                else if (IngameMng.PU[IngameMng.SelectUnitNum].AttackWeaponNum[0] != IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon)

                {

                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine;



                    BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine.ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    if (IngameMng.PU[IngameMng.SelectUnitNum].Index != "2000121")

                    {

                        MaxBulletLabel.text = " / -";

                    }

                    else
                    {

                        MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.RemainMaxMagazine;

                    }

                }


                else

                {

                    // For example, a Magazine of 8 with 3 committed by slot 0 leaves 5 steps.
                    AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0];



                    BulletLabel.text = (IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0]).ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    if (IngameMng.PU[IngameMng.SelectUnitNum].Index != "2000121")

                    {

                        MaxBulletLabel.text = " / -";

                    }

                    else
                    {

                        MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.RemainMaxMagazine;

                    }

                }

            }


            else if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 1)

            {

                AimArea.localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance * 2, IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance * 2, 0);

                range = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Distance;



                // Main-weapon counterpart of the ammo rule above, with the P51 half-step bar.
                if (IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] == 0)

                {

                    if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine * 0.5f);

                    }

                    else

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine;

                    }



                    BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine.ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.RemainMaxMagazine;

                }


                else if (IngameMng.PU[IngameMng.SelectUnitNum].AttackWeaponNum[0] != IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon)

                {

                    if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt(IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine * 0.5f);

                    }

                    else

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine;

                    }



                    BulletLabel.text = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine.ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.RemainMaxMagazine;

                }


                else

                {

                    if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = Mathf.RoundToInt((IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0]) * 0.5f);

                    }

                    else

                    {

                        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().numberOfSteps = IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0];

                    }



                    BulletLabel.text = (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine - IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0]).ToString();
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(BulletLabel.text);

                    MaxBulletLabel.text = " / " + IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.RemainMaxMagazine;

                }

            }

        }



        // Marks only enemies that are alive and strictly closer than the range. All the others
        // have their marker turned off, so markers left from an earlier pass are cleared.
        for (int i = 0; i < IngameMng.EU.Count; i++)

        {

            if (IngameMng.EU[i].Dead == false && Vector3.Distance(AimArea.position, IngameMng.EU[i].transform.position) < range)

            {

                IngameMng.EU[i].transform.FindChild("TargetObj").gameObject.SetActive(true);

            }

            else

            {

                IngameMng.EU[i].transform.FindChild("TargetObj").gameObject.SetActive(false);

            }

        }



        // Hides the order buttons and shows AimArea and the target frame. Camera input is left on,
        // which is why Ready checks AimingSettingCheck itself.
        AttackFrame.transform.FindChild("BulletBar").GetComponent<UISlider>().value = 1;

        OrderFrame.transform.FindChild("Order").gameObject.SetActive(false);

        AimArea.gameObject.SetActive(true);

        AttackTargetFrame.SetActive(true);

        IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck = true;

    }


    /// <summary>
    /// Undoes only the editor state set by Move. Any MoveTarget that has already been set stays as
    /// it is.
    /// </summary>
    void MoveCancel()
    {

        MoveArea[0].gameObject.SetActive(false);

        MoveArea[1].gameObject.SetActive(false);



        MoveFrame.SetActive(false);

        OrderFrame.SetActive(true);

        IngameMng.PU[IngameMng.SelectUnitNum].MoveSettingCheck = false;

        IngameMng.CameraMovingCheck = true;

    }



    /// <summary>
    /// Throws away the attack being edited in whichever slot Attack or Aiming used: the first empty
    /// slot, chosen by the same test. The slot's markers go to (0,100,0), the same parking position
    /// the other cancel paths use, and its rotations and aim target are reset.
    /// </summary>
    void AttackCancel()
    {

        if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

        {

            IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = 0;



            IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.position = new Vector3(0, 100, 0);

            IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].transform.position = new Vector3(0, 100, 0);



            IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.rotation = Quaternion.identity;

            IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].transform.rotation = Quaternion.identity;



            IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[0].transform.position = new Vector3(0, 100, 0);

            AimArea.position = new Vector3(0, 100, 0);

            IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].gameObject.SetActive(false);



            LineRenderer AimLine = IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[0].GetComponent<LineRenderer>();

            // Zero vertices clears the aim line that was drawn to a target.
            AimLine.SetVertexCount(0);



            IngameMng.PU[IngameMng.SelectUnitNum].AimTarget[0] = null;

        }


        else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 0)

        {

            IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = 0;



            IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[1].transform.position = new Vector3(0, 100, 0);

            IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].transform.position = new Vector3(0, 100, 0);



            IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[1].transform.rotation = Quaternion.identity;

            IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].transform.rotation = Quaternion.identity;



            IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[1].transform.position = new Vector3(0, 100, 0);

            AimArea.position = new Vector3(0, 100, 0);

            IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].gameObject.SetActive(false);



            LineRenderer AimLine = IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[1].GetComponent<LineRenderer>();

            AimLine.SetVertexCount(0);



            IngameMng.PU[IngameMng.SelectUnitNum].AimTarget[1] = null;

        }



        // Clears every enemy marker, including ones marked during aiming.
        for (int i = 0; i < IngameMng.EU.Count; i++)

        {

            IngameMng.EU[i].transform.FindChild("TargetObj").gameObject.SetActive(false);

        }



        OrderFrame.transform.FindChild("SubWeaponButton").gameObject.SetActive(true);



        // The main-weapon button is shown only when the unit has a main weapon.
        if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon != null)

        {

            OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(true);

        }


        else

        {

            OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(false);

        }



        OrderFrame.transform.FindChild("Order").gameObject.SetActive(true);

        AimArea.gameObject.SetActive(false);

        AttackFrame.SetActive(false);

        AttackDirectionFrame.SetActive(false);

        AttackTargetFrame.SetActive(false);

        OrderFrame.SetActive(true);

        // The chained assignment clears all three editor flags, whichever editor was open.
        IngameMng.PU[IngameMng.SelectUnitNum].BulletSettingCheck = IngameMng.PU[IngameMng.SelectUnitNum].AttackSettingCheck = IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck = false;

        IngameMng.CameraMovingCheck = true;

    }


    /// <summary>
    /// Commits the attack being edited. With no target it becomes a plain attack (1). With a target
    /// it becomes an aimed attack (2), which fills both slots unless the unit has index 2000103 or
    /// 2000108 and OrderDecrease is set. It also records which weapon the slot used, for the ammo
    /// rules in Attack and Aiming.
    /// </summary>
    void AttackConfirm()
    {

        // Nothing is selected, so there is no PU entry to update.
        if (IngameMng.SelectUnitNum == -1) return;


        if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

        {

            // A null AimTarget means the direction editor was used rather than the aiming editor.
            if (IngameMng.PU[IngameMng.SelectUnitNum].AimTarget[0] == null)

            {

                OrderCancelButton[0].GetComponent<UISprite>().spriteName = "40_Ingame_Attack_Icon";

                OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(false);

                IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 1;

            }//수콰드는 선조준가능하다.

            else

            {

                if ((IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000103" || IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000108") && IngameMng.PU[IngameMng.SelectUnitNum].OrderDecrease)
                {

                    OrderCancelButton[0].GetComponent<UISprite>().spriteName = "40_Ingame_Aim_Attack_Icon";

                    OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(false);

                    IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 2;

                }

                else
                {

                    // An aimed attack from other units uses slot 1 too: TurnBehaviour[1] becomes 9
                    // and both icons show the aim sprite. OrderCancel detects this case by
                    // checking slot 1's sprite.
                    OrderCancelButton[0].GetComponent<UISprite>().spriteName = OrderCancelButton[1].GetComponent<UISprite>().spriteName = "40_Ingame_Aim_Attack_Icon";

                    OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(false);

                    OrderCancelButton[1].parent.FindChild("PlusIcon").gameObject.SetActive(false);

                    IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 2;

                    IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] = 9;

                }

            }

            IngameMng.PU[IngameMng.SelectUnitNum].AttackWeaponNum[0] = IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon;

        }


        else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 0)

        {

            // Second-slot commit. A targeted aim here only becomes order 2 for the two listed
            // indices with OrderDecrease. Any other unit leaves TurnBehaviour[1] at 0.
            if (IngameMng.PU[IngameMng.SelectUnitNum].AimTarget[1] == null)

            {

                OrderCancelButton[1].GetComponent<UISprite>().spriteName = "40_Ingame_Attack_Icon";

                OrderCancelButton[1].parent.FindChild("PlusIcon").gameObject.SetActive(false);

                IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] = 1;

            }//수콰드는 두번째 선조준도 가능하다...........


            else if (IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000103" || IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000108")

                if (IngameMng.PU[IngameMng.SelectUnitNum].OrderDecrease)
                {

                    OrderCancelButton[1].GetComponent<UISprite>().spriteName = "40_Ingame_Aim_Attack_Icon";

                    OrderCancelButton[1].parent.FindChild("PlusIcon").gameObject.SetActive(false);

                    IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] = 2;

                }

            // Recorded even when TurnBehaviour[1] stays 0 above.
            IngameMng.PU[IngameMng.SelectUnitNum].AttackWeaponNum[1] = IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon;

        }



        OrderFrame.transform.FindChild("SubWeaponButton").gameObject.SetActive(true);

        if (IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon != null)

        {

            OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(true);

        }


        else

        {

            OrderFrame.transform.FindChild("MainWeaponButton").gameObject.SetActive(false);

        }



        OrderFrame.transform.FindChild("Order").gameObject.SetActive(true);

        IngameMng.CameraMovingCheck = true;



        // Refreshes the unit UI through the manager before the attack frame is hidden and the
        // order frame is shown again.
        IngameMng.ClickUISetting(IngameMng.SelectUnitNum);

        AimArea.gameObject.SetActive(false);

        AttackFrame.SetActive(false);

        OrderFrame.SetActive(true);

        // Only BulletSettingCheck is cleared here. AttackSettingCheck and AimingSettingCheck are
        // left as they are.
        IngameMng.PU[IngameMng.SelectUnitNum].BulletSettingCheck = false;

    }


    /// <summary>
    /// Queues a reload of the currently selected weapon. Units with index 2000101 or 2000107 and
    /// OrderDecrease reload within one free slot and get extra rounds. All other units need slot 0
    /// empty, and their reload fills both slots.
    /// </summary>
    void Reload()
    {

        if (IngameMng.PU[IngameMng.SelectUnitNum].AttackSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].MoveSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].BulletSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].ActiveSupplySettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].TargetSupplySettingCheck)

        {

            return;

        }



        // Records which weapon reloads in the first empty slot. This happens before the branch
        // below, which can still return early.
        if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

        {

            IngameMng.PU[IngameMng.SelectUnitNum].TurnReloadWeapon[0] = IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon;

        }


        else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 0)

        {

            IngameMng.PU[IngameMng.SelectUnitNum].TurnReloadWeapon[1] = IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon;

        }



        if ((IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000101" || IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000107") && IngameMng.PU[IngameMng.SelectUnitNum].OrderDecrease)

        {

            if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

            {

                //수류탄 또는 드릴의 추가 탄 수는... 일단 탄 착탄 총기의 최대 탄수에서, 현재 탄수를 뺀다.

                if (IngameMng.PU[IngameMng.SelectUnitNum].TurnReloadWeapon[0] == 0)

                {

                    // Extra rounds equal the weapon's reload total minus its magazine. For
                    // example, a SubWeaponReloadBullet of 12 with a Magazine of 4 gives 8. Attack
                    // adds this to the next slot's ammo.
                    IngameMng.PU[IngameMng.SelectUnitNum].ReloadBullet[0] = IngameMng.PU[IngameMng.SelectUnitNum].SubWeaponReloadBullet - IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine;

                }


                else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnReloadWeapon[0] == 1)

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].ReloadBullet[0] = IngameMng.PU[IngameMng.SelectUnitNum].MainWeaponReloadBullet - IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine;

                }



                // Order 4 is a reload. Attack checks for 4 in slot 0 before adding
                // ReloadBullet[0].
                IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 4;

                OrderCancelButton[0].GetComponent<UISprite>().spriteName = "40_Ingame_Reload_Icon";

                OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(false);

            }


            else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 0)

            {

                if (IngameMng.PU[IngameMng.SelectUnitNum].TurnReloadWeapon[1] == 0)

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].ReloadBullet[1] = IngameMng.PU[IngameMng.SelectUnitNum].SubWeaponReloadBullet - IngameMng.PU[IngameMng.SelectUnitNum].SubWeapon.Magazine;

                }


                else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnReloadWeapon[1] == 1)

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].ReloadBullet[1] = IngameMng.PU[IngameMng.SelectUnitNum].MainWeaponReloadBullet - IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Magazine;

                }



                IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] = 4;

                OrderCancelButton[1].GetComponent<UISprite>().spriteName = "40_Ingame_Reload_Icon";

                OrderCancelButton[1].parent.FindChild("PlusIcon").gameObject.SetActive(false);

            }

        }

        else
        {

            // A two-slot reload needs slot 0 empty, otherwise the click is ignored.
            if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] != 0) return;

            IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 4;

            // Filling slot 1 with 9 blocks the other editors, and OrderCancel finds this case
            // through slot 1's reload sprite.
            IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] = 9;

            OrderCancelButton[0].GetComponent<UISprite>().spriteName = OrderCancelButton[1].GetComponent<UISprite>().spriteName = "40_Ingame_Reload_Icon";

            OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(false);

            OrderCancelButton[1].parent.FindChild("PlusIcon").gameObject.SetActive(false);

        }


        IngameMng.ClickUISetting(IngameMng.SelectUnitNum);

    }


    /// <summary>
    /// Opens the supply editor. It is blocked by open editors, a filled slot 1, no equipped supply
    /// (EquipIndex "0"), or no remaining supply count.
    /// </summary>
    void Supply()
    {

        if (IngameMng.PU[IngameMng.SelectUnitNum].AttackSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].MoveSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] != 0 || IngameMng.PU[IngameMng.SelectUnitNum].BulletSettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].ActiveSupplySettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].TargetSupplySettingCheck || IngameMng.PU[IngameMng.SelectUnitNum].Supply.EquipIndex == "0" || IngameMng.PU[IngameMng.SelectUnitNum].RemainSupplyCount <= 0)

        {

            return;

        }



        // Vector3.zero counts as "no planned move", so the area is centred on the move target only
        // when one has been set.
        if (IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0] != Vector3.zero)

        {

            SupplyArea.position = IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0];

        }


        else
        {

            SupplyArea.position = IngameMng.PU[IngameMng.SelectUnitNum].transform.position;

        }



        SupplyArea.localScale = new Vector3(IngameMng.PU[IngameMng.SelectUnitNum].Supply.EquipDistance * 2, IngameMng.PU[IngameMng.SelectUnitNum].Supply.EquipDistance * 2, 1);



        // Integer radius used for the ally range check below.
        int distance = IngameMng.PU[IngameMng.SelectUnitNum].Supply.EquipDistance;

        SupplyArea.gameObject.SetActive(true);



        //지뢰 , 콜린 자포 OR 화살탄창 또는 폭발탄창이면 대상 선택 필요하다.

        if (IngameMng.PU[IngameMng.SelectUnitNum].Supply.EquipIndex == "1000502" || IngameMng.PU[IngameMng.SelectUnitNum].Supply.EquipIndex == "1000504" || IngameMng.PU[IngameMng.SelectUnitNum].Supply.EquipIndex == "1000507")

        {

            // These three EquipIndex values need a target unit, so the target-selection frame
            // opens instead of the active frame.
            IngameMng.PU[IngameMng.SelectUnitNum].TargetSupplySettingCheck = true;

            transform.FindChild("02_ActionBar/SupplyTargetFrame").gameObject.SetActive(true);



            for (int i = 0; i < IngameMng.PU.Count; i++)

            {

                // Marks every living PU entry within the supply distance, inclusive, including the
                // selected entry itself at distance 0. The distance is measured from the unit's
                // current position, not from the SupplyArea centre.
                if (IngameMng.PU[i].Dead == false && Vector3.Distance(IngameMng.PU[i].transform.position, IngameMng.PU[IngameMng.SelectUnitNum].transform.position) <= distance)

                {

                    IngameMng.PU[i].transform.FindChild("Target").gameObject.SetActive(true);

                }


                else

                {

                    IngameMng.PU[i].transform.FindChild("Target").gameObject.SetActive(false);

                }

            }

        }


        else

        {

            // Other supplies go to the active-target frame, and camera input is turned off while
            // it is open.
            IngameMng.PU[IngameMng.SelectUnitNum].ActiveSupplySettingCheck = true;

            transform.FindChild("02_ActionBar/ActiveTargetFrame").gameObject.SetActive(true);

            IngameMng.CameraMovingCheck = false;

        }



        // Hides the order frame in both modes. SupplyCancel shows it again.
        OrderFrame.SetActive(false);

    }


    /// <summary>
    /// Undoes Supply: clears every ally marker, parks the area and both supply circles, and resets
    /// both supply flags.
    /// </summary>
    void SupplyCancel()
    {

        for (int i = 0; i < IngameMng.PU.Count; i++)

        {

            IngameMng.PU[i].transform.FindChild("Target").gameObject.SetActive(false);

        }



        // Only the area's position is reset. It stays active with its last scale.
        SupplyArea.position = new Vector3(0, 100, 0);

        IngameMng.CameraMovingCheck = true;



        IngameMng.PU[IngameMng.SelectUnitNum].TargetSupplySettingCheck = false;

        IngameMng.PU[IngameMng.SelectUnitNum].ActiveSupplySettingCheck = false;



        // Both circles are cleared because the supply may have been aimed from either slot.
        IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[0].position = new Vector3(0, 100, 0);

        LineRenderer SuppLine = IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[0].GetComponent<LineRenderer>();

        SuppLine.SetVertexCount(0);



        IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[1].position = new Vector3(0, 100, 0);

        SuppLine = IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[1].GetComponent<LineRenderer>();

        SuppLine.SetVertexCount(0);



        transform.FindChild("02_ActionBar/ActiveTargetFrame").gameObject.SetActive(false);

        transform.FindChild("02_ActionBar/SupplyTargetFrame").gameObject.SetActive(false);

        OrderFrame.SetActive(true);

    }


    /// <summary>
    /// Cancels orders from the slot icon that was clicked. The last character of the button name is
    /// the slot number. Slot 1 is always cleared. Slot 0 is cleared when the name ends in 0, or
    /// when slot 1's icon shows that the slot 0 order also occupied slot 1.
    /// </summary>
    void OrderCancel(GameObject Obj)
    {

        // A name whose last character is not a digit makes int.Parse throw.
        int num = int.Parse(Obj.name[Obj.name.Length - 1].ToString());



        if (num == 0)

        {

            IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.position = Vector3.zero;

            IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.rotation = Quaternion.identity;

            IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].gameObject.SetActive(false);

            IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = 0;



            // Vector3.zero marks "no move planned", which Supply relies on.
            IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0] = Vector3.zero;

            IngameMng.PU[IngameMng.SelectUnitNum].MoveObject[0].transform.position = new Vector3(0, 100, 0);

            IngameMng.PU[IngameMng.SelectUnitNum].MoveLine[0].SetVertexCount(0);



            // Order 5 is a supply. Cancelling it hands the use back through RemainSupplyCount.
            if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 5)

            {

                IngameMng.PU[IngameMng.SelectUnitNum].SupplyVec3[0] = Vector3.zero;

                IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget[0] = null;

                IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[0].position = new Vector3(0, 100, 0);

                IngameMng.PU[IngameMng.SelectUnitNum].SupplyObject[0].transform.position = new Vector3(0, 100, 0);

                IngameMng.PU[IngameMng.SelectUnitNum].RemainSupplyCount++;

            }



            IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 0;

            // "Alpha" is the empty-slot sprite, and the plus icon marks the slot as free again.
            OrderCancelButton[0].GetComponent<UISprite>().spriteName = "Alpha";

            OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(true);



            IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[0].position = new Vector3(0, 100, 0);

            LineRenderer Line = IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[0].GetComponent<LineRenderer>();

            Line.SetVertexCount(0);



            IngameMng.PU[IngameMng.SelectUnitNum].AimTarget[0] = null;

        }



        // Slot 1 is cleared no matter which icon was clicked, because slot 1 can depend on slot 0.
        IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[1].transform.position = Vector3.zero;

        IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[1].transform.rotation = Quaternion.identity;

        IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].gameObject.SetActive(false);

        IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = 0;



        // Both supply lines are cleared whichever slot held the supply.
        LineRenderer SuppLine = IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[0].GetComponent<LineRenderer>();

        SuppLine.SetVertexCount(0);



        SuppLine = IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[1].GetComponent<LineRenderer>();

        SuppLine.SetVertexCount(0);



        IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[1] = Vector3.zero;

        IngameMng.PU[IngameMng.SelectUnitNum].MoveObject[1].transform.position = new Vector3(0, 100, 0);

        IngameMng.PU[IngameMng.SelectUnitNum].MoveLine[1].SetVertexCount(0);



        // Same supply refund as slot 0, for a supply placed in slot 1.
        if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 5)

        {

            IngameMng.PU[IngameMng.SelectUnitNum].SupplyVec3[1] = Vector3.zero;

            IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget[1] = null;

            IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[1].position = new Vector3(0, 100, 0);

            IngameMng.PU[IngameMng.SelectUnitNum].SupplyObject[1].transform.position = new Vector3(0, 100, 0);

            IngameMng.PU[IngameMng.SelectUnitNum].RemainSupplyCount++;

        }



        IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[1].position = new Vector3(0, 100, 0);

        LineRenderer Line2 = IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[1].GetComponent<LineRenderer>();

        Line2.SetVertexCount(0);



        IngameMng.PU[IngameMng.SelectUnitNum].AimTarget[1] = null;



        //오더취소한 곳에 재장전 아이콘이 있을때면,



        if (OrderCancelButton[1].GetComponent<UISprite>().spriteName == "40_Ingame_Reload_Icon")

        {

            // This sprite check runs before slot 1's sprite is reset at the end, so it still shows
            // the order being cancelled. A reload shown in slot 1 by a unit without OrderDecrease
            // is the two-slot reload, so slot 0 is cleared too.
            if (!IngameMng.PU[IngameMng.SelectUnitNum].OrderDecrease)

            {

                IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.position = Vector3.zero;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.rotation = Quaternion.identity;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].gameObject.SetActive(false);

                IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = 0;





                IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0] = Vector3.zero;

                IngameMng.PU[IngameMng.SelectUnitNum].MoveObject[0].transform.position = new Vector3(0, 100, 0);

                IngameMng.PU[IngameMng.SelectUnitNum].MoveLine[0].SetVertexCount(0);



                if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 5)

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyVec3[0] = Vector3.zero;

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[0].position = new Vector3(0, 100, 0);

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyObject[0].transform.position = new Vector3(0, 100, 0);

                    IngameMng.PU[IngameMng.SelectUnitNum].RemainSupplyCount++;

                }



                IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 0;

                OrderCancelButton[0].GetComponent<UISprite>().spriteName = "Alpha";

                OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(true);

            }


            else if (IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000103" || IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000108") //단 수콰드만 여기 해당함

            {

                // For the two listed indices with OrderDecrease, slot 0 is also cleared when slot
                // 1 shows a reload.
                IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.position = Vector3.zero;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.rotation = Quaternion.identity;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].gameObject.SetActive(false);

                IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = 0;



                IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0] = Vector3.zero;

                IngameMng.PU[IngameMng.SelectUnitNum].MoveObject[0].transform.position = new Vector3(0, 100, 0);

                IngameMng.PU[IngameMng.SelectUnitNum].MoveLine[0].SetVertexCount(0);



                if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 5)

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyVec3[0] = Vector3.zero;

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[0].position = new Vector3(0, 100, 0);

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyObject[0].transform.position = new Vector3(0, 100, 0);

                    IngameMng.PU[IngameMng.SelectUnitNum].RemainSupplyCount++;

                }





                IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 0;

                OrderCancelButton[0].GetComponent<UISprite>().spriteName = "Alpha";

                OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(true);

            }

        }


        else if (OrderCancelButton[1].GetComponent<UISprite>().spriteName == "40_Ingame_Aim_Attack_Icon")

        {

            // An aim icon in slot 1 from a unit without OrderDecrease means the aimed attack
            // filled both slots, so slot 0 and its aim target are cleared together.
            if (!IngameMng.PU[IngameMng.SelectUnitNum].OrderDecrease)

            {

                //조준은 다음턴에 보류된다. => 보류 해제, 조준 사라짐...



                IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.position = Vector3.zero;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.rotation = Quaternion.identity;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].gameObject.SetActive(false);

                IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = 0;



                IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0] = Vector3.zero;

                IngameMng.PU[IngameMng.SelectUnitNum].MoveObject[0].transform.position = new Vector3(0, 100, 0);

                IngameMng.PU[IngameMng.SelectUnitNum].MoveLine[0].SetVertexCount(0);



                if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 5)

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyVec3[0] = Vector3.zero;

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[0].position = new Vector3(0, 100, 0);

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyObject[0].transform.position = new Vector3(0, 100, 0);

                    IngameMng.PU[IngameMng.SelectUnitNum].RemainSupplyCount++;

                }



                IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 0;

                OrderCancelButton[0].GetComponent<UISprite>().spriteName = "Alpha";

                OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(true);



                IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[0].position = new Vector3(0, 100, 0);

                LineRenderer Line = IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[0].GetComponent<LineRenderer>();

                Line.SetVertexCount(0);



                IngameMng.PU[IngameMng.SelectUnitNum].AimTarget[0] = null;

            }
            else if (IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000101" || IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000107")//단, 엘섹과, 윤은미만 여기에 해당함.

            {

                // For the two listed indices, an aim icon in slot 1 also clears slot 0, including
                // its aim line.
                IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.position = Vector3.zero;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackObject[0].transform.rotation = Quaternion.identity;

                IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].gameObject.SetActive(false);

                IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = 0;



                IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0] = Vector3.zero;

                IngameMng.PU[IngameMng.SelectUnitNum].MoveObject[0].transform.position = new Vector3(0, 100, 0);

                IngameMng.PU[IngameMng.SelectUnitNum].MoveLine[0].SetVertexCount(0);



                if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 5)

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyVec3[0] = Vector3.zero;

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyTarget_Circle[0].position = new Vector3(0, 100, 0);

                    IngameMng.PU[IngameMng.SelectUnitNum].SupplyObject[0].transform.position = new Vector3(0, 100, 0);

                    IngameMng.PU[IngameMng.SelectUnitNum].RemainSupplyCount++;

                }



                IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] = 0;

                OrderCancelButton[0].GetComponent<UISprite>().spriteName = "Alpha";

                OrderCancelButton[0].parent.FindChild("PlusIcon").gameObject.SetActive(true);



                IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[0].position = new Vector3(0, 100, 0);

                LineRenderer Line = IngameMng.PU[IngameMng.SelectUnitNum].AimingTarget_Circle[0].GetComponent<LineRenderer>();

                Line.SetVertexCount(0);



                IngameMng.PU[IngameMng.SelectUnitNum].AimTarget[0] = null;



            }

        }



        // Slot 1 is reset last so that the sprite checks above can still read the cancelled order.
        IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] = 0;

        OrderCancelButton[1].GetComponent<UISprite>().spriteName = "Alpha";

        OrderCancelButton[1].parent.FindChild("PlusIcon").gameObject.SetActive(true);

        // Refreshes the unit UI through the manager after both slots have been settled.
        IngameMng.ClickUISetting(IngameMng.SelectUnitNum);

    }



    //레디 버튼 클릭시 ...

    void Ready(GameObject Obj)

    {

        // Ignored once the turn has already been readied.
        if (IngameMng.Ready)

        {

            return;

        }



        // CameraMovingCheck is false during the dialogue, the camera tour, the move, attack and
        // active-supply editors, and the options pause, so Ready is blocked in all of them.
        if (IngameMng.CameraMovingCheck == false)

        {

            return;

        }


        // The aiming and target-supply editors leave CameraMovingCheck on, so their flags are
        // checked directly.
        if (IngameMng.SelectUnitNum != -1)

        {

            if (
                IngameMng.PU[IngameMng.SelectUnitNum].BulletSettingCheck
                || IngameMng.PU[IngameMng.SelectUnitNum].AimingSettingCheck
                || IngameMng.PU[IngameMng.SelectUnitNum].TargetSupplySettingCheck
                || IngameMng.PU[IngameMng.SelectUnitNum].ActiveSupplySettingCheck
                )

            {

                return;

            }
        }



        // Clears the check marks on all three tray entries and hides the ready button itself,
        // which is the passed object.
        UnitTray[0].transform.FindChild("Check").gameObject.SetActive(false);

        UnitTray[1].transform.FindChild("Check").gameObject.SetActive(false);

        UnitTray[2].transform.FindChild("Check").gameObject.SetActive(false);



        Obj.SetActive(false);

        OrderFrame.SetActive(false);

        for (int i = 0; i < IngameMng.PU.Count; i++)

        {

            // Hides the TurnCheck sprite on every PU entry's UI, alive or dead.
            IngameMng.PU[i].UnitUI.transform.FindChild("TurnCheck").GetComponent<UISprite>().enabled = false;

        }

        transform.FindChild("00_BasicFrame/TurnStatusFrame").GetComponent<UISprite>().color = Color.red;

        transform.FindChild("00_BasicFrame/TurnStatusFrame/DynamicLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_COMMON_ACTION");



        // Parks the selection marker and sets SelectUnitNum to -1, so later handlers see no
        // selected unit.
        IngameMng.SelectUI.transform.position = new Vector3(0, 100, 0);

        IngameMng.SelectUnitNum = -1;

        // Once this is true, TrayClick and Ready both return immediately.
        IngameMng.Ready = true;

    }

    /// <summary>
    /// Shows the "Panel" child, waits half a second, then loads "03_ClearLoadScene" asynchronously,
    /// yielding once per frame until the load completes.
    /// </summary>
    IEnumerator LoadlevelScene()
    {

        transform.FindChild("Panel").gameObject.SetActive(true);

        // WaitForSeconds follows Time.timeScale, so with a time scale of 0 from Option this wait
        // never finishes.
        yield return new WaitForSeconds(0.5f);



        AsyncOperation AO = Application.LoadLevelAsync("03_ClearLoadScene");

        while (!AO.isDone)

        {

            yield return true;

        }

    }

    /// <summary>
    /// Clears the pending events when MissionEndCheck is "Success" or "Fail". Any other value
    /// leaves them as they are. Both cases then load the clear scene.
    /// </summary>
    void BridgeBack()
    {

        if (IngameMng.MissionEndCheck == "Success")

        {

            XmlSaveLoad.Game_Data.CurrentEvent = new SpaceEvent[0];

        }


        else if (IngameMng.MissionEndCheck == "Fail")

        {

            XmlSaveLoad.Game_Data.CurrentEvent = new SpaceEvent[0];

        }



        StartCoroutine(LoadlevelScene());

    }


    /// <summary>
    /// Reads UIProgressBar.current, which refers to the bar raising the change event, so it only
    /// works when called from a bar's change notification. While ResultSequence is 0 it converts
    /// the bar position into a bullet count. Otherwise it updates the reward-list arrows.
    /// </summary>
    public void Slider_Change()
    {

        if (IngameMng.ResultSequence == 0)

        {

            // With no selected unit there is no slot to store a count in.
            if (IngameMng.SelectUnitNum != -1)

            {

                // With s steps and value v, the count is RoundToInt(v×(s-1))+1. For example, s=10
                // and v=0.5 give RoundToInt(5.5)=6, because .5 rounds to even.
                int steps = UIProgressBar.current.numberOfSteps;

                float val = UIProgressBar.current.value;

                UILabel lbl = BulletLabel;



                // Index 2000121, and a selected P51 main weapon, double the count, which matches
                // their half-step bars. For example, 4 steps at full give (3+1)×2 = 8.
                if (IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000121")

                {

                    lbl.text = "" + Mathf.RoundToInt(((val * (steps - 1)) + 1) * 2);

                }

                else if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 1 && IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon != null && IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")

                {

                    lbl.text = "" + Mathf.RoundToInt(((val * (steps - 1)) + 1) * 2);

                }

                else
                {

                    lbl.text = "" + Mathf.RoundToInt((val * (steps - 1)) + 1);

                }



                // For these two cases the count also becomes the cone's fovAngle, and UpdateArea
                // redraws the area, so the cone widens as more rounds are assigned.
                if (IngameMng.PU[IngameMng.SelectUnitNum].Index == "2000121")

                {

                    if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

                    {

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = int.Parse(lbl.text);

                        // Written to whichever slot is being edited: slot 0 while it is empty,
                        // otherwise slot 1.
                        IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovAngle = IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0];

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].UpdateArea();

                    }


                    else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 0)

                    {

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(lbl.text);

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovAngle = IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1];

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].UpdateArea();

                    }

                }


                else if (IngameMng.PU[IngameMng.SelectUnitNum].SelectWeapon == 1 && IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon != null && IngameMng.PU[IngameMng.SelectUnitNum].MainWeapon.Index == "1000214")//P51 아이디

                {

                    if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

                    {

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = int.Parse(lbl.text);

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].eyes.fovAngle = IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0];

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[0].UpdateArea();

                    }


                    else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 0)

                    {

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(lbl.text);

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].eyes.fovAngle = IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1];

                        IngameMng.PU[IngameMng.SelectUnitNum].AttackArea[1].UpdateArea();

                    }

                }


                else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[0] == 0)

                {

                    // Other weapons only store the count. Their cone keeps the angle set by Attack
                    // or Aiming.
                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[0] = int.Parse(lbl.text);

                }


                else if (IngameMng.PU[IngameMng.SelectUnitNum].TurnBehaviour[1] == 0)

                {

                    IngameMng.PU[IngameMng.SelectUnitNum].AttackBullet[1] = int.Parse(lbl.text);

                }

            }
        }

        else
        {

            // The arrows only matter when more than three drop items are listed. Otherwise the
            // slider state is ignored.
            if (IngameMng.DropItemList.Count > 3)

            {

                float val = UIProgressBar.current.value;



                // At the left end (value 0 or less) the left arrow is hidden. At the right end (1
                // or more) the right arrow is hidden.
                if (val <= 0)

                {

                    ResultFrame.transform.FindChild("WinFrame/LeftArrow").gameObject.SetActive(false);

                }


                else

                {

                    ResultFrame.transform.FindChild("WinFrame/LeftArrow").gameObject.SetActive(true);

                }



                if (val >= 1)

                {

                    ResultFrame.transform.FindChild("WinFrame/RightArrow").gameObject.SetActive(false);

                }


                else

                {

                    ResultFrame.transform.FindChild("WinFrame/RightArrow").gameObject.SetActive(true);

                }

            }

        }

    }


    /// <summary>
    /// Toggles slow mode: the time scale goes to 0.4 with the button highlighted and the overlay
    /// faded in, or back to 1 with the button gray and the overlay faded out.
    /// </summary>
    void SlowButton(GameObject Obj)
    {

        if (!IngameMng.SlowCheck)

        {

            Obj.GetComponent<UISprite>().color = new Color(2f / 255, 247f / 255, 198f / 255);

            transform.FindChild("04_SlowMode/Slow").GetComponent<TweenAlpha>().PlayForward();



            // Slowing Time.timeScale also lengthens every WaitForSeconds and every
            // Time.deltaTime-based timer, including CameraMove's 2.5-second hold.
            Time.timeScale = 0.4f;

            IngameMng.SlowCheck = true;

        }


        else if (IngameMng.SlowCheck)

        {

            transform.FindChild("04_SlowMode/Slow").GetComponent<TweenAlpha>().PlayReverse();



            Obj.GetComponent<UISprite>().color = Color.gray;

            Time.timeScale = 1;

            IngameMng.SlowCheck = false;

        }

    }



    /// <summary>
    /// Slerps the "CameraContainer" rotation 6% of the way toward TargetVec each frame until it is
    /// close, then sets the resting CamStatus.
    /// </summary>
    IEnumerator camchange(Vector3 TargetVec)
    {

        Transform CamTrans = GameObject.Find("CameraContainer").transform;



        // Going down to -16 on x: eulerAngles reports angles in the 0–360 range, so -16 reads as
        // 344, and the loop runs until x drops to 344.1 or below.
        if (CamStatus == -2)

        {

            do
            {

                CamTrans.rotation = Quaternion.Slerp(CamTrans.rotation, Quaternion.Euler(TargetVec), 0.06f);

                yield return null;

            }
            while (CamTrans.rotation.eulerAngles.x > 344.1f);

            // Marks the tilted state, so the next click returns the camera to level.
            CamStatus = 1;

        }


        else if (CamStatus == 2)

        {

            // Coming back to 0: the loop runs until x climbs to 359.9 or above, just short of 360,
            // which eulerAngles reports instead of 0.
            do
            {

                CamTrans.rotation = Quaternion.Slerp(CamTrans.rotation, Quaternion.Euler(TargetVec), 0.06f);

                yield return null;

            }
            while (CamTrans.rotation.eulerAngles.x < 359.9f);

            // Back to the level state, so a later click can tilt the camera again.
            CamStatus = -1;

        }

    }


    /// <summary>
    /// Toggles the camera tilt. Clicks are ignored while a tilt is moving (states -2 and 2), so two
    /// camchange coroutines never run at once.
    /// </summary>
    void CamChange(GameObject Obj)
    {

        if (this.CamStatus == -2 || this.CamStatus == 2)

        {

            return;

        }


        if (CamStatus == -1)

        {

            CamStatus = -2;

            Obj.GetComponent<UISprite>().color = new Color(2f / 255, 247f / 255, 198f / 255);

            // Starts the downward tilt. The button is highlighted with the same colour that slow
            // mode uses.
            StartCoroutine(camchange(new Vector3(-16f, 45f, 0f)));

        }


        else if (CamStatus == 1)

        {

            CamStatus = 2;

            Obj.GetComponent<UISprite>().color = Color.gray;

            // Starts the return to level and turns the button gray.
            StartCoroutine(camchange(new Vector3(0f, 45f, 0f)));

        }

    }



    /// <summary>
    /// Pauses the game for the options menu. The saved timescale is the current slowed value only
    /// when slow mode is on, otherwise 1.
    /// </summary>
    public void Option()
    {

        if (Time.timeScale != 1)

        {

            if (IngameMng.SlowCheck)

            {

                timescale = Time.timeScale;

            }


            else

            {

                timescale = 1;

            }

        }


        else

        {

            timescale = 1;

        }



        // A time scale of 0 stops Time.deltaTime-based movement and every WaitForSeconds in this
        // class until something restores it.
        Time.timeScale = 0;

        // Clearing this flag also makes Ready return early while the options menu is open.
        IngameMng.CameraMovingCheck = false;

        transform.FindChild("Option").gameObject.SetActive(true);

    }

}
