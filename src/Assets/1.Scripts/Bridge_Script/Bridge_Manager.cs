/*
 * Turns the outcome of a finished event into a stocked space station visit and fills the station's
 * Lounge, Service Center and Store panels. SpaceStationSetting switches the music, reports an
 * achievement, selects the station button and applies the event's parsec result to the saved
 * distances. It also logs the event in a five-entry record list and randomly picks lounge and
 * store products for the current difficulty, adding each pick to both the live lists and the saved
 * game data. LoungeSetting, ServiceCenterSetting and StoreSetting each set CurrentBackUI, show a
 * random greeting in Korean or English, fill their slots, then hide Station_UI and show their own
 * panel. Each panel's text goes through TextUIConvert only on its first opening, guarded by its
 * own ConvertCheck flag.
 */
using UnityEngine;

public partial class Bridge_Manager : MonoBehaviour
{
    #region 이벤트 완료화면 창 띄우기

    void SpaceStationSetting()                              // 선택버튼을 적용시킨 화면
    {
        // 브리지의 배경음악이 우주정거장이 아닐경우 우주정거장 배경음악으로 바꿔준다.
        if (ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip.Equals(Main))
        {
            // The clip is swapped only while the Main track is playing; if another clip is already
            // set, it is left alone and not restarted.
            ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().clip = Station;
            ButtonMng.transform.FindChild("BGM").gameObject.GetComponent<AudioSource>().Play();
        }

        if (Platform_Manager.PM != null)
        {
            // The achievement is reported only when a platform manager instance exists, so the
            // station still opens without one.
            Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
        }

        //이 스테이션까지 몇 파섹 왔는지에 대한 코드
        ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine/StationButton").gameObject.SetActive(true);
        // The old Current_Button is greyed before the reference is moved to the station button,
        // because after the reassignment the previous button can no longer be reached.
        ButtonMng.Current_Button.GetComponent<UISprite>().color = Color.gray;
        ButtonMng.Current_UI = ButtonMng.Station_UI;
        ButtonMng.CurrentUIName = "SpaceStation";
		ButtonMng.Current_Button =  ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine/StationButton").gameObject;
        ButtonMng.Current_Button.GetComponent<UISprite>().color = ButtonMng.GreenColor;

		// ParsecResult is added to the remaining parsecs before the distance labels are written
		// further down, so they show the updated value.
		XmlSaveLoad.Game_Data.CurrentRemainParsec += FinalChoiceEvent.ParsecResult;

		// PlayDistance moves opposite to ParsecResult in normal mode and with it in infinity mode.
		// With ParsecResult = -3, the remaining parsecs drop by 3 and PlayDistance rises by 3 in
		// normal mode but falls by 3 in infinity mode.
		if(!XmlSaveLoad.InfinityModeCheck)
		{
            XmlSaveLoad.Game_Data.PlayDistance += -FinalChoiceEvent.ParsecResult;
        }
		else
		{
            XmlSaveLoad.Game_Data.PlayDistance += FinalChoiceEvent.ParsecResult;
        }

        // The newest record goes to the front with a random integer from Random.Range(-215, 215);
        // the int overload excludes the upper bound, so the value is -215 to 214.
        XmlSaveLoad.Game_Data.RecordList.Insert(0, new RecordStatus(FinalChoiceEvent, Random.Range(-215, 215)));

        // After the insert the list holds at most six entries when it held five before, and
        // removing index 5 drops the oldest one, keeping the newest five.
        if (XmlSaveLoad.Game_Data.RecordList.Count > 5)
            XmlSaveLoad.Game_Data.RecordList.RemoveAt(5);

		// One string built from the updated remaining parsecs is written to both the bridge
		// top-line label and the warp screen's current-space label, so the two stay equal.
		UILabel NumberLabel = ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/DistanceNumberLabel").GetComponent<UILabel>();
		string tmpString = XmlSaveLoad.Game_Data.CurrentRemainParsec.ToString();
        ButtonMng.WarpBasic_UI.transform.FindChild("Scroll View/CurrentSpace/Parsec/DLabel").GetComponent<UILabel>().text = tmpString;
        NumberLabel.text = tmpString;

        //Back버튼 처리
        ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine/Backbutton").GetComponent<UISprite>().color = new Color(0f, 0.666666687f, 0.588235319f);
        ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine/Backbutton/BackbuttonArrow").GetComponent<UISprite>().color = Color.white;

		XmlSaveLoad.Game_Data.StationCheck = true;


        //여기서 CurrentStation에 들어있는 확률대로 제품의 숫자를 계산하여준다.
        int MaxCount = Random.Range(CurrentStation.LoungeMinSellCount, CurrentStation.LoungeMaxSellCount);
        SpaceStationLoungeProduct TmpLoungeProduct;

        // i advances only when a random pick passes the level filter, so the loop keeps drawing
        // until MaxCount matching products are added; picks are with replacement, so one product
        // can appear more than once.
        for (int i = 0; i < MaxCount; )
        {
            TmpLoungeProduct = LoungeProductList[Random.Range(0, LoungeProductList.Count)];
            // The first character of the product index is compared with the string form of
            // CurrentGameLevel; for a level of 2, only indexes starting with '2' are taken.
            if (TmpLoungeProduct.Index[0].ToString() == CurrentGameLevel.ToString())    //게임의 난이도에 따라 우주선 표출
            {
                // A new copy is built from the catalogue entry, and that same copy, read back as
                // the last element, is also added to the saved lounge list so both lists share it.
                CurrentLoungeProductList.Add(new SpaceStationLoungeProduct(TmpLoungeProduct));
                XmlSaveLoad.Game_Data.SpaceLoungeProduct.Add(CurrentLoungeProductList[CurrentLoungeProductList.Count - 1]);
                i++;
            }
        }

        //아이템도 마찬가지로 우주정거장 제품 갯수 저장
        MaxCount = Random.Range(CurrentStation.StoreMinSellCount, CurrentStation.StoreMaxSellCount);
        SpaceStationItemProduct TmpItemProduct;

        for (int i = 0; i < MaxCount; )
        {
            TmpItemProduct = ItemProductList[Random.Range(0, ItemProductList.Count)];
            // Unit items need the level as the first index character and '1' as the second; the
            // ship-item loop below uses '2' instead.
            if (TmpItemProduct.Index[0].ToString() == CurrentGameLevel.ToString() && TmpItemProduct.Index[1].Equals('1'))    //게임의 난이도에 따라 아이템 표출
            {
                CurrentUnitItemProductList.Add(new SpaceStationItemProduct(TmpItemProduct));
                XmlSaveLoad.Game_Data.SpaceUnitItemProductList.Add(CurrentUnitItemProductList[CurrentUnitItemProductList.Count-1]);
                i++;
            }
        }

        // Ship items draw their own count from the same store bounds, so the unit and ship stock
        // sizes vary independently.
        MaxCount = Random.Range(CurrentStation.StoreMinSellCount, CurrentStation.StoreMaxSellCount);

        for (int i = 0; i < MaxCount; )
        {
            TmpItemProduct = ItemProductList[Random.Range(0, ItemProductList.Count)];
            if (TmpItemProduct.Index[0].ToString() == CurrentGameLevel.ToString() && TmpItemProduct.Index[1].Equals('2'))    //게임의 난이도에 따라 아이템 표출
            {
                CurrentShipItemProductList.Add(new SpaceStationItemProduct(TmpItemProduct));
                XmlSaveLoad.Game_Data.SpaceShipItemProductList.Add(CurrentShipItemProductList[CurrentShipItemProductList.Count-1]);
                i++;
            }
        }

        // The bottom line, bridge and station panels are shown and the event dialogue is hidden
        // before the next event is chosen and drawn.
        ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine").gameObject.SetActive(true);
        ButtonMng.Event_Dialogue_UI.SetActive(false);
        ButtonMng.BridgeBasic_UI.SetActive(true);
        ButtonMng.Station_UI.SetActive(true);
        EventChoice();
        EventChoiceUI();

		// CurrentChoiceEvent is read only after EventChoice and EventChoiceUI have run, so the
		// saved CurrentEvent is the one just set up.
		XmlSaveLoad.Game_Data.CurrentEvent = CurrentChoiceEvent;

		// TextUIConvert runs on the station panel once per instance; later visits reuse the
		// converted text.
		if(!ConvertCheck_Station)
		{
			XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.Station_UI);
			ConvertCheck_Station = true;
		}
    }

    #endregion

    #region 우주정기장 내부 UI 수식 도구
    public void LoungeSetting()                         // 우주정거장 라운지
    {
        ButtonMng.CurrentBackUI = "Lounge";
        // The hire button label comes from entry 29 of ConvertString.
        ButtonMng.Lounge_UI.transform.FindChild("StatFrame/HireButton/DLabel").GetComponent<UILabel>().text = ConvertString[29];
		// Only "Kor" and "Eng" are handled, and any other language leaves the greeting unchanged.
		// Random.Range(0, 2) yields 0 or 1, so only the first two greeting lines are ever used.
		if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
		{
        	ButtonMng.Lounge_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = CurrentStation.LoungeStartDialogue[Random.Range(0, 2)];	
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
		{
        	ButtonMng.Lounge_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = CurrentStation.LoungeStartDialogue_Eng[Random.Range(0, 2)];	
		}


        // Children whose names start with '1' or '2' are destroyed. Unity's Destroy takes effect
        // after the current frame, so childCount and the child indexes stay stable while this loop
        // runs.
        for (int i=0; i<ButtonMng.Lounge_UI.transform.childCount; i++)
        {
            if (ButtonMng.Lounge_UI.transform.GetChild(i).name[0].Equals('1') || ButtonMng.Lounge_UI.transform.GetChild(i).name[0].Equals('2'))
            {
                Destroy(ButtonMng.Lounge_UI.transform.GetChild(i).gameObject);
            }
        }

        // The lounge has twelve fixed slots named "0" to "11" under Scroll View. A product index
        // of length 5 is drawn as a ship sprite, and any other length as a unit sprite.
        for (int i=0; i<12; i++)
        {
            if (i < CurrentLoungeProductList.Count)
            {
                if (CurrentLoungeProductList[i].ProductIndex.Length == 5)
                {
                    ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/ShipImage").GetComponent<UISprite>().spriteName = CurrentLoungeProductList[i].ProductIndex;
                    ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/UnitImage").gameObject.SetActive(false);
                    ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/ShipImage").gameObject.SetActive(true);
                }
                else
                {
                    ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/UnitImage").GetComponent<UISprite>().spriteName = CurrentLoungeProductList[i].ProductIndex;
                    ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/ShipImage").gameObject.SetActive(false);
                    ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/UnitImage").gameObject.SetActive(true);
                }
                ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                // Slots past the end of CurrentLoungeProductList are hidden along with both
                // images, so a shorter list leaves no stale entries from an earlier visit.
                ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/ShipImage").gameObject.SetActive(false);
                ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString() + "/UnitImage").gameObject.SetActive(false);
                ButtonMng.Lounge_UI.transform.FindChild("Scroll View/" + i.ToString()).gameObject.SetActive(false);
            }
        }

        ButtonMng.Station_UI.SetActive(false);
        ButtonMng.Lounge_UI.SetActive(true);

        if (!ConvertCheck_Lounge)
        {
            XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.Lounge_UI);
            // StatFrame is hidden only on the first opening, together with the one-time text
            // conversion.
            ButtonMng.Lounge_UI.transform.FindChild("StatFrame").gameObject.SetActive(false);
			ConvertCheck_Lounge = true;
        }
    }

    public void ServiceCenterSetting()                              // 우주정거장 서비스센터
    {
        ButtonMng.CurrentBackUI = "Service";
		if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
		{
        	ButtonMng.ServiceCenter_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = CurrentStation.ServiceStartDialogue[Random.Range(0, 2)];
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
		{
        	ButtonMng.ServiceCenter_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = CurrentStation.ServiceStartDialogue_Eng[Random.Range(0, 2)];	
		}

        GameObject tmpSObj;
        // j counts filled slots across both loops, so damaged units take the slots right after the
        // damaged ships.
        int j = 0;

        for(int i=0; i<XmlSaveLoad.Game_Data.ShipInfo.Count; i++)
        {
            // Only ships whose current health is below maximum get a slot; fully repaired ships
            // are skipped.
            if (XmlSaveLoad.Game_Data.ShipInfo[i].ShipCurrentHealth < XmlSaveLoad.Game_Data.ShipInfo[i].ShipMaxHealth)
            {
                Transform TmpTransform;
                // An existing child at position j is reused, and a ServiceSlot prefab is created
                // only when j reaches the current child count.
                if (j < ButtonMng.ServiceCenter_UI.transform.FindChild("Scroll View").childCount)
                    TmpTransform = ButtonMng.ServiceCenter_UI.transform.FindChild("Scroll View").GetChild(j);
                else
                {
                    tmpSObj = Instantiate(Resources.Load("Prefab/Bridge/UIModel/ServiceSlot"), Vector3.zero, Quaternion.identity) as GameObject;
                    TmpTransform = tmpSObj.transform;
                    TmpTransform.parent = ButtonMng.ServiceCenter_UI.transform.FindChild("Scroll View");
                    TmpTransform.localScale = Vector3.one;
                    // New slots are placed 270 units apart starting at -270: j = 0 gives x = -270
                    // and j = 3 gives x = 540.
                    TmpTransform.localPosition = new Vector3(270 * j - 270, 0, 0);
                }
                TmpTransform.FindChild("ShipImage").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.ShipInfo[i].ShipIndex;
                TmpTransform.FindChild("ShipImage").gameObject.SetActive(true);
                TmpTransform.FindChild("UnitImage").gameObject.SetActive(false);
				if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
				{
                	TmpTransform.FindChild("DNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[i].ShipName;		
				}
				else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
				{
                	TmpTransform.FindChild("DNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[i].ShipName_Eng;		
				}
                TmpTransform.FindChild("DHealthLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.ShipInfo[i].ShipCurrentHealth + " / " + XmlSaveLoad.Game_Data.ShipInfo[i].ShipMaxHealth;
                // The slot name stores the ShipInfo index with an "S" prefix (ship 2 becomes
                // "S2"); unit slots use "U" with the UnitInfo index, keeping ships and units
                // apart.
                TmpTransform.name = "S" + i.ToString();
                TmpTransform.gameObject.SetActive(true);
                j++;
            }
        }
        for (int i = 0; i < XmlSaveLoad.Game_Data.UnitInfo.Count; i++)
        {
            if (XmlSaveLoad.Game_Data.UnitInfo[i].UnitCurrentHealth < XmlSaveLoad.Game_Data.UnitInfo[i].UnitMaxHealth)
            {
                Transform TmpTransform;
                if (j < ButtonMng.ServiceCenter_UI.transform.FindChild("Scroll View").childCount)
                    TmpTransform = ButtonMng.ServiceCenter_UI.transform.FindChild("Scroll View").GetChild(j);
                else
                {
                    tmpSObj = Instantiate(Resources.Load("Prefab/Bridge/UIModel/ServiceSlot"), Vector3.zero, Quaternion.identity) as GameObject;
                    TmpTransform = tmpSObj.transform;
                    TmpTransform.parent = ButtonMng.ServiceCenter_UI.transform.FindChild("Scroll View");
                    TmpTransform.localScale = Vector3.one;
                    TmpTransform.localPosition = new Vector3(270 * j - 270, 0, 0);
                }
                TmpTransform.FindChild("UnitImage").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.UnitInfo[i].UnitIndex;
                TmpTransform.FindChild("UnitImage").gameObject.SetActive(true);
                TmpTransform.FindChild("ShipImage").gameObject.SetActive(false);
				if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
				{
                	TmpTransform.FindChild("DNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[i].UnitName;		
				}
				else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
				{
                	TmpTransform.FindChild("DNameLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[i].UnitName_Eng;		
				}
                TmpTransform.FindChild("DHealthLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.UnitInfo[i].UnitCurrentHealth + " / " + XmlSaveLoad.Game_Data.UnitInfo[i].UnitMaxHealth;
                TmpTransform.name = "U" + i.ToString();
                TmpTransform.gameObject.SetActive(true);
                j++;
            }
        }
        // Slots left over from an earlier visit with more damaged entries are hidden instead of
        // destroyed, so they can be reused next time.
        for(int i=j; i<ButtonMng.ServiceCenter_UI.transform.FindChild("Scroll View").childCount; i++)
        {
            ButtonMng.ServiceCenter_UI.transform.FindChild("Scroll View").GetChild(i).gameObject.SetActive(false);
        }
        // The scroll view position is refreshed and the scrollbar reset to 0, so the list reopens
        // at its start.
        ButtonMng.ServiceCenter_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().UpdatePosition();
        ButtonMng.ServiceCenter_UI.transform.FindChild("ScrollBar").GetComponent<UISlider>().value = 0f;
        ButtonMng.Station_UI.SetActive(false);
        ButtonMng.ServiceCenter_UI.SetActive(true);

        if (!ConvertCheck_ServiceCenter)
        {
            XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.ServiceCenter_UI);
            ConvertCheck_ServiceCenter = true;
        }
    }

    void StoreSetting()                                         // 우주정거장 상점
    {
        ButtonMng.CurrentBackUI = "Store";
		if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
		{
        	ButtonMng.Store_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = CurrentStation.StoreStartDialogue[Random.Range(0, 2)];	
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
		{
        	ButtonMng.Store_UI.transform.FindChild("Frame/DLabel").GetComponent<UILabel>().text = CurrentStation.StoreStartDialogue_Eng[Random.Range(0, 2)];	
		}
        // The purchase button is greyed and its label reset to the purchase string each time the
        // store opens.
        ButtonMng.Store_UI.transform.FindChild("Button").GetComponent<UISprite>().color = Color.gray;
        ButtonMng.Store_UI.transform.FindChild("Button/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "SPACESTATION_STORE_BUTTON_PURCHASE");
        // The previously highlighted tray, if any, is greyed before TraySprite is moved to the
        // unit tray, which is then coloured and paired with StoreList(1).
        if (ButtonMng.TraySprite != null)
            ButtonMng.TraySprite.color = Color.gray;
        ButtonMng.TraySprite = ButtonMng.Store_UI.transform.FindChild("UnitBuyTray").GetComponent<UISprite>();
        ButtonMng.TraySprite.color = new Color(1f, 0.75294117647f, 0f);
        StoreList(1);
        ButtonMng.Station_UI.SetActive(false);
        ButtonMng.Store_UI.SetActive(true);

        if(!ConvertCheck_Store)
        {
            // The store text is converted only the first time the panel opens, like the other
            // panels.
            XmlSaveLoad.XmlScript.TextUIConvert(ButtonMng.Store_UI);
            ConvertCheck_Store = true;
        }

    }
    #endregion
}
