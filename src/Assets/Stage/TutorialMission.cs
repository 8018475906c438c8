/*
 * Runs a scripted tutorial as a state machine on TutorialSequence. Update advances it by polling
 * GameMng and InGame_Button_Manager, and the handler methods advance it when invoked. Dialogue
 * goes through the shared ButtonMng.DialogueSequence: the script raises it, starts the button
 * manager's DialogueCoroutine, then waits for it to reach 36, 48, 66 or 81 before the next step.
 * Along the way it gates weapons and order buttons, activates training targets, moves the camera
 * rig in coroutines, shows tooltips once each, and finally loads the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class OldTutorialScript : MonoBehaviour {

    GameMng IngameMng;
    InGame_Button_Manager ButtonMng;

    public GameObject[] Prefab, GuardObj;
    public GameObject WeaponObject;

    // Use this for initialization
    void Start() {
        IngameMng = Camera.main.GetComponent<GameMng>();
        ButtonMng = transform.root.GetComponent<InGame_Button_Manager>();
    }
    /// <summary>
    /// Starts at -1 before the tutorial begins and runs through scripted steps up to 13. ToolTipEnd
    /// may push it higher but never past 40, and 40 to 42 are the ending.
    /// </summary>
    public int TutorialSequence = -1;

    /// <summary>
    /// Each one guards a tooltip that Update shows only once.
    /// </summary>
    bool damagecheck, guardcheck;
    /// <summary>
    /// Shared by EnemyWave and TutorialEnd. EnemyWave starts from its initial zero, and TutorialEnd
    /// resets it.
    /// </summary>
    float Timer;
    /// <summary>
    /// Closes a tooltip and advances the step, for example from 1 to 2 after OrderTooltip. Steps 1,
    /// 3, 5 and 8 have no Update branch and wait for this. The increment stops below 40 so late
    /// tooltips cannot disturb the ending, and the two survival tooltips chain into the next one.
    /// </summary>
    void ToolTipEnd(GameObject Obj) {
        Obj.SetActive(false);
        if(TutorialSequence < 40)
            TutorialSequence++;

        if(Obj.name == "SurvivalTooltip_01")
            transform.FindChild("SurvivalTooltip_02").gameObject.SetActive(true);
        else if(Obj.name == "SurvivalTooltip_02")
            transform.FindChild("BreakTooltip").gameObject.SetActive(true);
    }

    bool InitLoadCheck;
    // Update is called once per frame
    void Update() {
        // While Ready holds, the first three player units are refilled to full health every frame.
        if(IngameMng.Ready) {
            for(int i = 0; i < 3; i++) {
                IngameMng.PU[i].CurrentHealth = IngameMng.PU[i].MaxHealth;
            }
        }


        // Only one branch runs per frame. Order matters, because the DeadEnemy test below catches
        // any step under 40 that no earlier branch matched.
        if(TutorialSequence == -1 && ButtonMng.DialogueSequence == 2) {     // 오더 튜토리얼

            // Disarms the three units: weapons hidden, aiming off, ammo label hidden. WeaponApply
            // later restores the main weapon.
            for(int i = 0; i < 3; i++) {
                IngameMng.PU[i].GetComponent<WeaponAIM>().MainWeaponObject.SetActive(false);
                IngameMng.PU[i].GetComponent<WeaponAIM>().SubWeaponObject.SetActive(false);
                IngameMng.PU[i].GetComponent<WeaponAIM>().enabled = false;
                IngameMng.PU[i].GetComponent<Animator>().SetTrigger("Tutorial");
                IngameMng.PU[i].UnitUI.transform.FindChild("BulletLabel").GetComponent<UILabel>().enabled = false;
            }

            ButtonMng.transform.FindChild("00_BasicFrame/MissionTitle").GetComponent<UILabel>().text = "목표 지점으로 이동";
            TutorialSequence = 0;
        } else if(TutorialSequence == 0 && IngameMng.SelectUnitNum != -1) {
            // Step 0 waits for any unit to be selected, meaning SelectUnitNum is no longer -1.
            transform.FindChild("OrderTooltip").gameObject.SetActive(true);
            TutorialSequence = 1;
        } else if(TutorialSequence == 4 && IngameMng.PU[IngameMng.SelectUnitNum].MoveTarget[0] != Vector3.zero) {
            // Step 4 waits until the selected unit has a first move target other than the zero
            // vector.
            transform.FindChild("OrderCancelTooltip").gameObject.SetActive(true);
            TutorialSequence = 5;
        } else if(TutorialSequence == 6 && !IngameMng.Ready) {      // 목표 위치에 모듈 유닛이 도착하면 코루틴 및 무기 활성화
            // All three units must be closer than 20 units to WeaponObject. A unit at 20 or more
            // returns out of Update, and the check repeats next frame.
            for(int i = 0; i < 3; i++) {
                if(Vector3.Distance(WeaponObject.transform.position, IngameMng.PU[i].transform.position) >= 20f)
                    return;

                WeaponObject.SetActive(false);
                transform.parent.FindChild("ClickObj").GetComponent<Collider>().enabled = true;
                transform.parent.FindChild("ClickObj/Sprite").GetComponent<TweenPosition>().PlayForward();
                transform.parent.FindChild("ClickObj/Right").GetComponent<TweenPosition>().PlayForward();
                transform.parent.FindChild("ClickObj/Left").GetComponent<TweenPosition>().PlayForward();
                transform.parent.FindChild("ClickObj/Label").GetComponent<UILabel>().enabled = true;
            }

            // Raising DialogueSequence by 3 and starting DialogueCoroutine on the button manager
            // plays the next dialogue block. The same pattern recurs at step 10, at the DeadEnemy
            // branch and in TutorialEnd.
            ButtonMng.DialogueSequence += 3;
            TutorialSequence++;
            transform.parent.FindChild("DialogueUI").gameObject.SetActive(true);
            ButtonMng.StartCoroutine("DialogueCoroutine");
        } else if(TutorialSequence == 7 && ButtonMng.DialogueSequence >= 36) {
            // Step 7 waits for dialogue to reach 36. GameObject.Find only returns an active object
            // named Particle System.
            GameObject.Find("Particle System").SetActive(false);
            ButtonMng.transform.FindChild("00_BasicFrame/MissionTitle").GetComponent<UILabel>().text = "무기 상자와 상호 작용";

            transform.FindChild("WeaponActiveTooltip").gameObject.SetActive(true);
            TutorialSequence = 8;
        } else if(TutorialSequence == 10) {         // 무기 상호 작용 종료, 다이얼로그 출력
            ButtonMng.DialogueSequence += 3;
            TutorialSequence++;
            transform.parent.FindChild("DialogueUI").gameObject.SetActive(true);
            ButtonMng.StartCoroutine("DialogueCoroutine");
        } else if(TutorialSequence == 11 && ButtonMng.DialogueSequence >= 48) {
            ButtonMng.transform.FindChild("00_BasicFrame/MissionTitle").GetComponent<UILabel>().text = "훈련용 타겟을 모두 파괴";
            // Step 11 activates the three training targets and reveals the weapon and order
            // buttons.
            Prefab[0].SetActive(true);
            Prefab[1].SetActive(true);
            Prefab[2].SetActive(true);

            ButtonMng.transform.FindChild("01_OrderFrame/MainWeaponButton").gameObject.SetActive(true);
            ButtonMng.transform.FindChild("01_OrderFrame/SubWeaponButton").gameObject.SetActive(true);
            ButtonMng.transform.FindChild("01_OrderFrame/Order/ShootButton").gameObject.SetActive(true);
            ButtonMng.transform.FindChild("01_OrderFrame/Order/AimedButton").gameObject.SetActive(true);
            ButtonMng.transform.FindChild("01_OrderFrame/Order/ReloadButton").gameObject.SetActive(true);

            TutorialSequence = 12;
        } else if(TutorialSequence == 12) {     // 타겟 파괴 시작
            // Started once, since the step moves on to 13 in the same frame.
            StartCoroutine("EnemyWave");
            TutorialSequence = 13;
        } else if(TutorialSequence < 40 && IngameMng.DeadEnemy == 3) {    // 타겟 파괴 종료
            ButtonMng.DialogueSequence = 54;
            transform.parent.FindChild("DialogueUI").gameObject.SetActive(true);
            ButtonMng.StartCoroutine("DialogueCoroutine");
            TutorialSequence = 40;
        } else if(ButtonMng.DialogueSequence >= 66 && TutorialSequence == 40) {
            // Step 40 waits for dialogue 66 and step 41 for 81. Each coroutine starts once because
            // the step advances in the same frame.
            StartCoroutine("TutorialEnd");
            TutorialSequence = 41;
        } else if(ButtonMng.DialogueSequence >= 81 && TutorialSequence == 41) {
            StartCoroutine("SceneEnd");
            TutorialSequence = 42;
        }


        if(!damagecheck) {
            for(int i = 0; i < 3; i++) {
                // Shows SurvivalTooltip_01 once any of the first three units has nonzero Damage.
                if(IngameMng.PU[i].Damage != 0) {
                    transform.FindChild("SurvivalTooltip_01").gameObject.SetActive(true);
                    damagecheck = true;
                }
            }
        }

        if(!guardcheck) {
            for(int i = 0; i < 3; i++) {
                for(int j = 0; j < GuardObj.Length; j++) {
                    // GuardTooltip appears once any unit comes within 10 units of any GuardObj.
                    if(Vector3.Distance(IngameMng.PU[i].transform.position, GuardObj[j].transform.position) <= 10f) {
                        transform.FindChild("GuardTooltip").gameObject.SetActive(true);
                        guardcheck = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marches the three targets while panning the camera rig toward (95, 0, 3) while Timer is
    /// under 3. The rig holds until 5, then eases back to its starting point until Timer passes 7.
    /// </summary>
    IEnumerator EnemyWave() {
        Vector3 CurrentPosition = IngameMng.transform.parent.position;
        Vector3 TargetVec3 = new Vector3(95f, 0, 3f);

        do {
            // Camera control is blocked on every frame of the wave and released after the loop.
            IngameMng.CameraMovingCheck = false;

            // Targets head to x 100 in a column at z -15, 0 and 15 for i 0, 1 and 2, keeping their
            // own height.
            for(int i = 0; i < 3; i++)
                Prefab[i].GetComponent<Enemy_Unit>().MoveAction(Prefab[i].GetComponent<Animator>(), new Vector3(100f, Prefab[i].transform.position.y, 15 * i - 15));

            // Timer grows by a fixed 0.018 per frame rather than by deltaTime. The wave therefore
            // lasts 389 frames (0.018 * 389 = 7.002) at any frame rate.
            Timer += 0.018f;

            // Timer stays in this window for six frames (3.006 to 3.096), and each of them
            // activates the tooltip.
            if(Timer >= 3f && Timer < 3.1f)
                transform.FindChild("EnemyWaveTooltip").gameObject.SetActive(true);
            if(Timer < 3f)
                IngameMng.transform.parent.position = Vector3.Lerp(IngameMng.transform.parent.position, TargetVec3, 0.03f);
            else if(Timer >= 5f)
                IngameMng.transform.parent.position = Vector3.Lerp(IngameMng.transform.parent.position, CurrentPosition, 0.03f);

            yield return null;

        } while(Timer <= 7f);

        IngameMng.CameraMovingCheck = true;
    }

    /// <summary>
    /// Fades in the TutorialEnd panel and moves the camera rig for 4 seconds of game time, then
    /// plays the next dialogue block.
    /// </summary>
    IEnumerator TutorialEnd() {
        Timer = 0f;
        transform.FindChild("TutorialEnd").GetComponent<TweenAlpha>().enabled = true;
        transform.FindChild("TutorialEnd").gameObject.SetActive(true);


        Transform CamParent = IngameMng.transform.parent;
        Vector3 OriginPosition = CamParent.position;
        do {
            IngameMng.CameraMovingCheck = false;
            Timer += Time.deltaTime;
            // Each frame eases a small step (0.2 * deltaTime) toward a fresh random point within
            // 150 units of the starting x and z, keeping height, so the rig wanders around its
            // start.
            CamParent.position = Vector3.Lerp(CamParent.position, new Vector3(Random.Range(OriginPosition.x - 150f, OriginPosition.x + 150f), CamParent.position.y, 
                Random.Range(OriginPosition.z - 150f, OriginPosition.z + 150f)), 0.2f * Time.deltaTime);

            yield return null;
        } while(Timer < 4f);

        ButtonMng.DialogueSequence += 3;
        transform.parent.FindChild("DialogueUI").gameObject.SetActive(true);
        ButtonMng.StartCoroutine("DialogueCoroutine");
        transform.FindChild("TutorialEnd").GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Shows a loading panel with a random tip, waits half a second, then loads the next scene
    /// asynchronously.
    /// </summary>
    IEnumerator SceneEnd() {
        transform.FindChild("TutorialEnd").gameObject.SetActive(false);
        transform.FindChild("Panel").gameObject.SetActive(true);
        TextAsset textXML = Resources.Load("XML/Bridge/Game_ToolTip") as TextAsset;

        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(textXML.text);
        XmlNodeList elem = xmldoc.GetElementsByTagName("ToolTip");

        // Random.Range with int bounds excludes the upper one, so with 5 tips the index is 0 to 4.
        // The resource and a ToolTip element with children must exist.
        transform.FindChild("Panel/TooltipLabel").GetComponent<UILabel>().text = elem[0].ChildNodes[(int)Random.Range(0, elem[0].ChildNodes.Count)].InnerText;

        yield return new WaitForSeconds(0.5f);

        AsyncOperation AO;
        AO = Application.LoadLevelAsync("02_InShip Tutorial");
        // Yields every frame until loading finishes.
        while(!AO.isDone)
            yield return true;
    }

    /// <summary>
    /// Step 2 advances only here, when this handler is invoked.
    /// </summary>
    void MoveOrder() {
        if(TutorialSequence == 2) {
            transform.FindChild("MoveTooltip").gameObject.SetActive(true);
            TutorialSequence = 3;
        }
    }
    void WeaponApply(GameObject Obj) {
        // Accepted only at step 9 and while Ready is false. It hides the given object and the
        // scene objects named Pistol_01 and Rifle_01, which GameObject.Find finds only while
        // active.
        if(!IngameMng.Ready && TutorialSequence == 9) {
            Obj.SetActive(false);
            GameObject.Find("Pistol_01").SetActive(false);
            GameObject.Find("Rifle_01").SetActive(false);

            for(int i = 0; i < 3; i++) {
                IngameMng.PU[i].UnitUI.transform.FindChild("BulletLabel").GetComponent<UILabel>().enabled = true;
                // Only the main weapon returns, and the sub weapon stays hidden.
                IngameMng.PU[i].GetComponent<WeaponAIM>().MainWeaponObject.SetActive(true);
                IngameMng.PU[i].GetComponent<WeaponAIM>().enabled = true;
                IngameMng.PU[i].GetComponent<Animator>().SetTrigger("Tutorial");
            }

            TutorialSequence = 10;
        }
    }

    bool shootcheck;
    /// <summary>
    /// ShootOrder, AimOrder and ReloadOrder each show their tooltip the first time they are invoked
    /// and do nothing after.
    /// </summary>
    void ShootOrder() {
        if(!shootcheck) {
            transform.FindChild("ShootTooltip").gameObject.SetActive(true);
            shootcheck = true;
        }
    }

    bool aimcheck;
    void AimOrder() {
        if(!aimcheck) {
            transform.FindChild("AimShootTooltip").gameObject.SetActive(true);
            aimcheck = true;
        }
    }

    bool reloadcheck;
    void ReloadOrder() {
        if(!reloadcheck) {
            transform.FindChild("ReloadTooltip").gameObject.SetActive(true);
            reloadcheck = true;
        }
    }
}
