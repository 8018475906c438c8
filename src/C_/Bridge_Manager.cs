/*
 * Builds and refreshes the bridge screen's warp-choice map, the chosen-event detail panel and the
 * research slots, all from the shared save data in XmlSaveLoad and the CurrentChoiceEvent array.
 * EventChoiceUI is the main refresh. It lays out up to three choice markers and five past-jump
 * records, handles either the boss-at-zero-distance case or infinity-mode reward tiers, and may
 * switch the view to the station panel. SelectEventUI and CancelEvent then work on the slot index
 * kept in FinalEventSlotNum and on FinalChoiceEvent. Both start the ScrollValue coroutine, which
 * slides the map's scrollbar to its end. ResearchingListSetting and GoldParticleRefresh run last,
 * so the top line shows the state left by the steps before them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public partial class Bridge_Manager : MonoBehaviour
{
    #region Event Choice UI
    public void EventChoiceUI()
    {
        // Turns the shared UI background on. The title and body dialogue labels are then cleared
        // with the empty DataString, which is later reused to hold the remaining-distance text.
        ButtonMng.transform.FindChild("UI Background").gameObject.SetActive(true);
        UILabel DialogueLabel = ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueLabel").GetComponent<UILabel>();
        string DataString = string.Empty;

        ButtonMng.Event_Dialogue_UI.transform.FindChild("DialogueFrame/DialogueTitleLabel").GetComponent<UILabel>().text = DataString;
        DialogueLabel.text = DataString;

        if (!XmlSaveLoad.InfinityModeCheck)
        {
            // With no distance left in normal mode, the scroll map is hidden and the boss object
            // named after the current level (for example "3_Boss") is shown. The first choice
            // event becomes the final choice at once, so CurrentChoiceEvent must hold at least one
            // entry here.
            if (XmlSaveLoad.Game_Data.CurrentRemainParsec == 0)
            {
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View").gameObject.SetActive(false);
                ButtonMng.WarpBasic_UI.transform.FindChild(XmlSaveLoad.Game_Data.CurrentLevel.ToString() + "_Boss").gameObject.SetActive(true);
                FinalChoiceEvent = CurrentChoiceEvent[0];
            }
            else
            {
                // Spreads the choice markers vertically by count: one sits near 0, two near ±100,
                // three near 200/0/-200. Each gets a jitter from Random.Range's int overload,
                // which gives -15 to 14 because the upper bound is exclusive. Any other count
                // leaves the markers where they were.
                if (CurrentChoiceEvent.Length == 1)
                {
                    ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/01_WarpEvent").transform.localPosition = new Vector3(0, Random.Range(-15, 15), 0);
                }
                else if (CurrentChoiceEvent.Length == 2)
                {
                    ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/01_WarpEvent").transform.localPosition = new Vector3(0, 100 + Random.Range(-15, 15), 0);
                    ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/02_WarpEvent").transform.localPosition = new Vector3(0, -100 + Random.Range(-15, 15), 0);
                }
                else if (CurrentChoiceEvent.Length == 3)
                {
                    ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/01_WarpEvent").transform.localPosition = new Vector3(0, 200 + Random.Range(-15, 15), 0);
                    ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/02_WarpEvent").transform.localPosition = new Vector3(0, Random.Range(-15, 15), 0);
                    ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/03_WarpEvent").transform.localPosition = new Vector3(0, -200 + Random.Range(-15, 15), 0);
                }

                Transform Current = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/CurrentSpace");

                // There are always three marker slots. A slot with no matching event is hidden,
                // and events past the third are not shown.
                for (int i = 0; i < 3; i++)
                {
                    Transform obj = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/0" + (i + 1).ToString() + "_WarpEvent");

                    if (i < CurrentChoiceEvent.Length)
                    {
                        // An event whose Index has '5' as its second character gets the
                        // (255,192,0) tint on both the sprite and the TweenColor start colour, so
                        // the tween does not snap back to white. Every other event resets both to
                        // white, because marker objects are reused between refreshes.
                        if (CurrentChoiceEvent[i].Index[1] == '5')
                        {
                            obj.GetComponent<UISprite>().color = new Color(1f, 192f / 255f, 0f);
                            obj.GetComponent<TweenColor>().from = new Color(1f, 192f / 255f, 0f);
                        }
                        else
                        {
                            obj.GetComponent<UISprite>().color = obj.GetComponent<TweenColor>().from = Color.white;
                        }
                        obj.gameObject.SetActive(true);
                        obj.GetComponent<UISprite>().spriteName = CurrentChoiceEvent[i].IconResourceName;
                        // Horizontal position grows with distance beyond 15. For ParsecResult -20,
                        // (20-15)*25-700 puts the marker at x = -575. Any value above -15 pins it
                        // at -700.
                        if (CurrentChoiceEvent[i].ParsecResult <= -15)
                        {
                            obj.localPosition = new Vector3((Mathf.Abs(CurrentChoiceEvent[i].ParsecResult) - 15) * 25 - 700, obj.localPosition.y, 0);
                        }
                        else
                        {
                            obj.localPosition = new Vector3(-700f, obj.localPosition.y, 0);
                        }
                        // Point 1 of the marker's line is the offset from the marker to the
                        // CurrentSpace node, so the line is drawn from the marker to the current
                        // position.
                        obj.GetComponent<LineRenderer>().SetPosition(1, new Vector3(Current.localPosition.x - obj.localPosition.x,
                            Current.localPosition.y - obj.localPosition.y, 0));
                        obj.FindChild("Parsec/DLabel").GetComponent<UILabel>().text = CurrentChoiceEvent[i].ParsecResult.ToString();
                    }
                    else
                    {
                        obj.gameObject.SetActive(false);
                    }
                }

                // Shows up to five past-jump records. Record i sits at x = -250*i-1200, so x runs
                // -1200, -1450 … -2200, and its height comes from the stored YaxisPosition. Slots
                // beyond RecordList.Count are hidden.
                for (int i = 0; i < 5; i++)
                {
                    if (i < XmlSaveLoad.Game_Data.RecordList.Count)
                    {
                        Transform _Model = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + i.ToString("00") + "_Record");
                        _Model.GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.RecordList[i].IconIndex;
                        _Model.FindChild("Parsec/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.RecordList[i].Parsec.ToString();
                        _Model.localPosition = new Vector3(-250 * i - 1200, XmlSaveLoad.Game_Data.RecordList[i].YaxisPosition, 0);

                        // Record 0 links to CurrentSpace, and each later record links to the one
                        // before it. That earlier record's position was already updated in the
                        // previous pass, so the chain follows the new layout.
                        if (i == 0)
                        {
                            _Model.GetComponent<LineRenderer>().SetPosition(1, new Vector3(Current.localPosition.x - _Model.localPosition.x,
                            Current.localPosition.y - _Model.localPosition.y, 0));
                        }
                        else
                        {
                            Transform _Model1 = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + (i - 1).ToString("00") + "_Record");
                            _Model.GetComponent<LineRenderer>().SetPosition(1, new Vector3(_Model1.localPosition.x - _Model.localPosition.x,
                                _Model1.localPosition.y - _Model.localPosition.y, 0));
                        }

                        _Model.gameObject.SetActive(true);
                    }
                    else
                    {
                        ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + i.ToString("00") + "_Record").gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            #region 체이스보스 거리변화
            // Infinity mode uses the same vertical spread as normal mode. It does not recolour
            // markers, so they keep whatever tint the last normal-mode refresh left.
            if (CurrentChoiceEvent.Length == 1)
            {
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/01_WarpEvent").transform.localPosition = new Vector3(0, Random.Range(-15, 15), 0);
            }
            else if (CurrentChoiceEvent.Length == 2)
            {
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/01_WarpEvent").transform.localPosition = new Vector3(0, 100 + Random.Range(-15, 15), 0);
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/02_WarpEvent").transform.localPosition = new Vector3(0, -100 + Random.Range(-15, 15), 0);
            }
            else if (CurrentChoiceEvent.Length == 3)
            {
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/01_WarpEvent").transform.localPosition = new Vector3(0, 200 + Random.Range(-15, 15), 0);
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/02_WarpEvent").transform.localPosition = new Vector3(0, Random.Range(-15, 15), 0);
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/03_WarpEvent").transform.localPosition = new Vector3(0, -200 + Random.Range(-15, 15), 0);
            }
            Transform Current2 = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/CurrentSpace");

            for (int i = 0; i < 3; i++)
            {
                Transform obj = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/0" + (i + 1).ToString() + "_WarpEvent");

                if (i < CurrentChoiceEvent.Length)
                {
                    obj.gameObject.SetActive(true);
                    obj.GetComponent<UISprite>().spriteName = CurrentChoiceEvent[i].IconResourceName;
                    // Here distance counts up, so the threshold is positive. ParsecResult 23 gives
                    // (23-15)*25-700 = -500, and anything below 15 stays at -700.
                    if (CurrentChoiceEvent[i].ParsecResult >= 15)
                    {
                        obj.localPosition = new Vector3((CurrentChoiceEvent[i].ParsecResult - 15) * 25 - 700, obj.localPosition.y, 0);
                    }
                    else
                    {
                        obj.localPosition = new Vector3(-700f, obj.localPosition.y, 0);
                    }
                    obj.GetComponent<LineRenderer>().SetPosition(1, new Vector3(Current2.localPosition.x - obj.localPosition.x,
                        Current2.localPosition.y - obj.localPosition.y, 0));
                    obj.FindChild("Parsec/DLabel").GetComponent<UILabel>().text = CurrentChoiceEvent[i].ParsecResult.ToString();
                }
                else
                {
                    obj.gameObject.SetActive(false);
                }
            }
            #endregion
            #region 궤적리스트 변화
            // Same five-slot record chain as in normal mode, anchored to CurrentSpace.
            for (int i = 0; i < 5; i++)
            {
                if (i < XmlSaveLoad.Game_Data.RecordList.Count)
                {
                    Transform _Model = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + i.ToString("00") + "_Record");
                    _Model.GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.RecordList[i].IconIndex;
                    _Model.FindChild("Parsec/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.RecordList[i].Parsec.ToString();
                    _Model.localPosition = new Vector3(-250 * i - 1200, XmlSaveLoad.Game_Data.RecordList[i].YaxisPosition, 0);

                    if (i == 0)
                    {
                        _Model.GetComponent<LineRenderer>().SetPosition(1, new Vector3(Current2.localPosition.x - _Model.localPosition.x,
                        Current2.localPosition.y - _Model.localPosition.y, 0));
                    }
                    else
                    {
                        Transform _Model1 = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + (i - 1).ToString("00") + "_Record");
                        _Model.GetComponent<LineRenderer>().SetPosition(1, new Vector3(_Model1.localPosition.x - _Model.localPosition.x,
                            _Model1.localPosition.y - _Model.localPosition.y, 0));
                    }

                    _Model.gameObject.SetActive(true);
                }
                else
                {
                    ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + i.ToString("00") + "_Record").gameObject.SetActive(false);
                }
            }
            #endregion
            // Reward tiers are read from the Reward elements of the infinity reward XML. The tiers
            // are expected in ascending ObjectiveWarpParsec order, since neighbouring pairs are
            // compared.
            TextAsset xmlRewardAsset = Resources.Load("XML/Infinity/Infinite_Reward") as TextAsset;
            XmlDocument xmlRewardDoc = new XmlDocument();
            xmlRewardDoc.LoadXml(xmlRewardAsset.text);
            XmlNodeList xmlRewardList = xmlRewardDoc.GetElementsByTagName("Reward");

            // Finds the bracket i where entry i-1's threshold <= CurrentRemainParsec < entry i's
            // threshold. With thresholds 0, 100, 200 and a value of 150, i = 2 and entry 1's
            // RewardCost is paid. Checking InfinityRewardGrade against i stops the same bracket
            // from paying twice. A value at or past the last threshold matches no bracket.
            for (int i = 1; i < xmlRewardList.Count; i++)
            {
                if (int.Parse(xmlRewardList[i - 1]["ObjectiveWarpParsec"].InnerText) <= XmlSaveLoad.Game_Data.CurrentRemainParsec &&
                    int.Parse(xmlRewardList[i]["ObjectiveWarpParsec"].InnerText) > XmlSaveLoad.Game_Data.CurrentRemainParsec &&
                    XmlSaveLoad.Status_Data.InfinityRewardGrade != i)
                {
                    int Cost = int.Parse(xmlRewardList[i - 1]["RewardCost"].InnerText);
                    // Records the bracket, adds its cost to the running InfinityCost and shows the
                    // reward popup. The break makes sure at most one bracket pays per refresh.
                    XmlSaveLoad.Status_Data.InfinityRewardGrade = i;
                    XmlSaveLoad.Status_Data.InfinityCost += Cost;
                    ButtonMng.transform.FindChild("Root UI 99 RewardCost/Frame/Label").GetComponent<UILabel>().text = Cost
                        + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "INFINITE_TEXT_TITLE_05");
                    ButtonMng.transform.FindChild("Root UI 99 RewardCost").gameObject.SetActive(true);
                    break;
                }
            }

            // In infinity mode the top line shows the total InfinityCost instead of the
            // current-count label.
            ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/InfinityCost/DynamicLabel").GetComponent<UILabel>().text =
                XmlSaveLoad.Status_Data.InfinityCost.ToString();
            ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/InfinityCost").gameObject.SetActive(true);
            ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/BRIDGE_TEXT_CURRENTCOUNT_01").gameObject.SetActive(false);
        }
        // The remaining distance is shown both on the CurrentSpace node of the map and in the
        // bridge top line.
        UILabel DistanceNumberLabel = ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/DistanceNumberLabel").GetComponent<UILabel>();
        DataString = XmlSaveLoad.Game_Data.CurrentRemainParsec.ToString();
        ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/CurrentSpace/Parsec/DLabel").GetComponent<UILabel>().text = DataString;
        DistanceNumberLabel.text = DataString;

        // The reward panel opens if any pending gold, particle, ship, unit or ship-damage value is
        // non-zero. If all of them are zero or empty, it stays hidden.
        if (XmlSaveLoad.Game_Data.RewardGold != 0 || XmlSaveLoad.Game_Data.RewardParticle != 0 || XmlSaveLoad.Game_Data.RewardShipIndex.Count != 0 ||
            XmlSaveLoad.Game_Data.RewardUnitIndex.Count != 0 || XmlSaveLoad.Game_Data.ShipDamage != 0)
        {
            RewardUI();
        }
        else
        {
            ButtonMng.Reward_UI.SetActive(false);
        }

        // At a station, the bridge and warp-list texts are localised and every boss object from 1
        // to 5 is hidden along with the warp button. Only after that is the current level's boss
        // shown again, when normal mode has reached zero distance. Reversing these steps would
        // leave that boss hidden.
        if (XmlSaveLoad.Game_Data.StationCheck)
        {
            XmlSaveLoad.XmlScript.TextUIConvert(transform.FindChild("Root UI 00 BridgeUI").gameObject);
            XmlSaveLoad.XmlScript.TextUIConvert(transform.FindChild("Root UI 01 WarpListUI").gameObject);
            transform.FindChild("Root UI 01 WarpListUI/1_Boss").gameObject.SetActive(false);
            transform.FindChild("Root UI 01 WarpListUI/2_Boss").gameObject.SetActive(false);
            transform.FindChild("Root UI 01 WarpListUI/3_Boss").gameObject.SetActive(false);
            transform.FindChild("Root UI 01 WarpListUI/4_Boss").gameObject.SetActive(false);
            transform.FindChild("Root UI 01 WarpListUI/5_Boss").gameObject.SetActive(false);
            transform.FindChild("Root UI 01 WarpListUI/Scroll View/WarpButton").gameObject.SetActive(false);

            if (!XmlSaveLoad.InfinityModeCheck && XmlSaveLoad.Game_Data.CurrentRemainParsec == 0)
            {
                ButtonMng.WarpBasic_UI.transform.FindChild(XmlSaveLoad.Game_Data.CurrentLevel.ToString() + "_Boss").gameObject.SetActive(true);
            }
            // Each product list is copied from save data only when the in-memory list is empty and
            // the saved one is not. This keeps a list that is already filled and avoids adding the
            // same entries twice on a later refresh.
            if (CurrentLoungeProductList.Count == 0 && XmlSaveLoad.Game_Data.SpaceLoungeProduct.Count != 0)
            {
                for (int i = 0; i < XmlSaveLoad.Game_Data.SpaceLoungeProduct.Count; i++)
                {
                    CurrentLoungeProductList.Add(XmlSaveLoad.Game_Data.SpaceLoungeProduct[i]);
                }
            }
            if (CurrentShipItemProductList.Count == 0 && XmlSaveLoad.Game_Data.SpaceShipItemProductList.Count != 0)
            {
                for (int i = 0; i < XmlSaveLoad.Game_Data.SpaceShipItemProductList.Count; i++)
                {
                    CurrentShipItemProductList.Add(XmlSaveLoad.Game_Data.SpaceShipItemProductList[i]);
                }
            }
            if (CurrentUnitItemProductList.Count == 0 && XmlSaveLoad.Game_Data.SpaceUnitItemProductList.Count != 0)
            {
                for (int i = 0; i < XmlSaveLoad.Game_Data.SpaceUnitItemProductList.Count; i++)
                {
                    CurrentUnitItemProductList.Add(XmlSaveLoad.Game_Data.SpaceUnitItemProductList[i]);
                }
            }

            // The previously highlighted button is greyed before Current_Button is reassigned.
            // Doing it after would grey the station button instead. The station button then gets
            // the green highlight.
            ButtonMng.Current_Button.GetComponent<UISprite>().color = Color.gray;
            ButtonMng.Current_Button.GetComponent<TweenColor>().from = Color.gray;
            ButtonMng.Current_Button = ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine/StationButton").gameObject;
            ButtonMng.Current_Button.GetComponent<UISprite>().color = ButtonMng.GreenColor;
            ButtonMng.Current_Button.GetComponent<TweenColor>().from = ButtonMng.GreenColor;
            ButtonMng.Current_Button.SetActive(true);
            // The old Current_UI and the lounge, service and store panels are hidden before
            // Station_UI becomes the current panel, so only the station panel is left visible. The
            // back target is also set to "SpaceStation".
            ButtonMng.Current_UI.SetActive(false);
            ButtonMng.Lounge_UI.SetActive(false);
            ButtonMng.ServiceCenter_UI.SetActive(false);
            ButtonMng.Store_UI.SetActive(false);
            ButtonMng.BackButton.GetComponent<UISprite>().color = new Color(0,170f/255f,150f/255f);
            ButtonMng.BackButton.transform.FindChild("BackbuttonArrow").GetComponent<UISprite>().color = Color.white;
            ButtonMng.Current_UI = ButtonMng.Station_UI;
            ButtonMng.CurrentUIName = ButtonMng.CurrentBackUI = "SpaceStation";
            ButtonMng.Current_UI.SetActive(true);
            // Game data is saved after the station state and product lists have been applied.
            XmlSaveLoad.XmlScript.GameData_Save();

            // Switches the background music to the Station clip only while the Main clip is
            // loaded, so a clip that is already changed is not restarted.
            if(((AudioClip)ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip) == Main)
            {
                ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = Station;
                ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
            }

            // ConvertCheck_Station makes Station_UI's text conversion run once, not on every
            // refresh.
            if (!ConvertCheck_Station)
            {
                XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.Station_UI);
                ConvertCheck_Station = true;
            }
        }
        else
        {
            // Away from a station, both the station button and the station panel are hidden.
            transform.FindChild("Root UI 00 BridgeUI/BottomLine/StationButton").gameObject.SetActive(false);
            ButtonMng.Station_UI.SetActive(false);
        }

        ResearchingListSetting();
        GoldParticleRefresh();
    }

    /// <summary>
    /// Moves the warp map's scrollbar towards 1 by 0.02 per frame. Starting from 0, that takes
    /// about 50 frames. The do-while adds one step even when the value is already 1. With Active
    /// true, the scrollbars are recomputed first so the new WarpButton content is counted.
    /// </summary>
    IEnumerator ScrollValue(bool Active)
    {
        if (Active)
        {
            UIScrollBar Scroll = ButtonMng.WarpBasic_UI.transform.FindChild("ScrollBar").GetComponent<UIScrollBar>();
            ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().UpdateScrollbars(true);
            do
            {
                Scroll.value += 0.02f;
                yield return null;
            } while (Scroll.value < 1);
        }
        else
        {
            UIScrollBar Scroll = ButtonMng.WarpBasic_UI.transform.FindChild("ScrollBar").GetComponent<UIScrollBar>();
            // On cancel, a scrollbar already at 1 is not stepped. Instead the scroll view is asked
            // to recompute its position, since the panel has just been hidden.
            if (Scroll.value != 1)
            {
                do
                {
                    Scroll.value += 0.02f;
                    yield return null;
                } while (Scroll.value < 1);
            }
            else
            {
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().UpdatePosition();
            }
        }
    }

    /// <summary>
    /// Clears the selection. A FinalEventSlotNum of -1 means the next SelectEventUI call can never
    /// return early. Each event slot gets its base tint back, its highlight child sprite is made
    /// fully transparent (alpha 0), and its material colour is reset to white.
    /// </summary>
    void CancelEvent()
    {
        FinalEventSlotNum = -1;
        for (int i = 0; i < 3; i++)
        {
            if (i < CurrentChoiceEvent.Length)
            {
                if (CurrentChoiceEvent[i].Index[1] == '5')
                {
                    ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + (i + 1).ToString("00") + "_WarpEvent").GetComponent<UISprite>().color = new Color(1f, 192f / 255f, 0f);
                }
                else
                {
                    ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + (i + 1).ToString("00") + "_WarpEvent").GetComponent<UISprite>().color = Color.white;
                }
            }
            // These resets run for all three slots, including slots beyond
            // CurrentChoiceEvent.Length, so the highlight child objects must exist on every slot.
            ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + (i + 1).ToString("00") + "_WarpEvent/Sprite" + (i + 1).ToString()).GetComponent<UISprite>().color = new Color(2f / 255f, 247f / 255f, 198f / 255f, 0f);
            ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/" + (i + 1).ToString("00") + "_WarpEvent").GetComponent<Renderer>().material.color = Color.white;

        }
        ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton").gameObject.SetActive(false);
        StartCoroutine(ScrollValue(false));
    }

    /// <summary>
    /// Takes the slot from the first two characters of the tapped object's name: "02_WarpEvent"
    /// gives 1. Tapping the slot that is already selected does nothing, so the detail model is not
    /// rebuilt.
    /// </summary>
    void SelectEventUI(GameObject Obj)
    {
        int num = int.Parse(Obj.name.Substring(0, 2)) - 1;

        if (FinalEventSlotNum == num)
        {
            return;
        }
        else
        {
            FinalEventSlotNum = num;
        }

        Transform Button = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton");

        // Removes the WarpButton children whose names start with 'B'. Destroy is deferred to the
        // end of the frame, so childCount and GetChild stay stable while this loop runs.
        for (int i = 0; i < Button.childCount; i++)
        {
            if (Button.GetChild(i).name[0] == 'B')
            { Destroy(Button.GetChild(i).gameObject); }
        }

        Button.FindChild("EventFrame").gameObject.SetActive(true);
        // Loads the event's model prefab by ObjectResourceName, puts it under WarpButton and
        // places it 50 units up.
        GameObject ButtonModel = Instantiate(Resources.Load("Prefab/Bridge/Bridge Model/" + CurrentChoiceEvent[num].ObjectResourceName), Vector3.zero, Quaternion.identity) as GameObject;
        ButtonModel.transform.parent = ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton");
        ButtonModel.transform.localPosition = new Vector3(0, 50, 0);
        ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/WarpMissionIcon").GetComponent<UISprite>().spriteName = CurrentChoiceEvent[num].IconResourceName;

        // Only "Kor" and "Eng" set the title and description. Any other language value leaves the
        // text from the previous selection.
        if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
        {
            ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/DWarpNameLabel").GetComponent<UILabel>().text = ScriptConversion(CurrentChoiceEvent[num].EventTitle);
            ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/DWarpDescriptionLabel").GetComponent<UILabel>().text = ScriptConversion(CurrentChoiceEvent[num].EventDescription);
        }
        else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
        {
            ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/DWarpNameLabel").GetComponent<UILabel>().text = ScriptConversion(CurrentChoiceEvent[num].EventTitle_Eng);
            ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/DWarpDescriptionLabel").GetComponent<UILabel>().text = ScriptConversion(CurrentChoiceEvent[num].EventDescription_Eng);
        }

        // The distance is rounded to a whole number, so 12.6 shows as "13 Parsec".
        ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/DWarpDistanceLabel").GetComponent<UILabel>().text = Mathf.RoundToInt(CurrentChoiceEvent[num].ParsecResult).ToString() + " Parsec";

        // Rewards whose index starts with "1104" also show a range. Each bound is raised by 1% and
        // formatted with "n0" (thousand separators, no decimals), so a MinValue of 1000 shows as
        // "1,010". Other rewards show only their name.
        if (CurrentChoiceEvent[num].BasicRewardIndex.Index.Substring(0, 4) == "1104")
        {
            if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            {
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/RewardLabel").GetComponent<UILabel>().text
                    = CurrentChoiceEvent[num].BasicRewardIndex.Name + " " + (CurrentChoiceEvent[num].BasicRewardIndex.MinValue + CurrentChoiceEvent[num].BasicRewardIndex.MinValue * 0.01f).ToString("n0")
                    + "~" + (CurrentChoiceEvent[num].BasicRewardIndex.MaxValue + CurrentChoiceEvent[num].BasicRewardIndex.MaxValue * 0.01f).ToString("n0");
            }
            else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            {
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/RewardLabel").GetComponent<UILabel>().text
                    = CurrentChoiceEvent[num].BasicRewardIndex.Name_Eng + " " + (CurrentChoiceEvent[num].BasicRewardIndex.MinValue + CurrentChoiceEvent[num].BasicRewardIndex.MinValue * 0.01f).ToString("n0")
                    + "~" + (CurrentChoiceEvent[num].BasicRewardIndex.MaxValue + CurrentChoiceEvent[num].BasicRewardIndex.MaxValue * 0.01f).ToString("n0");
            }
        }
        else
        {
            if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            {
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/RewardLabel").GetComponent<UILabel>().text
                    = CurrentChoiceEvent[num].BasicRewardIndex.Name;
            }
            else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            {
                ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton/RewardLabel").GetComponent<UILabel>().text
                    = CurrentChoiceEvent[num].BasicRewardIndex.Name_Eng;
            }
        }

        // FinalChoiceEvent is set only after every label is filled. The panel is then shown and
        // the map scrolls to its end so the panel comes into view.
        FinalChoiceEvent = CurrentChoiceEvent[num];
        ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/WarpButton").gameObject.SetActive(true);
        StartCoroutine(ScrollValue(true));
    }
    #endregion

    /// <summary>
    /// Fills three research slots in the top line. A slot with an entry turns green and shows the
    /// research icon and its remaining warp count. An empty slot turns gray, shows the "Alpha"
    /// sprite and has its label cleared. Entries past the third are not shown.
    /// </summary>
    public void ResearchingListSetting()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < XmlSaveLoad.Game_Data.CurrentResearchingList.Count)
            {
                ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + i.ToString("00")).GetComponent<UISprite>().color = ButtonMng.GreenColor;
                ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + i.ToString("00") + "/ResearchIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.CurrentResearchingList[i].ResearchIndex;
                ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + i.ToString("00") + "/DRemainWarpLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.CurrentResearchingList[i].RequireWarpCount.ToString();
            }
            else
            {
                ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + i.ToString("00")).GetComponent<UISprite>().color = Color.gray;
                ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + i.ToString("00") + "/ResearchIcon").GetComponent<UISprite>().spriteName = "Alpha";
                ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/Researching_" + i.ToString("00") + "/DRemainWarpLabel").GetComponent<UILabel>().text = string.Empty;
            }
        }
    }
}
