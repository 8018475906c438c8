/*
 * Runs one step of the bridge's event dialogue. It either opens the event that FinalChoiceEvent
 * points to, or resolves the option the player picked inside the open event. Resolving an option
 * first checks the option's gold and particle costs and deducts them. It then rolls a result from
 * a per-level table. That result can hand off to the unit or ship choice screen, chain into
 * another event, or start a scene load. When the level's table is empty, it closes the event by
 * booking travel, adding a record and bringing back the warp UI. Rewards are added to the Reward
 * and ShipDamage fields of XmlSaveLoad's game data rather than to Gold or Particles, and state
 * moves between steps through the partial class's FinalChoiceEvent and CurrentEventScript fields.
 * Every path that does not return early finishes by writing the current event's title, text, image
 * and up to three option slots into the dialogue UI, but only when the final choice has text type
 * "0".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public partial class Bridge_Manager : MonoBehaviour
{
    /// <summary>
    /// FirstCheck true opens the event tied to FinalChoiceEvent. FirstCheck false resolves the
    /// option at SelectedSlotNumber in CurrentEventScript.SelectScriptNum. On that path the index
    /// must be valid in SelectScriptNum, because it is read for the cost check before any count
    /// test.
    /// </summary>
    public void ScriptLoad(bool FirstCheck, int SelectedSlotNumber)
    {
        // Warp List Dialogue Clear Position
        WarpDialogueList.Clear();

        // Curtain Back Modify
        ButtonMng.CurrentBackUI = "Bridge";

        // Final Selection Choice Event Page Check
        if (FirstCheck)
        {
            // if Check Index Loca = 0 (If First Choice)
            if (FinalChoiceEvent.TextType == "0")
            {
                // This is a linear search on Index, and the first match wins. If nothing matches,
                // CurrentEventScript keeps the event it already held, and the display block at the
                // end renders that event.
                for (int i = 0; i < XmlSaveLoad.XmlScript.EventScriptList.Count; i++)
                {
                    var EventCheck = XmlSaveLoad.XmlScript.EventScriptList[i];

                    if (EventCheck.Index == FinalChoiceEvent.ScriptIndex)
                    {
                        CurrentEventScript = XmlSaveLoad.XmlScript.EventScriptList[i];
                        break;
                    }
                }
            }
            else
            {
                // Any text type other than "0" skips the event dialogue entirely. It opens the
                // space station screen instead and returns before the display block.
                ButtonMng.CurrentBackUI = "SpaceStation";
                SpaceStationSetting();
                return;
            }
        }
        else
        {
            // Set when any cost entry is larger than the matching balance. Each entry is compared
            // on its own against the current balance.
            bool CheckIt = false;

            //자원 감소 감별
            for (int k = 0; k < CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireResource.Count; k++)
            {
                // Costs are compared by absolute value, so a RequireValue of -50 and one of 50
                // both need at least 50 gold. With 40 gold, either one sets CheckIt.
                if (CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireResource[k] == "10101") //골드
                    if (XmlSaveLoad.Game_Data.Gold < Mathf.Abs(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireValue[k]))
                        CheckIt = true;

                // Same test against the particle balance. Cost codes other than 10101 and 10102
                // never block the choice.
                if (CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireResource[k] == "10102") //파티클
                    if (XmlSaveLoad.Game_Data.Particles < Mathf.Abs(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireValue[k]))
                        CheckIt = true;
            }

            // A failed check deducts nothing and rolls no result. It only turns the dialogue
            // frame's collider back on and returns with the same event still open.
            if (CheckIt)
            {
                // Check False :: Start
                ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame").GetComponent<BoxCollider>().enabled = true;
                return;
            }

            //보상 처리

            for (int j = 0; j < CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireResource.Count; j++)
            {
                // Deduction runs only after every entry has passed the check above, so an option
                // is paid in full or not at all. The absolute value means the sign in the data
                // does not matter: 100 gold with a cost of -30 leaves 70.
                if (CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireResource[j] == "10101") //골드
                {
                    XmlSaveLoad.Game_Data.Gold -= Mathf.Abs(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireValue[j]);
                    // GoldParticleRefresh runs once per cost entry, whatever the code is. An
                    // option with no cost entries never calls it here.
                    GoldParticleRefresh();
                }
                else if (CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireResource[j] == "10102") //파티클
                {
                    XmlSaveLoad.Game_Data.Particles -= Mathf.Abs(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RequireValue[j]);
                    GoldParticleRefresh();
                }
                else
                    GoldParticleRefresh();
            }

            // ==================================================================================
            // Event 에서 Ship이나 Unit 정보가 전송되어져 결과가 다르게 나와야 될때가 있으므로 그에 대한 억류 코딩을 해줌.
            // ==================================================================================

            if (CurrentEventScript.SelectScriptNum.Count == 0)
            {
                // An event with no options ends here. The station flag is cleared, EventChoice
                // runs, the warp UI and bottom line are shown again, and the typewriter is reset
                // and the dialogue hidden. Returning skips the redraw.
                XmlSaveLoad.Game_Data.StationCheck = false;
                EventChoice();
                ButtonMng.WarpBasic_UI.SetActive(true);
                ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine").gameObject.SetActive(true);
                ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().mText = string.Empty;
                ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().EndCheck = false;
                ButtonMng.Event_Dialogue_UI.SetActive(false);
                return;
            }
            else if (CurrentEventScript.SelectScriptNum[SelectedSlotNumber].LevelRandomSlotIndex[CurrentGameLevel - 1].Count != 0)
            {
                // Level Base Check
                //====================================================
                var ResultEventTable = CurrentEventScript.SelectScriptNum[SelectedSlotNumber].LevelRandomSlotIndex[CurrentGameLevel - 1];
                // Random.Range with ints excludes its upper bound, so a table of three results
                // yields index 0, 1 or 2. The table is picked with CurrentGameLevel - 1, so level
                // 1 reads the first list. The first character of the chosen string selects the
                // command and must exist. A result that starts with anything other than '1', '2',
                // '5' or '9' changes nothing here and falls through to redraw the current event.
                string EventResult = ResultEventTable[UnityEngine.Random.Range(0, CurrentEventScript.SelectScriptNum[SelectedSlotNumber].LevelRandomSlotIndex[CurrentGameLevel - 1].Count)];

                // 명령 특화 코딩
                //====================================================

                // 인원 선택 명령
                if (EventResult[0] == '1')
                {
                    // A result starting with '1' hides the dialogue and shows the unit choice
                    // screen. The option's win and lose texts are copied to the game data first.
                    ButtonMng.Event_Dialogue_UI.SetActive(false);
                    ButtonMng.UnitChoice_UI.SetActive(true);

                    XmlSaveLoad.Game_Data.WinDialogue = CurrentEventScript.SelectScriptNum[SelectedSlotNumber].WinDialogue;
                    XmlSaveLoad.Game_Data.LoseDialogue = CurrentEventScript.SelectScriptNum[SelectedSlotNumber].LoseDialogue;

                    // 값 변화 및 추가 선언
                    for (int v = 0; v < CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardResource.Count; v++)
                    {
                        // The option's rewards are accumulated into the game data, and codes
                        // without a case are ignored. The same switch is repeated in each result
                        // branch below.
                        switch (CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardResource[v])
                        {
                            case "10201": //골드 추가
                                // Additive: an existing RewardGold of 200 plus a RewardValue of 50
                                // gives 250.
                                XmlSaveLoad.Game_Data.RewardGold += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                                break;

                            case "10202": //파티클 추가
                                XmlSaveLoad.Game_Data.RewardParticle += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                                break;

                            case "10203": //함선 추가
                                // Ship and unit rewards are appended, so the same index can appear
                                // twice when two entries or two events grant it.
                                XmlSaveLoad.Game_Data.RewardShipIndex.Add(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v]);
                                break;

                            case "10204": //인원 추가
                                XmlSaveLoad.Game_Data.RewardUnitIndex.Add(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v]);
                                break;

                            case "10301": //함선 데미지
                                // Damage is summed the same way. The display block shows reward
                                // damage values as percentages.
                                XmlSaveLoad.Game_Data.ShipDamage += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                                break;
                        }
                    }

                    // Resets the typewriter text and its EndCheck flag, so the dialogue is left
                    // blank while hidden.
                    ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().mText = string.Empty;
                    ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().EndCheck = false;

                    // The option slots are named Select_01 to Select_03, built from p + 1. Each is
                    // cleared to empty text with the Alpha sprite.
                    for (int p = 0; p < 3; p++)
                    {
                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (p + 1) + "/SelectDescription").GetComponent<UILabel>().text = string.Empty;
                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (p + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "Alpha";
                    }

                    // FinalChoiceEvent is stored on the game data before FinalUnitChoiceSetting
                    // runs, and the whole result string is passed to that method.
                    XmlSaveLoad.Game_Data.FinalEvent = FinalChoiceEvent;
                    FinalUnitChoiceSetting(EventResult);
                }
                else if (EventResult[0] == '2') // 함선 선택 명령
                {
                    // A result starting with '2' makes the same hand-off, but to the ship choice
                    // screen.
                    ButtonMng.Event_Dialogue_UI.SetActive(false);
                    ButtonMng.ShipChoice_UI.SetActive(true);

                    XmlSaveLoad.Game_Data.WinDialogue = CurrentEventScript.SelectScriptNum[SelectedSlotNumber].WinDialogue;
                    XmlSaveLoad.Game_Data.LoseDialogue = CurrentEventScript.SelectScriptNum[SelectedSlotNumber].LoseDialogue;

                    for (int v = 0; v < CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardResource.Count; v++)
                    {
                        switch (CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardResource[v])
                        {
                            case "10201": //골드 추가
                                XmlSaveLoad.Game_Data.RewardGold += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                                break;

                            case "10202": //파티클 추가
                                XmlSaveLoad.Game_Data.RewardParticle += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                                break;

                            case "10203": //함선 추가
                                XmlSaveLoad.Game_Data.RewardShipIndex.Add(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v]);
                                break;

                            case "10204": //인원 추가
                                XmlSaveLoad.Game_Data.RewardUnitIndex.Add(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v]);
                                break;

                            case "10301": //함선 데미지
                                XmlSaveLoad.Game_Data.ShipDamage += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                                break;


                        }
                    }

                    ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().mText = string.Empty;
                    ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().EndCheck = false;

                    for (int p = 0; p < 3; p++)
                    {
                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (p + 1) + "/SelectDescription").GetComponent<UILabel>().text = string.Empty;
                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (p + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "Alpha";
                    }

                    // Unlike the unit path, the result string is stored in InShipMissionNumber,
                    // and FinalShipChoiceSetting takes no argument.
                    XmlSaveLoad.Game_Data.InShipMissionNumber = EventResult;
                    XmlSaveLoad.Game_Data.FinalEvent = FinalChoiceEvent;

                    FinalShipChoiceSetting();
                }

                else if (EventResult[0] == '5') // 이벤트 상황 명령
                {
                    // A result starting with '5' chains into the event whose Index equals the
                    // whole result string. If no event matches, no reward is applied and the
                    // current event is redrawn below.
                    for (int p = 0; p < XmlSaveLoad.XmlScript.EventScriptList.Count; p++)
                    {
                        var EventCheck = XmlSaveLoad.XmlScript.EventScriptList[p];

                        if (EventCheck.Index == EventResult)
                        {
                            // Rewards are read from the option of the outgoing event. This loop
                            // must therefore run before CurrentEventScript is replaced; swapping
                            // first would apply the new event's option at the same slot number.
                            for (int v = 0; v < CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardResource.Count; v++)
                            {
                                switch (CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardResource[v])
                                {
                                    case "10201": //골드 추가
                                        XmlSaveLoad.Game_Data.RewardGold += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                                        break;

                                    case "10202": //파티클 추가
                                        XmlSaveLoad.Game_Data.RewardParticle += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                                        break;

                                    case "10203": //함선 추가
                                        XmlSaveLoad.Game_Data.RewardShipIndex.Add(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v]);
                                        break;

                                    case "10204": //인원 추가
                                        XmlSaveLoad.Game_Data.RewardUnitIndex.Add(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v]);
                                        break;

                                    case "10301": //함선 데미지
                                        XmlSaveLoad.Game_Data.ShipDamage += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                                        break;
                                }
                            }

                            // From here on, CurrentEventScript is the chained event. There is no
                            // return, so the display block renders it when the final choice has
                            // text type "0".
                            CurrentEventScript = XmlSaveLoad.XmlScript.EventScriptList[p];

                            ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().mText = string.Empty;
                            ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().EndCheck = false;

                            for (int k = 0; k < 3; k++)
                            {
                                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/SelectDescription").GetComponent<UILabel>().text = string.Empty;
                                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "Alpha";
                            }

                            // Stops the search at the first matching Index.
                            break;
                        }
                    }
                }

                // 장소 이동 명령
                else if (EventResult[0] == '9') // 맵 이동 명령
                {
                    // A result starting with '9' stores the result string and starts the
                    // IngameSceneLoad coroutine. Returning skips the redraw.
                    XmlSaveLoad.Game_Data.InShipMissionNumber = EventResult;
                    StartCoroutine(IngameSceneLoad());
                    return;
                }
            }
            else
            {
                // An empty level table closes the event. In normal mode PlayDistance counts down
                // by the final choice's ParsecResult; in infinity mode it counts up. For example,
                // 100 with a result of 12 gives 88 or 112.
                if (!XmlSaveLoad.InfinityModeCheck)
                    XmlSaveLoad.Game_Data.PlayDistance -= FinalChoiceEvent.ParsecResult;
                else
                    XmlSaveLoad.Game_Data.PlayDistance += FinalChoiceEvent.ParsecResult;

                // The next event index comes from the map choice, not from the event script.
                XmlSaveLoad.Game_Data.NextEventIndex = FinalChoiceEvent.NextEventIndex;

                // CurrentRemainParsec grows by ParsecResult in both modes.
                XmlSaveLoad.Game_Data.CurrentRemainParsec += FinalChoiceEvent.ParsecResult;
               
                // The newest record goes to the front with a random offset from -215 to 214,
                // because the int overload of Range excludes 215.
                XmlSaveLoad.Game_Data.RecordList.Insert(0, new RecordStatus(FinalChoiceEvent, UnityEngine.Random.Range(-215, 215)));

                // Removing index 5 drops the oldest entry once the insert makes six, so a list
                // that started at five or fewer stays at five.
                if (XmlSaveLoad.Game_Data.RecordList.Count > 5)
                {
                    XmlSaveLoad.Game_Data.RecordList.RemoveAt(5);
                }

                // 값 변화 및 추가 선언
                for (int v = 0; v < CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardResource.Count; v++)
                {
                    // Same reward accumulation as the other branches, here for the picked option
                    // of an event that has no further result.
                    switch (CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardResource[v])
                    {
                        case "10201": //골드 추가
                            XmlSaveLoad.Game_Data.RewardGold += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                            break;

                        case "10202": //파티클 추가
                            XmlSaveLoad.Game_Data.RewardParticle += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                            break;

                        case "10203": //함선 추가
                            XmlSaveLoad.Game_Data.RewardShipIndex.Add(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v]);
                            break;

                        case "10204": //인원 추가
                            XmlSaveLoad.Game_Data.RewardUnitIndex.Add(CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v]);
                            break;

                        case "10301": //함선 데미지
                            XmlSaveLoad.Game_Data.ShipDamage += CurrentEventScript.SelectScriptNum[SelectedSlotNumber].RewardValue[v];
                            break;
                    }
                }

                // The dialogue is blanked before it is hidden, so no stale text or portraits stay
                // in it.
                ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().mText = string.Empty;
                ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().EndCheck = false;

                for (int k = 0; k < 3; k++)
                {
                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/SelectDescription").GetComponent<UILabel>().text = string.Empty;
                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "Alpha";
                }

                // ==================================================================================
                // Event 에서 Ship이나 Unit 정보가 전송되어져 결과가 다르게 나와야 될때가 있으므로 그에 대한 억류 코딩을 해줌.
                // ==================================================================================

                XmlSaveLoad.Game_Data.StationCheck = false;
                // EventChoice and EventChoiceUI run in that order. Then the bottom line and warp
                // UI are shown and the dialogue is hidden. There is no return, so the display
                // block still writes the current event into the hidden dialogue when the text type
                // is "0".
                EventChoice();
                EventChoiceUI();
                ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine").gameObject.SetActive(true);

                ButtonMng.WarpBasic_UI.SetActive(true);
                ButtonMng.Event_Dialogue_UI.SetActive(false);
            }
        }
        // ==================================================================================

        if (FinalChoiceEvent.TextType == "0")
        {
            // Display block. It is reached on first open, after a '5' chain, after a result with
            // no handled command, and after closing an event. Only "Kor" and "Eng" are handled;
            // any other language leaves the title and text as they were.
            if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            {
                // The title is set as stored, while the description and option texts pass through
                // ScriptConversion.
                ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueTitleLabel").GetComponent<UILabel>().text = CurrentEventScript.Title;
                ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().mText = ScriptConversion(CurrentEventScript.Description);
            }
            else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            {
                ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueTitleLabel").GetComponent<UILabel>().text = CurrentEventScript.Title_Eng;
                ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().mText = ScriptConversion(CurrentEventScript.Description_Eng);
            }

            ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<TypewriterEffect>().EndCheck = false;
            // The event image is loaded by name from Resources on every redraw. A missing asset
            // gives null through the as cast, which leaves the texture empty.
            ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueTexture").GetComponent<UITexture>().mainTexture = Resources.Load("New UI/Bridge/Event_Imgs/" + CurrentEventScript.ImageName) as Texture;

            // There are exactly three option slots. An event with fewer options blanks the
            // remaining slots, and options past the third are never shown.
            for (int k = 0; k < 3; k++)
            {
                if (k < CurrentEventScript.SelectScriptNum.Count)
                {
                    if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/SelectDescription").GetComponent<UILabel>().text = ScriptConversion(CurrentEventScript.SelectScriptNum[k].ScriptText);
                    else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/SelectDescription").GetComponent<UILabel>().text = ScriptConversion(CurrentEventScript.SelectScriptNum[k].ScriptText_Eng);

                    // The speaker marker is read from the first three characters of the Korean
                    // ScriptText, even in English. Every option's ScriptText therefore needs at
                    // least three characters, or Substring throws. "%NO" hides the portrait.
                    if (CurrentEventScript.SelectScriptNum[k].ScriptText.Substring(0, 3) != "%NO")
                    {
                        // "%CH", "%SG" and "%UH" each pick a portrait, with a different sprite set
                        // in infinity mode. Any other prefix keeps the slot's current sprite.
                        switch (CurrentEventScript.SelectScriptNum[k].ScriptText.Substring(0, 3))
                        {
                            case "%CH":
                                if (!XmlSaveLoad.InfinityModeCheck)
                                {
                                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "04_ChindyFace";
                                }
                                else
                                {
                                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "00_Dialogue_Crew01";
                                }
                                break;

                            case "%SG":
                                if (!XmlSaveLoad.InfinityModeCheck)
                                {
                                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "04_GreyFace";
                                }
                                else
                                {
                                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "00_Dialogue_Crew02";
                                }
                                break;

                            case "%UH":
                                if (!XmlSaveLoad.InfinityModeCheck)
                                {
                                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "04_UnhappyFace";
                                }
                                else
                                {
                                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").GetComponent<UISprite>().spriteName = "00_Dialogue_Crew03";
                                }
                                break;
                        }

                        // The portrait is switched on for every prefix other than "%NO", whether
                        // or not a case matched.
                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").gameObject.SetActive(true);
                    }
                    else
                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").gameObject.SetActive(false);

                    // Each option has two item slots. An option with any cost shows only its
                    // costs. Rewards show only when there is no cost, and entries past the second
                    // are not displayed.
                    for (int r = 0; r < 2; r++)
                    {
                        // 감소되어야지 되는 이벤트 일때 ()== + 표시가 안붙음
                        //==================================
                        if (CurrentEventScript.SelectScriptNum[k].RequireResource.Count != 0)
                        {
                            // Slot r shows cost entry r, so with a single cost entry the second
                            // slot is hidden.
                            if (r < CurrentEventScript.SelectScriptNum[k].RequireResource.Count)
                            {
                                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1)).gameObject.SetActive(true);

                                switch (CurrentEventScript.SelectScriptNum[k].RequireResource[r])
                                {
                                    case "10101": // 골드
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Icon").GetComponent<UISprite>().spriteName = "99_Resource_Gold";
                                        break;

                                    case "10102": // 원자력
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Icon").GetComponent<UISprite>().spriteName = "99_Resource_A_Particle";
                                        break;
                                }

                                // Costs keep their raw sign and are formatted with "n0" as whole
                                // numbers with group separators, so 1500 shows as 1,500 under an
                                // English culture. The deduction above uses the absolute value.
                                // They are drawn in red.
                                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().text = CurrentEventScript.SelectScriptNum[k].RequireValue[r].ToString("n0");
                                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().color = Color.red;
                            }
                            else
                                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1)).gameObject.SetActive(false);
                        }
                        // 증가되어야지 되는 이벤트 일때
                        // =================================
                        else if (CurrentEventScript.SelectScriptNum[k].RewardResource.Count != 0)
                        {
                            if (r < CurrentEventScript.SelectScriptNum[k].RewardResource.Count)
                            {
                                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1)).gameObject.SetActive(true);

                                switch (CurrentEventScript.SelectScriptNum[k].RewardResource[r])
                                {
                                    case "10201": // 골드
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Icon").GetComponent<UISprite>().spriteName = "99_Resource_Gold";
                                        // Gold and particle rewards show as "+ " followed by the
                                        // raw value.
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().text = "+ " + CurrentEventScript.SelectScriptNum[k].RewardValue[r];
                                        break;

                                    case "10202": // 원자력
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Icon").GetComponent<UISprite>().spriteName = "99_Resource_A_Particle";
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().text = "+ " + CurrentEventScript.SelectScriptNum[k].RewardValue[r];
                                        break;

                                    case "10203": //함선 추가
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Icon").GetComponent<UISprite>().spriteName = "70_Reward_Fleet_Icon";

                                        // Ship rewards show a name instead of a number. The ship
                                        // table is searched for the node whose Index text equals
                                        // the reward value. The string table is then searched for
                                        // the entry whose inner XML equals that node's Namekor
                                        // text, and that entry's Kor or Eng attribute becomes the
                                        // label. Both XML assets are parsed again on every redraw.
                                        TextAsset textAsset3 = Resources.Load("XML/Ship/Inship_User_Vessel_Status") as TextAsset;
                                        XmlDocument XmlDoc3 = new XmlDocument();
                                        XmlDoc3.LoadXml(textAsset3.text);
                                        XmlNodeList XmlList3 = XmlDoc3.GetElementsByTagName("UserVesselStatus");

                                        textAsset3 = Resources.Load("XML/Text/Resource_String_Ship_Status") as TextAsset;
                                        XmlDoc3 = new XmlDocument();
                                        XmlDoc3.LoadXml(textAsset3.text);
                                        XmlNodeList XmlSubList3 = XmlDoc3.LastChild.ChildNodes;

                                        foreach (XmlNode XN in XmlList3)
                                        {
                                            // If no index or name matches, the label keeps the
                                            // text it already had.
                                            if (XN["Index"].InnerText == CurrentEventScript.SelectScriptNum[k].RewardValue[r].ToString())
                                            {
                                                for (int u = 0; u < XmlSubList3.Count; u++)
                                                {
                                                    if (XN["Namekor"].InnerText == XmlSubList3[u].InnerXml)
                                                    {
                                                        if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                                                            ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().text = (XmlSubList3[u].Attributes["Kor"]).InnerText;
                                                        else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
                                                            ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().text = (XmlSubList3[u].Attributes["Eng"]).InnerText;
                                                    }
                                                }
                                            }
                                        }
                                        break;

                                    case "10204": //인원 추가
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Icon").GetComponent<UISprite>().spriteName = "70_Reward_Soldier_Icon";

                                        // Unit rewards resolve a name the same way, from the
                                        // Status nodes of the unit table and the unit string
                                        // table.
                                        textAsset3 = Resources.Load("XML/Unit/Ingame_User_Status") as TextAsset;
                                        XmlDoc3 = new XmlDocument();
                                        XmlDoc3.LoadXml(textAsset3.text);
                                        XmlList3 = XmlDoc3.GetElementsByTagName("Status");

                                        textAsset3 = Resources.Load("XML/Text/Resource_String_Unit_Status") as TextAsset;
                                        XmlDoc3 = new XmlDocument();
                                        XmlDoc3.LoadXml(textAsset3.text);
                                        XmlSubList3 = XmlDoc3.LastChild.ChildNodes;

                                        foreach (XmlNode XN in XmlList3)
                                        {
                                            if (XN["Index"].InnerText == CurrentEventScript.SelectScriptNum[k].RewardValue[r].ToString())
                                            {
                                                for (int u = 0; u < XmlSubList3.Count; u++)
                                                {
                                                    // The unit table's name element is NameKor, while
                                                    // the ship table's is Namekor. XmlNode's indexer
                                                    // matches element names case-sensitively, so each
                                                    // lookup must keep its own spelling.
                                                    if (XN["NameKor"].InnerText == XmlSubList3[u].InnerXml)
                                                    {
                                                        if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
                                                            ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().text = (XmlSubList3[u].Attributes["Kor"]).InnerText;
                                                        else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
                                                            ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().text = (XmlSubList3[u].Attributes["Eng"]).InnerText;
                                                    }
                                                }
                                            }
                                        }
                                        break;

                                    case "10301": //함선 데미지
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Icon").GetComponent<UISprite>().spriteName = "99_Hull_Damage";
                                        // Hull damage shows as a minus sign, the value and a
                                        // percent sign, so 15 becomes "-15 %".
                                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().text = "-" + CurrentEventScript.SelectScriptNum[k].RewardValue[r] + " %";

                                        break;
                                }
                                // Every reward value is drawn in white, replacing the red a cost
                                // may have left on this slot in an earlier redraw.
                                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1) + "/Value").GetComponent<UILabel>().color = Color.white;
                            }
                            else
                                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1)).gameObject.SetActive(false);
                        }

                        //정보가 없을 때
                        // ===============================

                        else
                            ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (r + 1)).gameObject.SetActive(false);
                    }
                }

                else
                {
                    // Slots beyond the option count get empty text, and their portrait and both
                    // item slots are hidden.
                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/SelectDescription").GetComponent<UILabel>().text = string.Empty;
                    ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/CharacterIcon").gameObject.SetActive(false);

                    for (int l = 0; l < 2; l++)
                    {
                        ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1) + "/ItemSlot_0" + (l + 1)).gameObject.SetActive(false);
                    }
                }

                // Every slot, filled or blank, ends this loop inactive, and the content written
                // above stays on it.
                ButtonMng.Event_Dialogue_UI.transform.FindChild("Select_0" + (k + 1)).gameObject.SetActive(false);
            }
        }
    }
}
