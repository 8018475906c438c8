/*
 * Drives the in-game tutorial as a state machine held in TutorialSequence. Start loads the
 * localized tooltip texts. Update advances the steps whose trigger is a game condition, such as a
 * dialogue reaching a number, a unit being selected, a move or bullet setting, or the dead-enemy
 * count. Click advances the other steps, one step per call, and the two methods handle disjoint
 * state values. Each step writes a TutorialDialogue entry into TooltipFrame/DynamicLabel, toggles
 * numbered highlight objects under this transform and sets the next state. For timed gaps the
 * caller parks the state at 99, which no branch handles, and the coroutine PositionChange or
 * TutorialEnd writes the resume state when it finishes.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Text;
using System.Collections.Generic;

public class TutorialScript : MonoBehaviour
{
    /// <summary>
    /// Taken from the main camera in Start. Its PU[0] is the player unit the whole tutorial drives,
    /// and the parent of its transform is the object moved to pan the view.
    /// </summary>
    private GameMng IngameMng;
    /// <summary>
    /// Read from the root of this hierarchy. Its DialogueSequence gates the first and last steps,
    /// and its transform holds the order buttons the tutorial reveals one by one.
    /// </summary>
    private InGame_Button_Manager ButtonMng;
    public GameObject WeaponObject;
    /// <summary>
    /// Destination markers. The move targets are tested against [0] in state 5 and [1] in state 10,
    /// within 11 units. In state 15 the unit itself must stand within 4 units of [2].
    /// </summary>
    public Transform[] MoveTargetObj;
    /// <summary>
    /// Dummy enemies. Their UIs are hidden on the first frame and shown as each one is introduced,
    /// and in state 31 [1] and [2] are revived when dead.
    /// </summary>
    public GameObject[] DummyObj;
    public GameObject Wall;
    public GameObject[] GuardObj;
    /// <summary>
    /// Stays 0 until TutorialEnd runs. While it is 0, Update snaps the camera parent onto the
    /// player unit every frame.
    /// </summary>
    private float Timer = 0.0f;
    /// <summary>
    /// Current step. -1 triggers one-time setup on the first Update, and 99 parks the machine while
    /// a coroutine runs. 18, 36 and 42 are never assigned, because the steps before them jump past.
    /// </summary>
    public int TutorialSequence = -1;
    /// <summary>
    /// Filled in key order: entry n holds the text keyed TUTORIAL_INGAME_TOOLTIP_TEXT_ with number
    /// n+1, so there are at most 41 entries, indices 0 to 40.
    /// </summary>
    public List<string> TutorialDialogue = new List<string>();

	// Use this for initialization
	void Start ()
    {
        // Both managers are looked up once here and reused by every step, so this must run before
        // Update touches them.
        IngameMng = Camera.main.GetComponent<GameMng>();
        ButtonMng = transform.root.GetComponent<InGame_Button_Manager>();

        TextAsset TutorialChatFile = Resources.Load("XML/Text/Resource_String_Main") as TextAsset;
        XmlDocument TutorialString = new XmlDocument();
        TutorialString.LoadXml(TutorialChatFile.text);

        // Each child of the table's last top-level node is one string. Its inner XML is the key,
        // and each translation sits in an attribute named by the current GameLanguage.
        XmlNodeList TutorialNodes = TutorialString.LastChild.ChildNodes;
        
        Resources.UnloadUnusedAssets();
        
        // k is declared outside both loops and never reset, so each key's search resumes at the
        // previous match. Keys are therefore found only if they appear in ascending number order.
        // Once one key is absent, k runs to the end and no later key is found either.
        int k = 0;

        // ToString("00") pads the number: i = 7 gives TUTORIAL_INGAME_TOOLTIP_TEXT_07, which lands
        // at TutorialDialogue[6] if keys 01 to 06 were all found.
        for (int i = 1; i < 42; i++)
        {
            for (; k < TutorialNodes.Count; k++)
            {
                if (TutorialNodes[k].InnerXml == "TUTORIAL_INGAME_TOOLTIP_TEXT_" + i.ToString("00"))
                {
                    string chat = TutorialNodes[k].Attributes[XmlSaveLoad.Status_Data.GameLanguage].InnerText;
                    StringBuilder NewLineChatCheck = new StringBuilder();

                    // A '$' in the source text marks a line break, so "A$B" becomes two label
                    // lines.
                    for (int l = 0; l < chat.Length; l++)
                    {
                        if (chat[l] == '$')
                            NewLineChatCheck.Append("\n");
                        else
                            NewLineChatCheck.Append(chat[l]);
                    }

                    TutorialDialogue.Add(NewLineChatCheck.ToString());
                    // break leaves k on the matched node. The next key's scan starts there and
                    // steps past it after its first failed comparison.
                    break;
                }
            }
        }

        
        // LoadXml replaces the earlier content of the same XmlDocument, so TutorialNodes now lists
        // the game string table.
        TutorialChatFile = Resources.Load("XML/Text/Resource_String_Game") as TextAsset;
        TutorialString.LoadXml(TutorialChatFile.text);
        TutorialNodes = TutorialString.LastChild.ChildNodes;

        Resources.UnloadUnusedAssets();

        // Linear scan for the single key used by the click panel label. If the key is absent, the
        // label keeps its existing text.
        for (int j = 0; j < TutorialNodes.Count; j++)
        {
            if (TutorialNodes[j].InnerXml == "INGAME_INTERACTIVE_BUTTON_01")
            {
                ButtonMng.transform.FindChild("ClickPanel/ClickObj/Label").GetComponent<UILabel>().text = TutorialNodes[j].Attributes[XmlSaveLoad.Status_Data.GameLanguage].InnerText;
                break;
            }
        }
	}

    /// <summary>
    /// Timed bridge from state 13 to 14, about 4 seconds in total. After 3 s Panel01 appears, half
    /// a second later the player unit is placed at a fixed position, and after another half second
    /// Panel01 hides. It then sets 14 so Update continues.
    /// </summary>
    IEnumerator PositionChange()
    {
        yield return new WaitForSeconds(3.0f);
        transform.FindChild("Panel01").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        IngameMng.PU[0].gameObject.transform.position = new Vector3(-95.0f, 0.0f, 410.0f);
        yield return new WaitForSeconds(0.5f);
        transform.FindChild("Panel01").gameObject.SetActive(false);
        TutorialSequence = 14;
    }

	// Update is called once per frame
	void Update ()
    {
        // First frame only: disables the player's weapons, WeaponAIM and bullet label, and fires
        // the Tutorial animator trigger. It also preloads the first text and hides the dummies'
        // UI. The tooltip itself stays hidden until state 0 sees the dialogue reach 27.
        if (TutorialSequence == -1)
        {
            IngameMng.PU[0].GetComponent<WeaponAIM>().MainWeaponObject.SetActive(false);
            IngameMng.PU[0].GetComponent<WeaponAIM>().SubWeaponObject.SetActive(false);
            IngameMng.PU[0].GetComponent<WeaponAIM>().enabled = false;
            IngameMng.PU[0].GetComponent<Animator>().SetTrigger("Tutorial");
            IngameMng.PU[0].UnitUI.transform.FindChild("BulletLabel").GetComponent<UILabel>().enabled = false;
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[0];
            TutorialSequence = 0;

            DummyObj[0].GetComponent<Enemy_Unit>().EnemyUI.SetActive(false);
            DummyObj[1].GetComponent<Enemy_Unit>().EnemyUI.SetActive(false);
            DummyObj[2].GetComponent<Enemy_Unit>().EnemyUI.SetActive(false);
        }
        else if (TutorialSequence == 0 && ButtonMng.DialogueSequence == 27)
        {
            // Waits for the dialogue run by ButtonMng to reach sequence 27 before the tooltip and
            // first highlight appear.
            transform.FindChild("TooltipFrame").gameObject.SetActive(true);
            transform.FindChild("00_BG").gameObject.SetActive(true);
            TutorialSequence = 1;
        }
        else if (TutorialSequence == 1 && IngameMng.SelectUnitNum != -1)
        {
            // Advances as soon as any unit is selected, which means SelectUnitNum has left -1.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[1];
            transform.FindChild("00_BG").gameObject.SetActive(false);
            transform.FindChild("01_BG").gameObject.SetActive(true);
            TutorialSequence = 2;
        }
        else if (TutorialSequence == 2 && IngameMng.PU[0].MoveSettingCheck)
        {
            // Advances once the player unit reports MoveSettingCheck. Click then takes over at
            // state 3.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[2];
            transform.FindChild("01_BG").gameObject.SetActive(false);
            transform.FindChild("02_BG").gameObject.SetActive(true);
            TutorialSequence = 3;
        }
        else if (TutorialSequence == 5 && IngameMng.PU[0].TurnBehaviour[1] == 3)
        {
            // Counts only when TurnBehaviour[1] is 3 and either of the unit's two move targets
            // lies within 11 units of marker 0. A target 10.5 units away passes and one 11.2 away
            // does not. Otherwise the state stays 5 and the test repeats every frame.
            if (Vector3.Distance(IngameMng.PU[0].MoveTarget[0], MoveTargetObj[0].position) <= 11.0f || Vector3.Distance(IngameMng.PU[0].MoveTarget[1], MoveTargetObj[0].position) <= 11.0f)
            {
                transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[5];
                transform.FindChild("02_BG").gameObject.SetActive(true);
                transform.FindChild("05_BG").gameObject.SetActive(false);
                TutorialSequence = 6;
            }
        }

        else if (TutorialSequence == 10 && IngameMng.PU[0].TurnBehaviour[1] == 3)
        {
            // Same 11-unit test against marker 1. On success the tooltip collider is re-enabled,
            // marker 1 is hidden and Click resumes at state 11.
            if (Vector3.Distance(IngameMng.PU[0].MoveTarget[0], MoveTargetObj[1].position) <= 11.0f || Vector3.Distance(IngameMng.PU[0].MoveTarget[1], MoveTargetObj[1].position) <= 11.0f)
            {
                transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[10];
                transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = true;
                MoveTargetObj[1].gameObject.SetActive(false);
                TutorialSequence = 11;
            }
        }

        else if (TutorialSequence == 13 && IngameMng.PU[0].TurnBehaviour[0] == 0)
        {
            // Waits for TurnBehaviour[0] to return to 0, then parks at 99 so this branch cannot
            // fire again while PositionChange runs.
            transform.FindChild("TooltipFrame").gameObject.SetActive(true);
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[12];

            TutorialSequence = 99;
            StartCoroutine(PositionChange());
        }
        else if(TutorialSequence == 14)
        {
            // Runs on the first frame after PositionChange sets 14. It lowers the tooltip and
            // shows marker 2 and the click panel. The panel's collider is enabled only in the next
            // step.
            transform.FindChild("TooltipFrame").localPosition = new Vector3(-156.0f, -300.0f, 0.0f);
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[13];
            MoveTargetObj[2].gameObject.SetActive(true);
            transform.parent.FindChild("ClickPanel/ClickObj").gameObject.SetActive(true);
            TutorialSequence = 15;
        }
        else if (TutorialSequence == 15 && Vector3.Distance(IngameMng.PU[0].transform.position, MoveTargetObj[2].position) <= 4.0f)
        {
            // Distance is taken from the unit's actual position, not its move target, and must be
            // 4 units or less. The click panel then gets its collider, plays its three tweens
            // forward and shows its label.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[14];
            transform.parent.FindChild("ClickPanel/ClickObj").GetComponent<Collider>().enabled = true;
            transform.parent.FindChild("ClickPanel/ClickObj/Sprite").GetComponent<TweenPosition>().PlayForward();
            transform.parent.FindChild("ClickPanel/ClickObj/Right").GetComponent<TweenPosition>().PlayForward();
            transform.parent.FindChild("ClickPanel/ClickObj/Left").GetComponent<TweenPosition>().PlayForward();
            transform.parent.FindChild("ClickPanel/ClickObj/Label").GetComponent<UILabel>().enabled = true;
            TutorialSequence = 16;
        }

        else if (TutorialSequence == 23 && IngameMng.PU[0].BulletSettingCheck == true)
        {
            // Also reached again from state 82 on the retry path, so this text and 10_BG reappear
            // for the second attempt.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[21];
            transform.FindChild("10_BG").gameObject.SetActive(true);
            TutorialSequence = 24;
        }

        else if (TutorialSequence == 25 && IngameMng.Ready == false && IngameMng.DeadEnemy == 1)
        {
            // First outcome of state 25: once Ready is false and exactly one enemy is counted
            // dead, unit 0 is reselected, its UI is refreshed, and the reload lesson starts at 26.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[23];
            IngameMng.SelectUnitNum = 0;
            IngameMng.ClickUISetting(IngameMng.SelectUnitNum);
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = true;
            transform.FindChild("99_BG").gameObject.SetActive(false);
            TutorialSequence = 26;
        }
        else if (TutorialSequence == 25 && IngameMng.Ready == false && IngameMng.DeadEnemy == 0 && IngameMng.PU[0].MainWeapon.Magazine == 0)
        {
            // Second outcome: no enemy dead and the main magazine empty. This leads into the retry
            // path 80, 81, 82, which returns to 23 to repeat the firing step. If neither outcome
            // holds, state 25 keeps waiting.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[38];
            IngameMng.SelectUnitNum = 0;
            IngameMng.ClickUISetting(IngameMng.SelectUnitNum);
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = true;
            transform.FindChild("99_BG").gameObject.SetActive(false);
            TutorialSequence = 80;

        }


        else if(TutorialSequence == 28 && IngameMng.PU[0].MainWeapon.Magazine == IngameMng.PU[0].MainWeaponReloadBullet)
        {
            // Waits until the magazine equals MainWeaponReloadBullet; with a reload size of 10 it
            // must read 10. The second dummy then slides in through its tween, and the shoot
            // button appears.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[26];
            DummyObj[1].GetComponent<TweenPosition>().enabled = true;
            DummyObj[1].GetComponent<Enemy_Unit>().EnemyUI.SetActive(true);
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = true;
            transform.FindChild("99_BG").gameObject.SetActive(false);
            ButtonMng.transform.FindChild("01_OrderFrame/Order/ShootButton").gameObject.SetActive(true);
            TutorialSequence = 29;
        }
        else if (TutorialSequence == 31 && IngameMng.Ready == false && IngameMng.DeadEnemy == 2)
        {
            // Success in the second round: two enemies counted dead. This branch comes before the
            // revival branch below, so at exactly 2 nothing is revived. It goes straight to 33.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[29];
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = true;
            transform.FindChild("99_BG").gameObject.SetActive(false);
            IngameMng.SelectUnitNum = 0;
            IngameMng.ClickUISetting(0);
            TutorialSequence = 33;
        }
        else if (TutorialSequence == 82 && IngameMng.Ready == false && IngameMng.PU[0].MainWeapon.Magazine == IngameMng.PU[0].MainWeaponReloadBullet)
        {
            // End of the retry path: once reloaded, the state returns to 23 and state 25 judges
            // the next shot again.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[39];
            transform.FindChild("99_BG").gameObject.SetActive(false);
            IngameMng.SelectUnitNum = 0;
            IngameMng.ClickUISetting(0);
            TutorialSequence = 23;
        }

        else if (TutorialSequence == 31 && IngameMng.Ready == false && IngameMng.DeadEnemy != 3)
        {
            // Reached in state 31 only when the dead count is neither 2 nor 3. At 3 nothing
            // happens here. Each dead dummy among [1] and [2] is restored to full health,
            // re-enabled, has its UI shown and tween replayed, and DeadEnemy drops by one for it.
            if (DummyObj[1].GetComponent<Enemy_Unit>().Dead == true)
            {
                Enemy_Unit DeadEnemy = DummyObj[1].GetComponent<Enemy_Unit>();
                IngameMng.DeadEnemy--;

                DummyObj[1].GetComponent<Collider>().enabled = true;
                DeadEnemy.TurnEnd = true;
                DeadEnemy.Dead = false;
                DeadEnemy.CurrentHealth = DeadEnemy.MaxHealth;
                DeadEnemy.enabled = true;
                DeadEnemy.EnemyUI.SetActive(true);
                DeadEnemy.GetComponent<TweenPosition>().PlayForward();
            }

            // This dummy gets no collider call here. The block after the chain enables both dummy
            // colliders on every frame of state 31.
            if (DummyObj[2].GetComponent<Enemy_Unit>().Dead == true)
            {
                Enemy_Unit DeadEnemy = DummyObj[2].GetComponent<Enemy_Unit>();
                IngameMng.DeadEnemy--;
                DeadEnemy.TurnEnd = true;
                DeadEnemy.Dead = false;
                DeadEnemy.CurrentHealth = DeadEnemy.MaxHealth;
                DeadEnemy.enabled = true;
                DeadEnemy.EnemyUI.SetActive(true);
                DeadEnemy.GetComponent<TweenPosition>().PlayForward();
            }
        }

        else if (TutorialSequence == 44 && ButtonMng.DialogueSequence == 39)
        {
            // TutorialEnd set 44 and restarted the dialogue; this waits for it to reach 39. State
            // 45 is handled by no branch, so SceneEnd starts only once.
            StartCoroutine(SceneEnd());
            TutorialSequence = 45;
        }

        if (TutorialSequence == 31)
        {
            // Sits outside the else-if chain, so it runs on every frame of state 31 whichever
            // branch above fired.
            DummyObj[1].GetComponent<Collider>().enabled = true;
            DummyObj[2].GetComponent<Collider>().enabled = true;
        }

        // Timer stays 0 until TutorialEnd starts adding deltaTime. This snap therefore runs
        // throughout the tutorial proper and stops during the closing camera sweep.
        if (Timer == 0.0f)
            IngameMng.transform.parent.position = IngameMng.PU[0].gameObject.transform.position;   // 최초에는 FocusPriority가 작동하지 않으므로 수동으로 조정
    }

    void Click()
    {
        // Each call advances at most one step. The else-if chain matches the current state, shows
        // the next text and sets the next state. States owned by Update match no branch here, so
        // the call does nothing.
        if (TutorialSequence == 3)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[3];
            TutorialSequence = 4;
        }
        else if (TutorialSequence == 4)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[4];
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = false;
            // Hands control to Update state 5 with marker 0 shown as the move goal.
            MoveTargetObj[0].gameObject.SetActive(true);
            transform.FindChild("02_BG").gameObject.SetActive(false);
            transform.FindChild("05_BG").gameObject.SetActive(true);
            TutorialSequence = 5;
        }
        else if (TutorialSequence == 6)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[6];
            TutorialSequence = 7;
        }
        else if (TutorialSequence == 7)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[7];
            transform.FindChild("02_BG").gameObject.SetActive(false);
            transform.FindChild("03_BG").gameObject.SetActive(true);
            TutorialSequence = 8;
        }
        else if (TutorialSequence == 8)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[8];
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = true;
            TutorialSequence = 9;
        }
        else if (TutorialSequence == 9)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[9];
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = false;
            // Swaps the goal to marker 1 for Update state 10.
            MoveTargetObj[0].gameObject.SetActive(false);
            MoveTargetObj[1].gameObject.SetActive(true);
            transform.FindChild("03_BG").gameObject.SetActive(false);
            TutorialSequence = 10;
        }
        else if (TutorialSequence == 11)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[11];
            // Moves the tooltip to the lower position, y -300. State 16 moves it back up to y 300.
            transform.FindChild("TooltipFrame").localPosition = new Vector3(-156.0f, -300.0f, 0.0f);
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = false;
            transform.FindChild("04_BG").gameObject.SetActive(true);
            TutorialSequence = 12;
        }
        else if (TutorialSequence == 12)
        {
            // Hides the tooltip entirely. Update state 13 shows it again.
            transform.FindChild("TooltipFrame").gameObject.SetActive(false);
            transform.FindChild("04_BG").gameObject.SetActive(false);
            TutorialSequence = 13;
        }
        else if (TutorialSequence == 16)
        {
            // Equips the player for the shooting part. It hides the scene objects Rifle_01 and
            // Pistol_01 and reveals the weapon and aimed buttons. It calls WeaponChange on the sub
            // weapon with the unit's WeaponAIM, re-enables WeaponAIM with the sub weapon visible,
            // and reselects unit 0 to refresh its UI.
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[15];
            
            GameObject.Find("Rifle_01").SetActive(false);
            GameObject.Find("Pistol_01").SetActive(false);

            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = true;
            MoveTargetObj[2].gameObject.SetActive(false);
            transform.parent.FindChild("ClickPanel/ClickObj").gameObject.SetActive(false);
            transform.FindChild("TooltipFrame").localPosition = new Vector3(-156.0f, 300.0f, 0.0f);

            ButtonMng.transform.FindChild("01_OrderFrame/MainWeaponButton").gameObject.SetActive(true);
            ButtonMng.transform.FindChild("01_OrderFrame/SubWeaponButton").gameObject.SetActive(true);
            ButtonMng.transform.FindChild("01_OrderFrame/Order/AimedButton").gameObject.SetActive(true);

            IngameMng.PU[0].SubWeapon.WeaponChange(IngameMng.PU[0].GetComponent<WeaponAIM>());
            transform.FindChild("07_BG").gameObject.SetActive(true);
            IngameMng.SelectUnitNum = 0;
            IngameMng.ClickUISetting(0);
            IngameMng.PU[0].UnitUI.transform.FindChild("BulletLabel").GetComponent<UILabel>().enabled = true;
            IngameMng.PU[0].GetComponent<WeaponAIM>().MainWeaponObject.SetActive(false);
            IngameMng.PU[0].GetComponent<WeaponAIM>().SubWeaponObject.SetActive(true);
            IngameMng.PU[0].GetComponent<WeaponAIM>().enabled = true;
            IngameMng.PU[0].GetComponent<Animator>().SetTrigger("Tutorial");
            IngameMng.PU[0].SelectWeapon = 0;
            TutorialSequence = 17;
        }
        else if (TutorialSequence == 17)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[16];
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = false;
            transform.FindChild("07_BG").gameObject.SetActive(false);
            transform.FindChild("06_BG").gameObject.SetActive(true);
            // Jumps from 17 to 19.
            TutorialSequence = 19;
        }
        else if (TutorialSequence == 19)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[17];
            // Enabling the TweenPosition lets the first dummy move in, and its UI is shown with
            // it.
            DummyObj[0].GetComponent<TweenPosition>().enabled = true;
            DummyObj[0].GetComponent<Enemy_Unit>().EnemyUI.SetActive(true);
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = true;
            transform.FindChild("06_BG").gameObject.SetActive(false);
            TutorialSequence = 20;
        }
        else if (TutorialSequence == 20)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[18];
            TutorialSequence = 21;
        }
        else if (TutorialSequence == 21)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[19];
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = false;
            transform.FindChild("09_BG").gameObject.SetActive(true);
            TutorialSequence = 22;
        }
        else if (TutorialSequence == 22)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[20];
            transform.FindChild("09_BG").gameObject.SetActive(false);
            TutorialSequence = 23;
        }
        else if (TutorialSequence == 24)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[22];
            transform.FindChild("10_BG").gameObject.SetActive(false);
            // 99_BG stays on through state 25's wait and is hidden by whichever outcome branch
            // fires there.
            transform.FindChild("99_BG").gameObject.SetActive(true);
            TutorialSequence = 25;
        }

        else if (TutorialSequence == 26)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[24];
            // The normal path (26) and the retry path (80) both reveal the reload button. 27 and
            // 81 then show the same text, TutorialDialogue[25], and differ only in the state they
            // lead to.
            ButtonMng.transform.FindChild("01_OrderFrame/Order/ReloadButton").gameObject.SetActive(true);
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = false;
            transform.FindChild("08_BG").gameObject.SetActive(true);
            TutorialSequence = 27;
        }

        else if (TutorialSequence == 80)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[40];
            ButtonMng.transform.FindChild("01_OrderFrame/Order/ReloadButton").gameObject.SetActive(true);
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = false;
            transform.FindChild("08_BG").gameObject.SetActive(true);
            TutorialSequence = 81;
        }

        else if (TutorialSequence == 27)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[25];
            transform.FindChild("08_BG").gameObject.SetActive(false);
            transform.FindChild("99_BG").gameObject.SetActive(true);
            TutorialSequence = 28;
        }

        else if (TutorialSequence == 81)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[25];
            transform.FindChild("08_BG").gameObject.SetActive(false);
            transform.FindChild("99_BG").gameObject.SetActive(true);
            TutorialSequence = 82;
        }


        else if(TutorialSequence == 29)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[27];
            // Hides the aimed button before the second round. From 30 the state moves to 31, where
            // Update judges the kills.
            ButtonMng.transform.FindChild("01_OrderFrame/Order/AimedButton").gameObject.SetActive(false);
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = false;
            IngameMng.SelectUnitNum = 0;
            IngameMng.ClickUISetting(0);
            transform.FindChild("12_BG").gameObject.SetActive(true);
            TutorialSequence = 30;
        }
        else if(TutorialSequence == 30)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[28];
            transform.FindChild("TooltipFrame").GetComponent<Collider>().enabled = false;
            transform.FindChild("12_BG").gameObject.SetActive(false);
            TutorialSequence = 31;
        }
        else if(TutorialSequence == 32)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[29];
            TutorialSequence = 33;
        }
        else if(TutorialSequence == 33)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[30];
            transform.FindChild("14_BG").gameObject.SetActive(true);
            TutorialSequence = 34;
        }
        else if(TutorialSequence == 34)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[31];
            TutorialSequence = 35;
        }
        else if(TutorialSequence == 35)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[32];
            transform.FindChild("15_BG").gameObject.SetActive(true);
            // Jumps from 35 to 37.
            TutorialSequence = 37;
        }
        else if(TutorialSequence == 37)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[33];
            transform.FindChild("15_BG").gameObject.SetActive(false);
            transform.FindChild("16_BG").gameObject.SetActive(true);
            TutorialSequence = 38;
        }
        else if (TutorialSequence == 38)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[34];
            transform.FindChild("16_BG").gameObject.SetActive(false);
            transform.FindChild("17_BG").gameObject.SetActive(true);
            TutorialSequence = 39;
        }
        else if (TutorialSequence == 39)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[35];
            transform.FindChild("17_BG").gameObject.SetActive(false);
            transform.FindChild("18_BG").gameObject.SetActive(true);
            TutorialSequence = 40;
        }
        else if (TutorialSequence == 40)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[36];
            transform.FindChild("18_BG").gameObject.SetActive(false);
            // 14_BG, shown at state 33, stays on under 15_BG to 18_BG and is cleared here together
            // with the last of them.
            transform.FindChild("14_BG").gameObject.SetActive(false);
            TutorialSequence = 41;
        }
        else if (TutorialSequence == 41)
        {
            transform.FindChild("TooltipFrame/DynamicLabel").GetComponent<UILabel>().text = TutorialDialogue[37];
            // Jumps from 41 to 43.
            TutorialSequence = 43;
        }
        else if (TutorialSequence == 43)
        {
            // Final click: hides the tooltip and parks at 99 while TutorialEnd plays the closing
            // sequence and later sets 44.
            transform.FindChild("TooltipFrame").gameObject.SetActive(false);

            StartCoroutine(TutorialEnd());
            TutorialSequence = 99;
        }
    }
    
    /// <summary>
    /// Closing sequence. It hides the order frame and fades in the TutorialEnd object, then sweeps
    /// the camera for 4 seconds. Next it advances the dialogue by 3, shows DialogueUI and starts
    /// ButtonMng's DialogueCoroutine by name. Last it sets state 44 for Update.
    /// </summary>
    IEnumerator TutorialEnd()
    {
        // Reset so the 4-second loop counts from now. Once Timer becomes nonzero, Update's camera
        // snap stops.
        Timer = 0.0f;
        ButtonMng.transform.FindChild("01_OrderFrame").gameObject.SetActive(false);
        transform.FindChild("TutorialEnd").GetComponent<TweenAlpha>().enabled = true;
        transform.FindChild("TutorialEnd").gameObject.SetActive(true);

        Transform CamParent = IngameMng.transform.parent;
        // Random targets are drawn around this captured start point, not the moving position.
        // Every lerp goes between points inside that box, so the camera stays within 150 units of
        // it on x and z.
        Vector3 OriginPosition = CamParent.position;

        do
        {
            // Cleared on every frame, so it stays false for the whole sweep.
            IngameMng.CameraMovingCheck = false;
            Timer += Time.deltaTime;
            // The lerp factor is 0.2 * deltaTime, about 0.0033 at 60 fps. Each frame therefore
            // moves only a third of a percent toward a new random point, and y is kept.
            CamParent.position = Vector3.Lerp
                (CamParent.position, new Vector3(Random.Range(OriginPosition.x - 150.0f, OriginPosition.x + 150.0f),
                CamParent.position.y, Random.Range(OriginPosition.z - 150.0f, OriginPosition.z + 150.0f)), 0.2f * Time.deltaTime);
            yield return null;
        } while (Timer < 4.0f);

        // Skips the dialogue ahead by 3 before restarting it. Update then waits for it to reach
        // 39.
        ButtonMng.DialogueSequence += 3;
        transform.parent.FindChild("DialogueUI").gameObject.SetActive(true);
        ButtonMng.StartCoroutine("DialogueCoroutine");

        // The TutorialEnd object's collider is switched off once the sequence has run.
        transform.FindChild("TutorialEnd").GetComponent<Collider>().enabled = false;
        TutorialSequence = 44;
    }

    /// <summary>
    /// Final transition. After 1.5 s it shows Panel02 and writes the mission progress string into
    /// XmlSaveLoad.Game_Data. After another 0.5 s it loads 03_ClearLoadScene asynchronously.
    /// </summary>
    IEnumerator SceneEnd()
    {
        yield return new WaitForSeconds(1.5f);
        transform.FindChild("Panel02").gameObject.SetActive(true);
        XmlSaveLoad.Game_Data.InShipMissionNumber = "1111111111";
        yield return new WaitForSeconds(0.5f);
        AsyncOperation AO = Application.LoadLevelAsync("03_ClearLoadScene");
        // Yielding a plain value waits one frame, so isDone is polled once per frame.
        while (!AO.isDone)
            yield return true;
    }
}
