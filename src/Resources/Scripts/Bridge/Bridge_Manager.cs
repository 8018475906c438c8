/*
 * Shows one pending event reward or penalty in the reward popup, applies it to the saved game
 * state in XmlSaveLoad.Game_Data, and clears it so it is not applied twice. RewardUI checks the
 * pending fields in a fixed order (particles, gold, ships, units, ship damage) and handles only
 * the first non-zero one on each call, so later categories stay pending for a later call. The
 * damage branch can also destroy ships, remap fleet and research references to the remaining
 * ships, and on game over fill in the game-over panel, reset Game_Data and delete the matching
 * save file.
 */
using UnityEngine;

using System;
using System.IO;

public partial class Bridge_Manager : MonoBehaviour {

	public void RewardUI()
	{
		// The label is cleared first because the gold-only branch appends with += rather than
		// assigning, and because branches that match neither language leave the label untouched.
		ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text = string.Empty;

		// Each branch colours the frame and line, shows the frame and zeroes its own pending
		// field. A call with nothing pending still shows Reward_UI at the end.
		if(XmlSaveLoad.Game_Data.RewardParticle != 0)
		{
			UISprite text = ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").GetComponent<UISprite> ();
			Color green = ButtonMng.GreenColor;
			
			ButtonMng.transform.FindChild("Root UI 99 SelectReward/Frame/Line").GetComponent<UISprite>().color = green;
			text.color = green;
			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().color = Color.black;

			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text = XmlSaveLoad.Game_Data.RewardParticle.ToString();

			// When gold is also pending, both are applied together and named in one label. For
			// example, RewardParticle 5 and RewardGold 1200 give "5" followed by the first string,
			// "1,200" (the "n0" format adds culture-dependent group separators), a space and the
			// second string.
			if(XmlSaveLoad.Game_Data.RewardGold != 0)
			{
				XmlSaveLoad.Game_Data.Gold += XmlSaveLoad.Game_Data.RewardGold;
				XmlSaveLoad.Game_Data.Particles += XmlSaveLoad.Game_Data.RewardParticle;

				ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text += XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_06_01") 
					+ XmlSaveLoad.Game_Data.RewardGold.ToString ("n0") + " " + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_06_02");
				// Both fields are zeroed here, so the gold branch below is not reached on a later
				// call for the same reward.
				XmlSaveLoad.Game_Data.RewardParticle = XmlSaveLoad.Game_Data.RewardGold = 0;
			}else
			{
				XmlSaveLoad.Game_Data.Particles += XmlSaveLoad.Game_Data.RewardParticle;
				XmlSaveLoad.Game_Data.RewardParticle = 0;

				ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text += " " + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_02_01");
			}

			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").gameObject.SetActive (true);
		}else if(XmlSaveLoad.Game_Data.RewardGold != 0)
		{
			UISprite text = ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").GetComponent<UISprite> ();
			Color green = ButtonMng.GreenColor;
			
			ButtonMng.transform.FindChild("Root UI 99 SelectReward/Frame/Line").GetComponent<UISprite>().color = green;
			text.color = green;
			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().color = Color.black;

			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text += XmlSaveLoad.Game_Data.RewardGold.ToString ("n0") + " "
			                                 + XmlSaveLoad.XmlScript.StringConvert ("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_01_01");

			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").gameObject.SetActive (true);
			
			XmlSaveLoad.Game_Data.Gold += XmlSaveLoad.Game_Data.RewardGold;
			XmlSaveLoad.Game_Data.RewardGold = 0;

			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").localPosition = Vector3.zero;	
		}else if(XmlSaveLoad.Game_Data.RewardShipIndex.Count != 0)
		{
			UISprite text = ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").GetComponent<UISprite> ();
			Color green = ButtonMng.GreenColor;
			
			ButtonMng.transform.FindChild("Root UI 99 SelectReward/Frame/Line").GetComponent<UISprite>().color = green;
			text.color = green;
			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().color = Color.black;
			
			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").gameObject.SetActive (true);
			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").localPosition = Vector3.zero;
			// Each queued index is turned into a string and passed to the ShipInfomation
			// constructor, then appended to the fleet. ConvertCheck_Fleet is cleared whenever a
			// ship is added.
			for(int i = 0; i < XmlSaveLoad.Game_Data.RewardShipIndex.Count; i++)
			{
				XmlSaveLoad.Game_Data.ShipInfo.Add (new ShipInfomation(XmlSaveLoad.Game_Data.RewardShipIndex[i].ToString()));
				ConvertCheck_Fleet = false;
			}
			
			// The label names only the last ship added, even when several were queued.
			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
			{
				ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text = 
					XmlSaveLoad.Game_Data.ShipInfo[XmlSaveLoad.Game_Data.ShipInfo.Count - 1].ShipName + " " + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_03_01");
			}else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
			{
				ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text = 
					XmlSaveLoad.Game_Data.ShipInfo[XmlSaveLoad.Game_Data.ShipInfo.Count - 1].ShipName_Eng + " " + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_03_01");
			}
			XmlSaveLoad.Game_Data.RewardShipIndex.Clear();

		}else if(XmlSaveLoad.Game_Data.RewardUnitIndex.Count != 0)
		{
			UISprite text = ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").GetComponent<UISprite> ();
			Color green = ButtonMng.GreenColor;
			
			ButtonMng.transform.FindChild("Root UI 99 SelectReward/Frame/Line").GetComponent<UISprite>().color = green;
			text.color = green;
			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().color = Color.black;

			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").gameObject.SetActive (true);
			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").localPosition = Vector3.zero;
			// Does the same as the ship branch for units, appending to UnitInfo and clearing
			// ConvertCheck_Company.
			for(int i = 0; i < XmlSaveLoad.Game_Data.RewardUnitIndex.Count; i++)
			{
				XmlSaveLoad.Game_Data.UnitInfo.Add(new UnitInfomation(XmlSaveLoad.Game_Data.RewardUnitIndex[i].ToString()));
				ConvertCheck_Company = false;
			}

			if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
			{
				ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text = 
					XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.UnitInfo.Count - 1].UnitName + " " + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_04_01");
			}else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
			{
				ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text = 
					XmlSaveLoad.Game_Data.UnitInfo[XmlSaveLoad.Game_Data.UnitInfo.Count - 1].UnitName_Eng + " " + XmlSaveLoad.XmlScript.StringConvert("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_04_01");
			}

			XmlSaveLoad.Game_Data.RewardUnitIndex.Clear();

		}else if(XmlSaveLoad.Game_Data.ShipDamage != 0)
		{
			UISprite text = ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").GetComponent<UISprite> ();
			Color red = Color.red;
			
			ButtonMng.transform.FindChild("Root UI 99 SelectReward/Frame/Line").GetComponent<UISprite>().color = red;
			text.color = red;
			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().color = Color.white;

			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame/Label").GetComponent<UILabel> ().text =
				XmlSaveLoad.XmlScript.StringConvert ("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_05_01") + " " + XmlSaveLoad.Game_Data.ShipDamage + "%" + XmlSaveLoad.XmlScript.StringConvert ("Resource_String_Bridge", "POPUP_EVENT_REWARD_TEXT_TITLE_05_02");

			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").gameObject.SetActive (true);
			ButtonMng.transform.FindChild ("Root UI 99 SelectReward/Frame").localPosition = Vector3.zero;
			int deadShipCount = 0;
			// i is advanced manually at the bottom, only for ships that survive, because RemoveAt
			// moves the next ship into slot i.
			for(int i = 0; i < XmlSaveLoad.Game_Data.ShipInfo.Count; )
			{
				ShipInfomation tempInfo = XmlSaveLoad.Game_Data.ShipInfo[i];

				// Damage is a percentage of maximum health, rounded to an int. For example, max
				// health 200 and ShipDamage 15 subtract 30.
				tempInfo.ShipCurrentHealth -= Mathf.RoundToInt (tempInfo.ShipMaxHealth * XmlSaveLoad.Game_Data.ShipDamage * 0.01f);
				if(tempInfo.ShipCurrentHealth <= 0)
				{
					deadShipCount++;
					XmlSaveLoad.Game_Data.ShipInfo.RemoveAt (i);
					bool gameover = false;
					// In normal mode, losing the ship at index 0 ends the game. In infinity mode,
					// the game ends only when no ships remain.
					if(XmlSaveLoad.InfinityModeCheck == false)
					{
						if(i == 0)
						{
							gameover = true;
						}
					}else
					{
						if(XmlSaveLoad.Game_Data.ShipInfo.Count == 0)
						{
							gameover = true;
						}
					}
				
					if(gameover == true)
					{
						// gameover
						ButtonMng.transform.FindChild ("GameOver").gameObject.SetActive (true);
						// Splits PlayTime seconds into hours, minutes and seconds. For example,
						// 3725 gives 1, 2 and 5, shown as "01:02:05".
						int time_H = XmlSaveLoad.Game_Data.PlayTime / 3600;
						int time_M = (XmlSaveLoad.Game_Data.PlayTime - time_H * 3600) / 60;
						int time_S = (XmlSaveLoad.Game_Data.PlayTime - time_H * 3600) % 60;
						
						ButtonMng.transform.FindChild ("GameOver/GameOverFrame/Unit/Icon").GetComponent<UISprite> ().spriteName = tempInfo.ShipIndex;
						ButtonMng.transform.FindChild ("GameOver/GameOverFrame/Unit/DScoreLabel").GetComponent<UILabel> ().text = XmlSaveLoad.Game_Data.Score.ToString ("n0");
						
						string str = XmlSaveLoad.XmlScript.StringConvert ("Resource_String_Bridge", "BRIDGE_TEXT_03");
						System.Text.StringBuilder builder = new System.Text.StringBuilder ();
						
						// Expands the template: '$' becomes a newline, and '%' plus a two-letter
						// code is replaced by distance (DI) or play time (TT). Other codes produce
						// nothing. Each '%' must be followed by at least two characters, or
						// Substring throws, and j += 2 skips the code.
						for (int j = 0; j < str.Length; ++j) 
						{
							if(str[j] == '$')
							{
								builder.Append("\n");
							}else if(str[j] == '%')
							{
								switch(str.Substring(j + 1, 2))
								{
								case "DI":
									builder.Append(XmlSaveLoad.Game_Data.PlayDistance.ToString ());
									break;
								case "TT":
									builder.Append(time_H.ToString ("00") + ":" + time_M.ToString ("00") + ":" + time_S.ToString ("00"));
									break;
								}
								j += 2;
								
							}else
							{
								builder.Append(str[j]);
							}
						}
						
						ButtonMng.transform.FindChild ("GameOver/GameOverFrame/Unit/DStatLabel").GetComponent<UILabel> ().text = builder.ToString ();
						
						// 게임 오버시 데이터 삭제
						if(XmlSaveLoad.InfinityModeCheck == true)
						{						
							// Infinity mode discards the current game data and deletes the
							// infinite-mode save file from persistent storage.
							XmlSaveLoad.Game_Data = new GameSaveData();
							if(Directory.Exists(Application.persistentDataPath))
							{
								DirectoryInfo _directoryInfo = new DirectoryInfo(Application.persistentDataPath);
								FileInfo[] _fileInfo = _directoryInfo.GetFiles();
								foreach(FileInfo _file in _fileInfo)
								{
									XmlSaveLoad.XmlScript.DataLoad ("GameSaveData.xml");
									if(_file.Name == "Infinite_GameSaveData.xml")
									{
										_file.Delete ();
									}
								}
							}
						}else
						{
							// The loss count and high score are updated before Game_Data is
							// replaced, since the score is read from the old object.
							XmlSaveLoad.Status_Data.GameLoseCount = XmlSaveLoad.Status_Data.GameLoseCount + 1;
							
							if(XmlSaveLoad.Status_Data.GameHighScore < XmlSaveLoad.Game_Data.Score)
							{
								XmlSaveLoad.Status_Data.GameHighScore = XmlSaveLoad.Game_Data.Score;
							}
							XmlSaveLoad.Game_Data = new GameSaveData();
							
							// 데이터 삭제
							if(Directory.Exists(Application.persistentDataPath))
							{
								DirectoryInfo _directoryInfo = new DirectoryInfo(Application.persistentDataPath);
								FileInfo[] _fileInfo = _directoryInfo.GetFiles();
								foreach(FileInfo _file in _fileInfo)
								{
									if(_file.Name == "GameSaveData.xml")
									{
										_file.Delete ();
									}
								}
							}
						}
						
						// Leaves the damage loop at once, so no further ships are damaged. The
						// code after the loop then works on the fresh GameSaveData.
						break;
					}else
					{
						// 기함이 전사했을 때 기함이 바뀌므로
						// 그에 따라 함대 번호를 재조정해 준다.
						int tempInt = i;
						// FinalShip holds indices into ShipInfo. After removing slot i, entries
						// equal to i, negative entries and entries above the new count become -1,
						// and higher entries shift down by one. For example, with i = 2 and a new
						// count of 4, {0, 2, 4} becomes {0, -1, 3}.
						int[] finalShipTemp = XmlSaveLoad.Game_Data.FinalShip;
						for(int j = 0; j < finalShipTemp.Length; ++j)
						{
							if(finalShipTemp[j] < 0)
								finalShipTemp[j] = -1;
							else if(finalShipTemp[j] > XmlSaveLoad.Game_Data.ShipInfo.Count)
								finalShipTemp[j] = -1;
							else  if(finalShipTemp[j] == tempInt)
								finalShipTemp[j] = -1;
							else if(finalShipTemp[j] > tempInt)
								--finalShipTemp[j];
						}						
						XmlSaveLoad.Game_Data.FinalShip = finalShipTemp;

						// Research entries whose ResearchIndex has '2' at position 2 refer to a
						// ship slot through UnitNum. An entry for the removed slot is dropped
						// (with --j, so the entry shifted into its place is still checked).
						// Entries for higher slots move down one.
						for(int j = 0; j < XmlSaveLoad.Game_Data.CurrentResearchingList.Count; ++j)
						{
							Researching tempRes = XmlSaveLoad.Game_Data.CurrentResearchingList[j];
							if( tempRes.ResearchIndex[2].ToString() == "2" )		// 전투원일 때
							{
								if(tempRes.UnitNum == tempInt)
								{
									XmlSaveLoad.Game_Data.CurrentResearchingList.RemoveAt(j);
									--j;
									continue;
								}
								else if(tempRes.UnitNum > tempInt)
								{
									--tempRes.UnitNum;
								}
							}
							// Writes the possibly changed entry back into the list.
							XmlSaveLoad.Game_Data.CurrentResearchingList[j] = tempRes;
						}
						
						// Skips ++i so the ship now at index i is processed next.
						continue;
					}
				}else
				{
					// Stores the reduced health back into the list for surviving ships.
					XmlSaveLoad.Game_Data.ShipInfo[i] = tempInfo;
				}

				++i;
			}
			// Cleared after the loop so the damage is not applied again. After a game over this
			// sets the field on the new GameSaveData.
			XmlSaveLoad.Game_Data.ShipDamage = 0;
			
			// Shows a separate popup with the number of destroyed ships, including the ship that
			// caused a game over.
			if( deadShipCount != 0 )
			{
				ButtonMng.transform.FindChild ("Root UI 99 DeadShip/Frame/DLabel").GetComponent<UILabel> ().text = deadShipCount +
					XmlSaveLoad.XmlScript.StringConvert ("Resource_String_Bridge", "BRIDGE_TEXT_STATUS_01");
				
				ButtonMng.transform.FindChild ("Root UI 99 DeadShip/Frame").localPosition = Vector3.zero;
				ButtonMng.transform.FindChild ("Root UI 99 DeadShip").gameObject.SetActive (true);			
			}			
		}
		
		// Opened after the chosen branch has updated the popup contents, including when no reward
		// was pending.
		ButtonMng.Reward_UI.SetActive (true);
	}
}
