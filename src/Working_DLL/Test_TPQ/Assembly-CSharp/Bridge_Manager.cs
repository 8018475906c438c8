/*
 * Advances the game by one warp: it picks the events offered at the next choice, ticks active
 * research down, and applies per-warp equipment effects to every ship. EventChoice first bumps the
 * warp counter and calls RewardUpdate, then either forces the end-of-game event or sizes
 * CurrentChoiceEvent by a roll against CurrentEventRate.LevelEventRate and fills it from
 * SpaceEventList. Space-station visits, a pending NextEventIndex and the out-of-distance end event
 * can then overwrite slots, and the result is stored in Game_Data.CurrentEvent. Because SpaceEvent
 * and Researching entries are copied, edited and assigned back, each change to a list element is
 * written back before it is read again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Bridge_Manager : MonoBehaviour
{
	/// <summary>
	/// Lazily built map from the two-character research type code to a switch case: "01" goes to
	/// case 0 (unit skill) and "02" to case 1 (ship research).
	/// </summary>
	private static Dictionary<string, int> agh;
	public void EventChoice()
	{
		// The warp count is incremented before the game-end branch, so a forced end event still
		// counts as a warp and still runs RewardUpdate.
		XmlSaveLoad.Game_Data.CurrentWarpCount++;
		RewardUpdate();
		// Roll in 0..99 that decides how many choices are offered below.
		int index = UnityEngine.Random.Range(0, 100);
		// When the game is over, the only choice is the event with index "821810101", the dialogue
		// UI is opened at once and the rest of the method is skipped.
		if (XmlSaveLoad.GameEndCheck)
		{
			CurrentChoiceEvent = new SpaceEvent[1];
			for (int i = 0; i < SpaceEventList.Count; i++)
			{
				if (SpaceEventList[i].Index == "821810101")
				{
					CurrentChoiceEvent[0] = SpaceEventList[i];
					FinalChoiceEvent = CurrentChoiceEvent[0];
					break;
				}
			}
			ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine").gameObject.SetActive(false);
			ButtonMng.Event_Dialogue_UI.SetActive(true);
			ButtonMng.WarpBasic_UI.SetActive(false);
			ScriptLoad(true, 0);
			return;
		}
		// Choice count from the roll: with LevelEventRate {50, 30}, a roll of 42 gives 1 choice,
		// 65 gives 2 and 90 gives 3.
		if (index < CurrentEventRate.LevelEventRate[0])
		{
			CurrentChoiceEvent = new SpaceEvent[1];
		}
		if (index >= CurrentEventRate.LevelEventRate[0] && index < CurrentEventRate.LevelEventRate[0] + CurrentEventRate.LevelEventRate[1])
		{
			CurrentChoiceEvent = new SpaceEvent[2];
		}
		if (index >= CurrentEventRate.LevelEventRate[0] + CurrentEventRate.LevelEventRate[1])
		{
			// At exactly 425 remaining parsecs the third band offers 2 choices instead of 3.
			if (XmlSaveLoad.Game_Data.CurrentRemainParsec == 425)
			{
				CurrentChoiceEvent = new SpaceEvent[2];
			}
			else
			{
				CurrentChoiceEvent = new SpaceEvent[3];
			}
		}
		index = 0;
		while (index < CurrentChoiceEvent.Length)
		{
			int pick = 0;
			SpaceEvent spaceEvent = default(SpaceEvent);
			while (true)
			{
				// Random.Range with int bounds excludes the upper bound, so the pick lies in
				// 10..Count-1 and the first ten list entries are never drawn here.
				pick = UnityEngine.Random.Range(10, SpaceEventList.Count);
				// Each of these three events can be offered once: the first draw only sets its
				// flag, and any later draw sets its EventLimit to 0 in the list, so this and every
				// later draw reject it.
				if (SpaceEventList[pick].Index == "840010101")
				{
					if (!XmlSaveLoad.Game_Data.CatrinGetCheck)
					{
						XmlSaveLoad.Game_Data.CatrinGetCheck = true;
					}
					else
					{
						spaceEvent = SpaceEventList[pick];
						spaceEvent.EventLimit = 0;
						SpaceEventList[pick] = spaceEvent;
					}
				}
				else if (SpaceEventList[pick].Index == "840010102")
				{
					if (!XmlSaveLoad.Game_Data.LaceyGetCheck)
					{
						XmlSaveLoad.Game_Data.LaceyGetCheck = true;
					}
					else
					{
						spaceEvent = SpaceEventList[pick];
						spaceEvent.EventLimit = 0;
						SpaceEventList[pick] = spaceEvent;
					}
				}
				else if (SpaceEventList[pick].Index == "840010103")
				{
					if (!XmlSaveLoad.Game_Data.CloraGetCheck)
					{
						XmlSaveLoad.Game_Data.CloraGetCheck = true;
					}
					else
					{
						spaceEvent = SpaceEventList[pick];
						spaceEvent.EventLimit = 0;
						SpaceEventList[pick] = spaceEvent;
					}
				}
				CurrentChoiceEvent[index] = SpaceEventList[pick];
				// Redraws until the drawn entry has EventLimit above 0, so the loop ends only once
				// such an entry is drawn; one event may fill several slots while its limit allows.
				if (CurrentChoiceEvent[index].EventLimit > 0)
				{
					break;
				}
			}
			// The limit is decremented both in the list and in the offered copy, because both are
			// separate struct values.
			spaceEvent = SpaceEventList[pick];
			spaceEvent.EventLimit--;
			SpaceEventList[pick] = spaceEvent;
			CurrentChoiceEvent[index].EventLimit--;
			CurrentChoiceEvent[index].ParsecResult = UnityEngine.Random.Range(CurrentChoiceEvent[index].MinForwardParsec, CurrentChoiceEvent[index].MaxForwardParsec);
			// Keeps the remaining distance from going negative: with 30 parsecs left and a roll of
			// -45, ParsecResult becomes -30.
			if (CurrentChoiceEvent[index].ParsecResult + XmlSaveLoad.Game_Data.CurrentRemainParsec < 0)
			{
				CurrentChoiceEvent[index].ParsecResult = -XmlSaveLoad.Game_Data.CurrentRemainParsec;
			}
			// With BasicRewardRate 70, rolls 70..99 (30% of them) swap the basic reward for
			// RewardInfo "100000".
			if (UnityEngine.Random.Range(0, 100) >= CurrentChoiceEvent[index].BasicRewardRate)
			{
				CurrentChoiceEvent[index].BasicRewardIndex = new RewardInfo("100000", Languageelem);
			}
			index++;
		}
		// Every SpaceStationWarpCount-th warp (e.g. 5, 10, 15 when it is 5) puts the station event
		// in slot 0, and a pending NextEventIndex goes to slot 1.
		if (XmlSaveLoad.Game_Data.CurrentWarpCount % CurrentEventRate.SpaceStationWarpCount == 0)
		{
			if (XmlSaveLoad.Game_Data.NextEventIndex != "0")
			{
				if (CurrentChoiceEvent.Length == 1)
				{
					// A new two-slot array drops the earlier pick, which is fine because slot 0 is
					// overwritten by the station just below.
					CurrentChoiceEvent = new SpaceEvent[2];
				}
				for (index = 0; index < SpaceEventList.Count; index++)
				{
					if (SpaceEventList[index].Index == XmlSaveLoad.Game_Data.NextEventIndex)
					{
						CurrentChoiceEvent[1] = SpaceEventList[index];
						CurrentChoiceEvent[1].ParsecResult = UnityEngine.Random.Range(CurrentChoiceEvent[1].MinForwardParsec, CurrentChoiceEvent[1].MaxForwardParsec);
						if (CurrentChoiceEvent[1].ParsecResult + XmlSaveLoad.Game_Data.CurrentRemainParsec < 0)
						{
							CurrentChoiceEvent[1].ParsecResult = -XmlSaveLoad.Game_Data.CurrentRemainParsec;
						}
						if (UnityEngine.Random.Range(0, 100) >= CurrentChoiceEvent[1].BasicRewardRate)
						{
							CurrentChoiceEvent[1].BasicRewardIndex = new RewardInfo("100000", Languageelem);
						}
						break;
					}
				}
				// Clearing NextEventIndex to "0" means the pending event is offered on one warp
				// only.
				XmlSaveLoad.Game_Data.NextEventIndex = "0";
			}
			for (index = 0; index < SpaceEventList.Count; index++)
			{
				if (SpaceEventList[index].Index == CurrentEventRate.SpaceStationIndex)
				{
					// The station event gets a distance roll and the same clamp but no
					// basic-reward roll.
					CurrentChoiceEvent[0] = SpaceEventList[index];
					CurrentChoiceEvent[0].ParsecResult = UnityEngine.Random.Range(CurrentChoiceEvent[0].MinForwardParsec, CurrentChoiceEvent[0].MaxForwardParsec);
					if (CurrentChoiceEvent[0].ParsecResult + XmlSaveLoad.Game_Data.CurrentRemainParsec < 0)
					{
						CurrentChoiceEvent[0].ParsecResult = -XmlSaveLoad.Game_Data.CurrentRemainParsec;
					}
					break;
				}
			}
		}
		else if (XmlSaveLoad.Game_Data.NextEventIndex != "0")
		{
			// Off a station warp, a pending event replaces whatever was drawn in slot 0.
			for (index = 0; index < SpaceEventList.Count; index++)
			{
				if (SpaceEventList[index].Index == XmlSaveLoad.Game_Data.NextEventIndex)
				{
					CurrentChoiceEvent[0] = SpaceEventList[index];
					CurrentChoiceEvent[0].ParsecResult = UnityEngine.Random.Range(CurrentChoiceEvent[0].MinForwardParsec, CurrentChoiceEvent[0].MaxForwardParsec);
					if (CurrentChoiceEvent[0].ParsecResult + XmlSaveLoad.Game_Data.CurrentRemainParsec < 0)
					{
						CurrentChoiceEvent[0].ParsecResult = -XmlSaveLoad.Game_Data.CurrentRemainParsec;
					}
					if (UnityEngine.Random.Range(0, 100) >= CurrentChoiceEvent[0].BasicRewardRate)
					{
						CurrentChoiceEvent[0].BasicRewardIndex = new RewardInfo("100000", Languageelem);
					}
					break;
				}
			}
			XmlSaveLoad.Game_Data.NextEventIndex = "0";
		}
		// Outside infinity mode, once no distance remains, all choices are replaced by the single
		// EventEndIndex event, which gets no distance or reward roll.
		if (!XmlSaveLoad.InfinityModeCheck && XmlSaveLoad.Game_Data.CurrentRemainParsec <= 0)
		{
			CurrentChoiceEvent = new SpaceEvent[1];
			for (index = 0; index < SpaceEventList.Count; index++)
			{
				if (SpaceEventList[index].Index == CurrentEventRate.EventEndIndex)
				{
					CurrentChoiceEvent[0] = SpaceEventList[index];
					break;
				}
			}
		}
		XmlSaveLoad.Game_Data.CurrentEvent = CurrentChoiceEvent;
		// Saved so the number of completed projects can be shown after removal.
		int previousResearchCount = XmlSaveLoad.Game_Data.CurrentResearchingList.Count;
		int iconSlot = 0;
		// At most three research projects are processed, and each one advances by one warp.
		for (int j = 0; j < 3; j++)
		{
			if (j < XmlSaveLoad.Game_Data.CurrentResearchingList.Count)
			{
				Researching researching = XmlSaveLoad.Game_Data.CurrentResearchingList[j];
				researching.RequireWarpCount--;
				XmlSaveLoad.Game_Data.CurrentResearchingList[j] = researching;
				if (XmlSaveLoad.Game_Data.CurrentResearchingList[j].RequireWarpCount <= 0)
				{
					// Characters 1-2 of ResearchIndex choose the type; Substring never returns
					// null, so this check always passes, and codes other than "01" and "02" apply
					// nothing but are still counted below.
					string typeCode = XmlSaveLoad.Game_Data.CurrentResearchingList[j].ResearchIndex.Substring(1, 2);
					if (typeCode != null)
					{
						int typeId;
						if (agh == null)
						{
							Dictionary<string, int> dictionary = new Dictionary<string, int>(2);
							dictionary.Add("01", 0);
							dictionary.Add("02", 1);
							agh = dictionary;
						}
						if (agh.TryGetValue(typeCode, out typeId))
						{
							switch (typeId)
							{
							case 0:
							{
								ResearchInfo research = XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum].UnitSkillList[XmlSaveLoad.Game_Data.CurrentResearchingList[j].ListSlotNumber];
								research.ResearchCompleteCheck = true;
								research.ResearchCheck = false;
								XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum].UnitSkillList[XmlSaveLoad.Game_Data.CurrentResearchingList[j].ListSlotNumber] = research;
								UnitResearchApply(XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum, XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum].UnitSkillList[XmlSaveLoad.Game_Data.CurrentResearchingList[j].ListSlotNumber]);
								index = 0;
								// Walks the unit's skills while each is complete, and reports the
								// all-skills achievement only if that walk reaches the last one.
								while (index < XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum].UnitSkillList.Count && XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum].UnitSkillList[index].ResearchCompleteCheck)
								{
									if (index == XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum].UnitSkillList.Count - 1 && Platform_Manager.PM != null)
									{
										Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_ALL_UNIT_SKILLS");
									}
									index++;
								}
								break;
							}
							case 1:
							{
								ResearchInfo research = XmlSaveLoad.Game_Data.ShipInfo[XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum].ShipResearch[XmlSaveLoad.Game_Data.CurrentResearchingList[j].ListSlotNumber];
								research.ResearchCompleteCheck = true;
								research.ResearchCheck = false;
								XmlSaveLoad.Game_Data.ShipInfo[XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum].ShipResearch[XmlSaveLoad.Game_Data.CurrentResearchingList[j].ListSlotNumber] = research;
								ShipResearchApply(XmlSaveLoad.Game_Data.CurrentResearchingList[j].UnitNum, XmlSaveLoad.Game_Data.CurrentResearchingList[j].ListSlotNumber);
								break;
							}
							}
						}
					}
					// The first-research achievement is reported on every completion and the
					// twenty-research one on every completion from the 20th on.
					XmlSaveLoad.Game_Data.ResearchCount++;
					if (Platform_Manager.PM != null)
					{
						Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_FIRST_RESEARCH");
						if (XmlSaveLoad.Game_Data.ResearchCount >= 20)
						{
							Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_TWENTY_RESEARCH");
						}
					}
					// Completed projects fill icons IconList_00, IconList_01 and so on in order of
					// completion, not by their research slot.
					ButtonMng.transform.FindChild("Root UI 99 ResearchComplete/Frame/IconList_" + iconSlot.ToString("00") + "/ResearchIcon").GetComponent<UISprite>().spriteName = XmlSaveLoad.Game_Data.CurrentResearchingList[j].ResearchIndex;
					ButtonMng.transform.FindChild("Root UI 99 ResearchComplete/Frame/IconList_" + iconSlot.ToString("00") + "/DLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.CurrentResearchingList[j].ResearchName + " " + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "BRIDGE_RESEARCH_TEXT_CONTENTS");
					iconSlot++;
				}
			}
			else
			{
				// With one project that completes, IconList_00 is filled and IconList_01 is hidden
				// twice; icons for projects still running are left as they are.
				ButtonMng.transform.FindChild("Root UI 99 ResearchComplete/Frame/IconList_" + iconSlot.ToString("00")).gameObject.SetActive(false);
			}
		}

		// Removing from the end keeps the indices that have not been visited yet valid after
		// RemoveAt.
		for (int j = 2; j >= 0; j--)
		{
			if (j < XmlSaveLoad.Game_Data.CurrentResearchingList.Count)
			{
				if (XmlSaveLoad.Game_Data.CurrentResearchingList[j].RequireWarpCount <= 0)
				{
					XmlSaveLoad.Game_Data.CurrentResearchingList.RemoveAt(j);
				}
			}
		}
		if (previousResearchCount != XmlSaveLoad.Game_Data.CurrentResearchingList.Count)
		{
			ButtonMng.BridgeBasic_UI.transform.FindChild("ResearchCompleteBG").gameObject.SetActive(true);
			UILabel component = ButtonMng.BridgeBasic_UI.transform.FindChild("ResearchCompleteBG/DynamicLabel").GetComponent<UILabel>();
			// Going from 3 projects to 1 shows "2".
			int completedCount = previousResearchCount - XmlSaveLoad.Game_Data.CurrentResearchingList.Count;
			component.text = completedCount.ToString();
		}
		for (int k = 0; k < XmlSaveLoad.Game_Data.ShipInfo.Count; k++)
		{
			ShipInfomation ship = XmlSaveLoad.Game_Data.ShipInfo[k];
			for (int l = 0; l < ship.ShipEquip.Length; l++)
			{
				// Equipment with a zero gold or particle sell price is skipped and has no effects.
				if (ship.ShipEquip[l].SellGoldPrice == 0 || ship.ShipEquip[l].SellParticlePrice == 0)
				{
					continue;
				}
				for (int m = 0; m < ship.ShipEquip[l].ItemEffectCondition.Length; m++)
				{
					switch (ship.ShipEquip[l].ItemEffectCondition[m])
					{
					case "118":
						// Condition "118" lowers engine, generator and crack status by the item
						// value, cast to int and clamped to 0..max.
						ship.EngineStatus = Mathf.Clamp(ship.EngineStatus - (int)ship.ShipEquip[l].Value[m], 0, ship.EngineMaxStatus);
						ship.GeneratorStatus = Mathf.Clamp(ship.GeneratorStatus - (int)ship.ShipEquip[l].Value[m], 0, ship.GeneratorMaxStatus);
						ship.CrackStatus = Mathf.Clamp(ship.CrackStatus - (int)ship.ShipEquip[l].Value[m], 0, ship.CrackMaxStatus);
						break;
					case "119":
						// Condition "119" heals a percentage of max health with integer division:
						// value 10 and max 500 add 50, and the result is clamped to max.
						ship.ShipCurrentHealth += (int)ship.ShipEquip[l].Value[m] * ship.ShipMaxHealth / 100;
						ship.ShipCurrentHealth = Mathf.Clamp(ship.ShipCurrentHealth, 0, ship.ShipMaxHealth);
						break;
					}
				}
			}
			// The modified ship is stored back at index k.
			XmlSaveLoad.Game_Data.ShipInfo[k] = ship;
		}
	}

}
