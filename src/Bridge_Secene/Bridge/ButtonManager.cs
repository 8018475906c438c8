/*
 * Runs the paid repair, research and treatment panels of the bridge screen for the ship or unit at
 * CurrentSlotNum, all reading and writing the shared save data in XmlSaveLoad.Game_Data. Repair
 * and Cure look up the slot's entry in the Bridge_Medical XML and charge gold and particles equal
 * to a per-ailment factor times the current status. They then zero that status, redraw their panel
 * through ShipRepairButton or UnitCureButton, and refresh the balance display. ShipUpgradeButton
 * fills the research panel's seven icons and clears its details, and UpgradeIconClick later fills
 * those details for the icon picked. UpgradeEnd and CureEnd hide their panels and redraw the info
 * screen for the same slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public partial class Bridge_ButtonManager : MonoBehaviour
{
    /// <summary>
    /// Charges for and clears one ailment of the ship in CurrentSlotNum; Obj is the button that was
    /// pressed, and the name of its parent picks which ailment. On success the repair panel and the
    /// gold and particle display are redrawn; when the player cannot pay, the button turns gray,
    /// the empty sound plays, and nothing is charged or redrawn.
    /// </summary>
    private void Repair(GameObject Obj)
    {
        
        // The medical table is loaded and parsed again on every call, so edits to the
        // Bridge_Medical asset take effect the next time this runs.
        TextAsset XmlgAsset = Resources.Load("XML/Bridge/Bridge_Medical") as TextAsset;
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.LoadXml(XmlgAsset.text);

        // Each InfoMedical entry holds the cost factors for one UnitIndex. Every entry whose
        // UnitIndex matches runs the whole charge-and-refresh block, so a table with two matching
        // entries is processed twice.
        XmlNodeList xmlList = XmlDoc.GetElementsByTagName("InfoMedical");
        foreach (XmlNode node in xmlList)
        {
            string CheckIndex = node["UnitIndex"].InnerText;

            // Ships are matched on ShipIndex against the UnitIndex element, because both ship and
            // unit costs come from the same table.
            if(CheckIndex == XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipIndex)
            {
                // The sixth character of the parent's name is the slot digit, so a parent named
                // "Slot_2" gives '2' and selects case 2. A value outside 1 to 3 matches no case,
                // charges nothing, and still falls through to the redraw below.
                int CheckNum = int.Parse(Obj.transform.parent.name[5].ToString());

                switch(CheckNum)
                {
                    case 1: //Engine
                        // In the tutorial scene the engine repair is charged and cleared without
                        // comparing its cost to the current gold and particles.
                        if (Application.loadedLevelName == "04_Bridge Tutorial")
                        {
                            NGUITools.PlaySound(BridgeMng.ResourcesPurchase, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            // Cost is the factor times the current status. For example, a factor
                            // of 50 with EngineStatus 3 takes 150 gold, and a status of 0 costs
                            // nothing.
                            XmlSaveLoad.Game_Data.Gold -= int.Parse(node["BreakGoldFactor01"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus;
                            XmlSaveLoad.Game_Data.Particles -= int.Parse(node["BreakParticleFactor01"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus;

                            // The entry is copied out, changed and stored back into its slot, so
                            // the zeroed status is written into ShipInfo itself.
                            ShipInfomation Info = XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum];
                            Info.EngineStatus = 0;
                            XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum] = Info;  
                        }
                        else if (XmlSaveLoad.Game_Data.Gold >= int.Parse(node["BreakGoldFactor01"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus
                            && XmlSaveLoad.Game_Data.Particles >= int.Parse(node["BreakParticleFactor01"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus)
                        {                            
                            NGUITools.PlaySound(BridgeMng.ResourcesPurchase, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            XmlSaveLoad.Game_Data.Gold -= int.Parse(node["BreakGoldFactor01"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus;
                            XmlSaveLoad.Game_Data.Particles -= int.Parse(node["BreakParticleFactor01"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].EngineStatus;

                            ShipInfomation Info = XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum];
                            Info.EngineStatus = 0;
                            XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum] = Info;
                        }
                        else
                        {
                            Obj.GetComponent<UISprite>().color = Color.gray;
                            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            // Returning here skips the panel redraw, so the gray tint set just
                            // above stays visible on the button.
                            return;
                        }
                        break;
                    case 2: // Generator
                        // The generator case follows the engine pattern, using the 02 factors and
                        // GeneratorStatus, with no tutorial exception.
                        if (XmlSaveLoad.Game_Data.Gold >= int.Parse(node["BreakGoldFactor02"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorStatus
                            && XmlSaveLoad.Game_Data.Particles >= int.Parse(node["BreakParticleFactor02"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorStatus)
                        {                            
                            NGUITools.PlaySound(BridgeMng.ResourcesPurchase, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            XmlSaveLoad.Game_Data.Gold -= int.Parse(node["BreakGoldFactor02"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorStatus;
                            XmlSaveLoad.Game_Data.Particles -= int.Parse(node["BreakParticleFactor02"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].GeneratorStatus;

                            ShipInfomation Info = XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum];
                            Info.GeneratorStatus = 0;
                            XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum] = Info;
                        }
                        else
                        {
                            Obj.GetComponent<UISprite>().color = Color.gray;
                            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            return;
                        }
                        break;
                    case 3: // Crack
                        // The crack case uses the 03 factors and CrackStatus.
                        if (XmlSaveLoad.Game_Data.Gold >= int.Parse(node["BreakGoldFactor03"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackStatus
                            && XmlSaveLoad.Game_Data.Particles >= int.Parse(node["BreakParticleFactor03"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackStatus)
                        {                            
                            NGUITools.PlaySound(BridgeMng.ResourcesPurchase, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            XmlSaveLoad.Game_Data.Gold -= int.Parse(node["BreakGoldFactor03"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackStatus;
                            XmlSaveLoad.Game_Data.Particles -= int.Parse(node["BreakParticleFactor03"].InnerText) * XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].CrackStatus;

                            ShipInfomation Info = XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum];
                            Info.CrackStatus = 0;
                            XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum] = Info;
                        }
                        else
                        {
                            Obj.GetComponent<UISprite>().color = Color.gray;
                            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            return;
                        }
                        break;
                }
                // The panel is redrawn only after a successful charge or an unmatched slot digit,
                // so it shows the new zero status and the new costs.
                ShipRepairButton();
                BridgeMng.GoldParticleRefresh();
            }
        }
    }

    #region 기체연구
    /// <summary>
    /// Opens the research panel for the ship in CurrentSlotNum. Up to seven of its ShipResearch
    /// entries are shown as icons, green when complete and gray otherwise, and any unused icon
    /// slots are hidden. The confirm button and detail labels are cleared until UpgradeIconClick
    /// picks an entry.
    /// </summary>
    private void ShipUpgradeButton()
    {
        CurrentBackUI = "ShipUpgrade";       

        ShipInfomation Info = XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum];

        List<ResearchInfo> ResearchInfo = Info.ShipResearch;
        // There are exactly seven icon objects, so research entries past the seventh are never
        // shown.
        for (int i = 0; i < 7; i++)
        {
            // The icon path is zero-padded to two digits: when i is 0 it looks up
            // "TraningBG/01_ResearchIcon". UpgradeIconClick relies on this prefix to get the index
            // back.
            Transform iconObj = ShipUpgrade_UI.transform.FindChild("TraningBG/" + (i + 1).ToString("00") + "_ResearchIcon");
            if (i < ResearchInfo.Count)
            {
                iconObj.GetComponent<UISprite>().color = Color.white;
                // The research's ResearchIndex string is used directly as the sprite name in the
                // icon's atlas.
                iconObj.FindChild("Icon").GetComponent<UISprite>().spriteName = ResearchInfo[i].ResearchIndex;
                if (ResearchInfo[i].ResearchCompleteCheck)
                {
                    iconObj.FindChild("Icon").GetComponent<UISprite>().color = GreenColor;
                }
                else
                {
                    iconObj.FindChild("Icon").GetComponent<UISprite>().color = Color.gray;
                }
                iconObj.gameObject.SetActive(true);
            }
            else
            {
                iconObj.gameObject.SetActive(false);
            }
        }

        // The confirm button stays hidden until an icon is clicked, because until then there is no
        // research for it to act on.
        ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").gameObject.SetActive(false);

        // All detail labels are blanked so nothing from an earlier selection or an earlier ship
        // stays on screen.
        string Space = string.Empty;
        ShipUpgrade_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchNameLabel").GetComponent<UILabel>().text = Space;
        ShipUpgrade_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchDesLabel").GetComponent<UILabel>().text = Space;

        ShipUpgrade_UI.transform.FindChild("TraningBG/WarpFrame/DLabel").GetComponent<UILabel>().text = Space;
        ShipUpgrade_UI.transform.FindChild("TraningBG/ParticleFrame/DLabel").GetComponent<UILabel>().text = Space;
        ShipUpgrade_UI.transform.FindChild("TraningBG/GoldFrame/DLabel").GetComponent<UILabel>().text = Space;
        BridgeMng.GoldParticleRefresh();
        ShipUpgrade_UI.SetActive(true);

        // The panel's text is converted once per BridgeMng, and the flag stops later openings from
        // converting it again.
        if (!BridgeMng.ConvertCheck_ShipUpgrade)
        {
            XmlSaveLoad.XmlScript.TextUIConvert(ShipUpgrade_UI);
            BridgeMng.ConvertCheck_ShipUpgrade = true;
        }
    }

    /// <summary>
    /// Shows the details of the research whose icon was clicked and sets the confirm button's color
    /// and caption to match its state. Obj.name must begin with the two-digit slot number that
    /// ShipUpgradeButton's icon paths use.
    /// </summary>
    private void UpgradeIconClick(GameObject Obj)
    {
        List<ResearchInfo> ResearchInfo = XmlSaveLoad.Game_Data.ShipInfo[CurrentSlotNum].ShipResearch;

        // "03_ResearchIcon" gives 3 - 1 = 2, the index into ShipResearch. Only icons that
        // ShipUpgradeButton made active can be clicked, so the index stays below the list's Count.
        int num = int.Parse(Obj.name.Substring(0, 2)) - 1;

        // The previous highlight is reset to white before the new icon is tinted green, so only
        // one icon looks selected at a time.
        if (CurrentResearchSlot != null)
        {
            CurrentResearchSlot.color = Color.white;
        }

        CurrentResearchSlot = Obj.GetComponent<UISprite>();
        CurrentResearchSlot.color = GreenColor;

        ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").gameObject.SetActive(true);
        // The checks run in priority order: already complete, already running, three or more
        // researches in progress, not enough gold or particles, and finally available. Only the
        // first match sets the button, and it uses ConvertString entries 0 to 4 in that same
        // order.
        if (ResearchInfo[num].ResearchCompleteCheck)
        {
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = Color.gray;
            // TweenColor.from is set to the same color so that the button's tween starts from the
            // state color and does not flash back to an older one.
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = Color.gray;
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[0];
        }
        else if (ResearchInfo[num].ResearchCheck)
        {
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = Color.red;
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = Color.red;
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[1];
        }
        else if(XmlSaveLoad.Game_Data.CurrentResearchingList.Count >= 3)
        {
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = Color.gray;
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = Color.gray;
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[2];
        }
        else if(XmlSaveLoad.Game_Data.Gold < ResearchInfo[num].RequireGold || XmlSaveLoad.Game_Data.Particles < ResearchInfo[num].RequireParticle)
        {
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = Color.gray;
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = Color.gray;
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[3];
        }
        else
        {
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<UISprite>().color = GreenColor;
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton").GetComponent<TweenColor>().from = GreenColor;
            ShipUpgrade_UI.transform.FindChild("TraningBG/ConfirmButton/DLabel").GetComponent<UILabel>().text = BridgeMng.ConvertString[4];
        }

        // The name label is set only for "Kor" or "Eng". Any other language value leaves the label
        // as it was, which is blank after ShipUpgradeButton or the previous name after an earlier
        // click.
        if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
        {
            ShipUpgrade_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchNameLabel").GetComponent<UILabel>().text = ResearchInfo[num].ResearchName;
        }
        else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
        {
            ShipUpgrade_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchNameLabel").GetComponent<UILabel>().text = ResearchInfo[num].ResearchName_Eng;
        }

        ShipUpgrade_UI.transform.FindChild("TraningBG/DescriptionFrame/DResearchDesLabel").GetComponent<UILabel>().text = ResearchDescriptionConvert(ResearchInfo[num]);

        // The "n0" format shows whole numbers with the current culture's group separators, so
        // 12000 shows as "12,000" under an English culture.
        ShipUpgrade_UI.transform.FindChild("TraningBG/ParticleFrame/DLabel").GetComponent<UILabel>().text = ResearchInfo[num].RequireParticle.ToString("n0");
        ShipUpgrade_UI.transform.FindChild("TraningBG/GoldFrame/DLabel").GetComponent<UILabel>().text = ResearchInfo[num].RequireGold.ToString("n0");
        ShipUpgrade_UI.transform.FindChild("TraningBG/WarpFrame/DLabel").GetComponent<UILabel>().text = ResearchInfo[num].RequireWarpCount.ToString("n0");

    }

    /// <summary>
    /// Closes the research panel and redraws the ship info screen for the same slot, so that
    /// research changes show there.
    /// </summary>
    private void UpgradeEnd()
    {
        CurrentBackUI = "ShipInfo";
        BridgeMng.ShipInfomationSetting(CurrentSlotNum);
        ShipUpgrade_UI.SetActive(false);
    }
    #endregion

    #region 병사치료
    /// <summary>
    /// Opens the treatment panel for the unit in CurrentSlotNum. For each of its three ailment
    /// slots it shows how far the ailment has progressed, the gold and particle cost of curing it,
    /// and whether the cure button can be used. Cure calls this again after each treatment to
    /// redraw it.
    /// </summary>
    private void UnitCureButton()
    {
        CurrentBackUI = "UnitCure";

        // This uses the same Bridge_Medical table and cost rule as ship repair, but it is matched
        // against UnitInfo's UnitIndex.
        TextAsset XmlgAsset = Resources.Load("XML/Bridge/Bridge_Medical") as TextAsset;
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.LoadXml(XmlgAsset.text);

        XmlNodeList xmlList = XmlDoc.GetElementsByTagName("InfoMedical");
        foreach (XmlNode node in xmlList)
        {
            string CheckIndex = node["UnitIndex"].InnerText;
            if (CheckIndex == XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitIndex)
            {
                // i is 1, 2 or 3 and gives the slot names "Slot_1" to "Slot_3". Cure later reads
                // that digit back from the button's parent name.
                for(int i = 1; i <= 3; i++)
                {
                    int Gold = 0;
                    int Particle = 0;

                    if (i == 1) // 공황
                    {
                        // Panic cost is factor times PanicStatus, so a factor of 20 with
                        // PanicStatus 2 costs 40 gold.
                        Gold = int.Parse(node["BreakGoldFactor01"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicStatus;
                        Particle = int.Parse(node["BreakParticleFactor01"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicStatus;

                        UISprite ExStatus = UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/IconBG/Status").GetComponent<UISprite>();
                        UILabel ExLabel = UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/IconBG/DLabel").GetComponent<UILabel>();

                        // The fill is the fraction of the maximum, and the label shows it as a
                        // rounded percent: a status of 3 out of 4 gives a fill of 0.75 and a label
                        // of "75".
                        ExStatus.fillAmount = (float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicStatus / (float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicMaxStatus;
                        ExLabel.text = Mathf.RoundToInt((float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicStatus / (float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicMaxStatus * 100).ToString();
                    }
                    else if (i == 2) // 골절
                    {
                        // The fracture slot uses the 02 factors and FractureStatus against
                        // FractureMaxStatus.
                        Gold = int.Parse(node["BreakGoldFactor02"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureStatus;
                        Particle = int.Parse(node["BreakParticleFactor02"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureStatus;

                        UISprite ExStatus = UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/IconBG/Status").GetComponent<UISprite>();
                        UILabel ExLabel = UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/IconBG/DLabel").GetComponent<UILabel>();

                        ExStatus.fillAmount = (float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureStatus / (float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureMaxStatus;
                        ExLabel.text = Mathf.RoundToInt((float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureStatus / (float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureMaxStatus * 100).ToString();
                    }
                    else if (i == 3) // 출혈
                    {
                        // The bleed slot uses the 03 factors and BleedStatus against
                        // BleedMaxStatus.
                        Gold = int.Parse(node["BreakGoldFactor03"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedStatus;
                        Particle = int.Parse(node["BreakParticleFactor03"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedStatus;

                        UISprite ExStatus = UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/IconBG/Status").GetComponent<UISprite>();
                        UILabel ExLabel = UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/IconBG/DLabel").GetComponent<UILabel>();

                        ExStatus.fillAmount = (float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedStatus / (float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedMaxStatus;
                        ExLabel.text = Mathf.RoundToInt((float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedStatus / (float)XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedMaxStatus * 100).ToString();
                    }

                    UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/GoldFrame/DLabel").GetComponent<UILabel>().text = Gold.ToString("n0");
                    UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/ParticleFrame/DLabel").GetComponent<UILabel>().text = Particle.ToString("n0");

                    // The button is grayed when either balance is short or the gold cost is 0. A
                    // zero status always gives a zero cost, so the button is also gray when there
                    // is nothing to cure.
                    if (XmlSaveLoad.Game_Data.Gold < Gold || XmlSaveLoad.Game_Data.Particles < Particle || Gold == 0)
                    {
                        UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/CureButton").GetComponent<UISprite>().color = Color.gray;
                        UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/CureButton").GetComponent<TweenColor>().from = Color.gray;
                    }
                    else
                    {
                        UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/CureButton").GetComponent<UISprite>().color = GreenColor;
                        UnitCure_UI.transform.FindChild("Slot_" + i.ToString() + "/CureButton").GetComponent<TweenColor>().from = GreenColor;
                    }
                }
            }
        }

        // The panel is activated after its slots are filled, so the first frame it shows already
        // has current values.
        UnitCure_UI.SetActive(true);
        // As with the research panel, a BridgeMng flag makes sure the text conversion runs only
        // the first time the panel opens.
        if (!BridgeMng.ConvertCheck_UnitCure)
        {
            XmlSaveLoad.XmlScript.TextUIConvert(UnitCure_UI);
            BridgeMng.ConvertCheck_UnitCure = true;
        }
    }

    /// <summary>
    /// Closes the treatment panel and redraws the unit info screen for the same slot, so that
    /// cleared ailments show there.
    /// </summary>
    private void CureEnd()
    {
        CurrentBackUI = "UnitInfo";
        BridgeMng.UnitInfomationSetting(CurrentSlotNum);
        UnitCure_UI.SetActive(false);
    }

    /// <summary>
    /// Treats one ailment of the unit in CurrentSlotNum. The sixth character of the button's parent
    /// name ("Slot_1" to "Slot_3") selects panic, fracture or bleeding. On success the cost is
    /// charged, the status is zeroed, and the panel and balances are redrawn.
    /// </summary>
    private void Cure(GameObject Obj)
    {       
        TextAsset XmlgAsset = Resources.Load("XML/Bridge/Bridge_Medical") as TextAsset;
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.LoadXml(XmlgAsset.text);

        XmlNodeList xmlList = XmlDoc.GetElementsByTagName("InfoMedical");
        foreach (XmlNode node in xmlList)
        {
            string CheckIndex = node["UnitIndex"].InnerText;

            if (CheckIndex == XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].UnitIndex)
            {
                // For the parent "Slot_3" this reads '3' and selects the bleed case. A digit
                // outside 1 to 3 matches no case and goes straight to the redraw.
                int CheckNum = int.Parse(Obj.transform.parent.name[5].ToString());

                switch (CheckNum)
                {
                    case 1: //공황
                        // A status of 0 means there is nothing to treat, so the press is turned
                        // down before any cost is worked out, with the same gray tint and empty
                        // sound as a shortfall.
                        if (XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicStatus == 0)
                        {
                            Obj.GetComponent<UISprite>().color = Color.gray;
                            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            return;
                        }

                        // The cost check uses <=, so a cost equal to the balance is allowed and
                        // leaves that balance at 0.
                        if (int.Parse(node["BreakGoldFactor01"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicStatus <= XmlSaveLoad.Game_Data.Gold
                            && int.Parse(node["BreakParticleFactor01"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicStatus <= XmlSaveLoad.Game_Data.Particles)
                        {
                            NGUITools.PlaySound(BridgeMng.ResourcesPurchase, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            XmlSaveLoad.Game_Data.Gold -= int.Parse(node["BreakGoldFactor01"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicStatus;
                            XmlSaveLoad.Game_Data.Particles -= int.Parse(node["BreakParticleFactor01"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].PanicStatus;

                            // The unit entry is copied, its PanicStatus set to 0, and it is stored
                            // back into UnitInfo so the cleared status persists in Game_Data.
                            UnitInfomation Info = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum];
                            Info.PanicStatus = 0;
                            XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum] = Info;
                        }
                        else
                        {
                            Obj.GetComponent<UISprite>().color = Color.gray;
                            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            return;
                        }
                        break;
                    // Fracture follows the same steps as panic, using the 02 factors and
                    // FractureStatus.
                    case 2: // 골절
                        if (XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureStatus == 0)
                        {
                            Obj.GetComponent<UISprite>().color = Color.gray;
                            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            return;
                        }

                        if (int.Parse(node["BreakGoldFactor02"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureStatus <= XmlSaveLoad.Game_Data.Gold
                            && int.Parse(node["BreakParticleFactor02"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureStatus <= XmlSaveLoad.Game_Data.Particles)
                        {
                            NGUITools.PlaySound(BridgeMng.ResourcesPurchase, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            XmlSaveLoad.Game_Data.Gold -= int.Parse(node["BreakGoldFactor02"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureStatus;
                            XmlSaveLoad.Game_Data.Particles -= int.Parse(node["BreakParticleFactor02"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].FractureStatus;

                            UnitInfomation Info = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum];
                            Info.FractureStatus = 0;
                            XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum] = Info;
                        }
                        else
                        {
                            Obj.GetComponent<UISprite>().color = Color.gray;
                            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            return;
                        }
                        break;
                    // Bleed uses the 03 factors and BleedStatus.
                    case 3: // 출혈
                        if (XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedStatus == 0)
                        {
                            Obj.GetComponent<UISprite>().color = Color.gray;
                            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            return;
                        }

                        if (int.Parse(node["BreakGoldFactor03"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedStatus <= XmlSaveLoad.Game_Data.Gold
                            && int.Parse(node["BreakParticleFactor03"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedStatus <= XmlSaveLoad.Game_Data.Particles)
                        {
                            NGUITools.PlaySound(BridgeMng.ResourcesPurchase, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            XmlSaveLoad.Game_Data.Gold -= int.Parse(node["BreakGoldFactor03"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedStatus;
                            XmlSaveLoad.Game_Data.Particles -= int.Parse(node["BreakParticleFactor03"].InnerText) * XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum].BleedStatus;

                            UnitInfomation Info = XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum];
                            Info.BleedStatus = 0;
                            XmlSaveLoad.Game_Data.UnitInfo[CurrentSlotNum] = Info;                            
                        }
                        else
                        {
                            Obj.GetComponent<UISprite>().color = Color.gray;
                            NGUITools.PlaySound(BridgeMng.ResourcesEmpty, XmlSaveLoad.Status_Data.EffectSoundVolume);
                            return;
                        }
                        break;
                }
                // Redrawing through UnitCureButton recomputes every slot with the new balances, so
                // the other cure buttons also turn gray if the player can no longer pay for them.
                UnitCureButton();
                BridgeMng.GoldParticleRefresh();
            }
        }
    }
    #endregion
}
