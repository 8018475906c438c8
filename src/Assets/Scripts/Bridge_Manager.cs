/*
 * Applies one research upgrade to one ship in the global save data. The method reads the ship at
 * ShipSlotNum and matches the research index at ResearchSlotNum against fixed string codes. Each
 * case then changes either a ship-wide stat or entries in the ship's skill list, using the
 * research's Effect values as amounts that are added, subtracted, multiplied or taken as a
 * percent. Some cases instead turn Effect[0] into text that names a skill whose research flags are
 * switched on. Skills are picked by numeric indexCode, by SkillIndex text, or by the fifth
 * character of weaponType; some loops stop at the first match and others change every match.
 * Nothing records that a research was applied, so each call stacks its effect on the current
 * values before the whole record is written back.
 */
using UnityEngine;

public partial class Bridge_Manager : MonoBehaviour {
    /// <summary>
    /// 함선 연구 적용
    /// </summary>
    public void ShipResearchApply(int ShipSlotNum, int ResearchSlotNum)
    {
        // Reads the ship record for the slot. Every edit below is made on ResearchApply and only
        // reaches the save data through the write-back after the switch. A ShipSlotNum with no
        // stored ship fails here, before anything changes.
        ShipInfomation ResearchApply = XmlSaveLoad.Game_Data.ShipInfo[ShipSlotNum];
        // Dispatches on the research's index text, and the Effect list of that same research entry
        // supplies every amount used below. A ResearchSlotNum outside ShipResearch fails here. An
        // index that matches no case, null included, reaches default and changes nothing.
        switch (ResearchApply.ShipResearch[ResearchSlotNum].ResearchIndex)
        {
            #region STR
            //사출 지속 시간 증가 : +지속시간
            case "1020101":
                {
                    // Scans the ship's skills for code 10205. An empty skill list, or no skill
                    // with that code, leaves the ship as it was.
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 10205)
                        {
                            ShipSkillInfo Set_11102 = ResearchApply.ShipSkill[i]; //10205
                            // Scales the effect range by Effect[0] as a multiplier instead of
                            // adding to it. For example, effRange 10 with Effect[0] 1.5 becomes
                            // 15, and Effect[0] 1 leaves it unchanged.
                            Set_11102.SkillMainInfo.effRange *= ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            // Keeps the whole-number copy in step with the new range. The cast
                            // drops any fraction, so 10 times 1.25 stays 12.5 in effRange but
                            // becomes 12 in SkillEffectRange.
                            Set_11102.SkillEffectRange = (int)Set_11102.SkillMainInfo.effRange;
                            // Stores the edited local copy back at index i. The edits were made on
                            // Set_11102, so this assignment is what puts them into the list.
                            ResearchApply.ShipSkill[i] = Set_11102;
                            // Stops at the first skill with code 10205, so a second entry with the
                            // same code keeps its old range.
                            break;
                        }
                    }
                }
                break;
            // This case changes nothing itself. The record is still written back unchanged after
            // the switch.
            case "1020102":
                {
                }
                break;
            //곡사포 가이드 시간, 발동후 지속시간: +N%
            case "1020103":
                {
                    // Only the first skill with code 10203 is edited, because of the break below.
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 10203) //10203
                        {
                            ShipSkillInfo Set_10203 = ResearchApply.ShipSkill[i];
                            // Both times are raised by plain addition, each from its own Effect
                            // entry, so this case needs Effect to hold at least two values. For
                            // example, Guide_Time 2 with Effect[0] 0.5 becomes 2.5.
                            Set_10203.SkillWeaponInfo.Guide_Time += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_10203.SkillWeaponInfo.Weapon_Time +=ResearchApply.ShipResearch[ResearchSlotNum].Effect[1];
                            // Only Weapon_Time has an integer copy refreshed here; Guide_Time
                            // keeps just its own value.
                            Set_10203.WeaponTime = (int)Set_10203.SkillWeaponInfo.Weapon_Time;
                            ResearchApply.ShipSkill[i] = Set_10203;
                            break;
                        }
                    }
                }
                break;
            //적 선체(비공격 이펙트) 명중시 스킬 소모량 감소 : -N%
            case "1020104":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Selects skills by the fifth character of weaponType. The null and length
                        // checks run first, so a missing or short code is skipped instead of
                        // throwing. A '2' at position four marks the group that this case and
                        // 1020301, 1020302, 1020303 and 1020901 edit.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.weaponType != null && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType.Length > 4 && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType[4].ToString() == "2")
                        {
                            ShipSkillInfo Set_ShipEffect02 = ResearchApply.ShipSkill[i];
                            // Subtracts Effect[0] from the power use of every matching skill,
                            // since this loop has no break. For example, usePowerInterval 20 with
                            // Effect[0] 3 becomes 17; no lower bound is applied.
                            Set_ShipEffect02.SkillMainInfo.usePowerInterval -= ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            // Overwrites SkillPowerUse with the new interval, so both fields hold
                            // the same value after the change.
                            Set_ShipEffect02.SkillPowerUse = Set_ShipEffect02.SkillMainInfo.usePowerInterval;
                            ResearchApply.ShipSkill[i] = Set_ShipEffect02;                   
                        }
                    }
                }
                break;
            //궤도 폭격 스킬 셋 :
            case "1020105":
                {
                    // Flag case: the loop searches every skill for the one named by the research
                    // instead of a fixed code.
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Effect[0] carries a skill index as a number and is turned into text for
                        // a string compare. Its text form must equal SkillIndex exactly: 11102
                        // gives "11102" and matches, while a value with a fraction does not.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            // Sets both research flags together so the main info and the skill
                            // entry agree. The loop has no break, so every skill sharing that
                            // index is flagged. Setting a flag that is already true changes
                            // nothing.
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            //기습 이펙트 스킬 셋 : 
            case "1020106":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Same flagging as 1020105: the skill named by Effect[0] gets both
                        // research flags set to true. No amounts are changed.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            //자동 매그네틱 쉴드 스킬 셋 :
            case "1020107":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags every skill whose SkillIndex equals Effect[0] as text. If no skill
                        // matches, the ship is written back unchanged.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;

            #endregion
            #region APP
            //레일건 최대 보유량 +N
            case "1020201":
                {

                    // Only the first skill with code 11205 is changed, because of the break below.
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 11205)
                        {
                            ShipSkillInfo Set_11205 = ResearchApply.ShipSkill[i]; //11205
                            // Adds Effect[0] to the maximum object count and then refreshes the
                            // integer copy from it. For example, ObjectMaxCount 3 with Effect[0] 2
                            // gives 5 in both fields.
                            Set_11205.SkillMainInfo.ObjectMaxCount +=ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_11205.SkillObjectMaxCount = (int)Set_11205.SkillMainInfo.ObjectMaxCount;
                            ResearchApply.ShipSkill[i] = Set_11205;
                            break;
                            
                        }
                    }
                }
                break;
            //화염초사용 스킬 소모량 : -N
            case "1020202":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Finds the first skill with code 11204. Only that one skill loses power
                        // use.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 11204) //11204
                        {
                            ShipSkillInfo Set_11204 = ResearchApply.ShipSkill[i];
                            // Lowers power use by Effect[0] and copies the result to
                            // SkillPowerUse. This is the same two-field update that 1020104 makes
                            // for a whole weaponType group.
                            Set_11204.SkillMainInfo.usePowerInterval -= ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_11204.SkillPowerUse = Set_11204.SkillMainInfo.usePowerInterval;
                            ResearchApply.ShipSkill[i] = Set_11204;
                            break;
                        }
                    }
                }
                break;
            //지향성 탄두 :선형 공격 방어막 무시 % 증가
            case "1020203":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Matches the weaponType group with '1' at position four, the group also
                        // edited by 1020601, 1020701 and 1020702. Null or short codes are skipped.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.weaponType != null && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType.Length > 4 && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType[4].ToString() == "1") 
                        {
                            ShipSkillInfo Set_w1020203 = ResearchApply.ShipSkill[i];
                            // One Effect[0] value is added to all three BreakeType fields of every
                            // matching skill. For example, BreakeType01 10 with Effect[0] 5
                            // becomes 15, and the other two fields rise by the same 5.
                            Set_w1020203.SkillWeaponInfo.BreakeType01 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020203.SkillWeaponInfo.BreakeType02 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020203.SkillWeaponInfo.BreakeType03 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            ResearchApply.ShipSkill[i] = Set_w1020203;                    
                        }   
                    }
                }
                break;
            //기습 회피 보정치 +N
            case "1020204":
                {
                }
                break;
            //반수격 이펙트 획득 시 : 화염 초 변환
            case "1020205":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Unlike the other flag cases, the target is fixed to the text "11102" and
                        // Effect[0] is not read. This case therefore works even when the research
                        // has no Effect values.
                        if (ResearchApply.ShipSkill[i].SkillIndex == "11102") //  11102
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            //화염 초 변환 } :
            case "1020206":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags every skill whose SkillIndex equals Effect[0] as text. All matches
                        // are changed, not just the first.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            #endregion
            #region TEC

            //레이저 효과 선형 공격 방어막 파괴 % 증가
            case "1020301":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Same '2' group as 1020104, chosen by the fifth weaponType character.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.weaponType != null && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType.Length > 4 && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType[4].ToString() == "2")
                        {
                            ShipSkillInfo Set_w1020301 = ResearchApply.ShipSkill[i];
                            // Every matching skill has its three BreakeType fields raised by the
                            // same Effect[0]. This mirrors 1020203, which does the same for the
                            // '1' group.
                            Set_w1020301.SkillWeaponInfo.BreakeType01 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020301.SkillWeaponInfo.BreakeType02 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020301.SkillWeaponInfo.BreakeType03 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            ResearchApply.ShipSkill[i] = Set_w1020301;
                        }
                    }
                }
                break;

            //레이저 무기 사거리 :+N
            case "1020302":
                {

                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // First pass: each '2' group skill gains Effect[0] on
                        // Weapon_View_Distance. SkillUseRange is then reset from that distance,
                        // dropping any fraction.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.weaponType != null && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType.Length > 4 && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType[4].ToString() == "2")
                        {
                            ShipSkillInfo Set_w1020302 = ResearchApply.ShipSkill[i];
                            Set_w1020302.SkillWeaponInfo.Weapon_View_Distance += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020302.SkillUseRange = (int)Set_w1020302.SkillWeaponInfo.Weapon_View_Distance;
                            ResearchApply.ShipSkill[i] = Set_w1020302;
                        }
                    }
                    // The second pass runs after the first. If the 12203 skill is also in the '2'
                    // group, its SkillUseRange ends up taken from useRange, replacing the value
                    // the first pass set.
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 12203)
                        {
                            ShipSkillInfo Set_12203 = ResearchApply.ShipSkill[i]; //12203
                            // Adds the same Effect[0] to useRange. For example, useRange 30 with
                            // Effect[0] 5 gives 35, and SkillUseRange becomes 35.
                            Set_12203.SkillMainInfo.useRange += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_12203.SkillUseRange = (int)Set_12203.SkillMainInfo.useRange;
                            ResearchApply.ShipSkill[i] = Set_12203;
                            break;
                        }
                    }
                }
                break;
            //레이저 무기 소모량 감소 : -N%
            case "1020303":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Each '2' group skill is matched; the loop has no break, so all of them
                        // change.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.weaponType != null && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType.Length > 4 && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType[4].ToString() == "2")
                        {
                            ShipSkillInfo Set_w1020303 = ResearchApply.ShipSkill[i];
                            // Power use drops by Effect[0], and SkillPowerUse then takes the same
                            // new value.
                            Set_w1020303.SkillMainInfo.usePowerInterval -= ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020303.SkillPowerUse = Set_w1020303.SkillMainInfo.usePowerInterval;
                            ResearchApply.ShipSkill[i] = Set_w1020303;
                        }
                    }
                }
                break;
             //몰튼 탄두 보유량 증가 : +N
            case "1020304":
                { 
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Edits the first 12205 skill only.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 12205)
                        {
                            ShipSkillInfo Set_12205 = ResearchApply.ShipSkill[i]; 
                            // Adds Effect[0] to useRange and refreshes SkillUseRange. This is the
                            // same additive update that 1020302 makes for 12203.
                            Set_12205.SkillMainInfo.useRange += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_12205.SkillUseRange = (int)Set_12205.SkillMainInfo.useRange;
                            ResearchApply.ShipSkill[i] = Set_12205;
                            break;
                        }
                    }                
                }
                break;
            // 모드 초전압 로드 : 
            case "1020305":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flag case: every skill whose SkillIndex equals Effect[0] as text gets
                        // both research flags set. Amounts are not changed.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            // 델류지 매그네틱 쉴드 : 
            case "1020306":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags each skill named by Effect[0]. A research whose Effect list is
                        // empty fails on this read.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            // 스킬 카운트 다운 시작 :
            case "1020307":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Same Effect[0]-to-text match as the other flag cases. Both flags are set
                        // on every match.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                    
                }
                break;
            #endregion
            #region STA
            //스텔스 이속증가  :
            case "1020401":
                {
                }
                break;
            //교전시 에너지 재생 :+N
            case "1020402":
                {
                    // Ship-wide stat: Effect[0] is added straight to energy recovery with no skill
                    // lookup, so this works on a ship with an empty skill list. For example, 2
                    // with Effect[0] 0.5 gives 2.5.
                    ResearchApply.ShipEnergyRecovery += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                }
                break;
            //함선 전투 스킬 최대 소환 : /소환시간 상승 : /예비 발진수량 증가 :
            case "1020403":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Any of four codes qualifies. The break below ends the loop at the first
                        // one found in list order, so only that single skill receives the three
                        // increases.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 13203 || ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 13204 || ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 13205 || ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 13206)
                        {
                            ShipSkillInfo Set_13203 = ResearchApply.ShipSkill[i];
                            // Uses three Effect entries, so Effect must hold at least three
                            // values. Effect[0] goes to the object count, Effect[1] to the object
                            // lifetime and Effect[2] to the object speed.
                            Set_13203.SkillMainInfo.ObjectMaxCount += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            // The integer object count is refreshed from the raised value.
                            // LifeTime and Speed have no integer copy updated here.
                            Set_13203.SkillObjectMaxCount = (int)Set_13203.SkillMainInfo.ObjectMaxCount;
                            Set_13203.SkillObjInfo.LifeTime += ResearchApply.ShipResearch[ResearchSlotNum].Effect[1];
                            Set_13203.SkillObjInfo.Speed += ResearchApply.ShipResearch[ResearchSlotNum].Effect[2];
                            ResearchApply.ShipSkill[i] = Set_13203;
                            break;
                        }
                    }
                }
                break;
            //360도 선체(비공격 이펙트) 명중시 스텔스 강화   : 
            case "1020404":
                {
                }
                break;
                //탐지적 : 광역 스킬 
            case "1020405":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags every skill named by Effect[0]; a missing skill simply means no
                        // change.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            // 스텔스 기반 추가 스킬 셋 :
            case "1020406":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Both research flags are set on every skill whose SkillIndex equals
                        // Effect[0] as text.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            case "1020407":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Same flag pattern; this case has no amounts to apply.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            #endregion
            #region FIX
            //공기역학적 선체 : 함선 내구도 
            case "1020501":
                {
                    // Max health rises by Effect[0]. 1020801 makes the same change, so holding
                    // both researches on one ship adds both amounts.
                    ResearchApply.ShipMaxHealth += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                }
                break;
            //아하 흡수 막  :
            case "1020502":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Finds the first skill with code 14204.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 14204)
                        {
                            ShipSkillInfo Set_14204 = ResearchApply.ShipSkill[i]; //14204
                            // Adds Effect[0] to useRange; SkillUseRange then takes the new value
                            // with any fraction dropped.
                            Set_14204.SkillMainInfo.useRange += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_14204.SkillUseRange = (int)Set_14204.SkillMainInfo.useRange;
                            ResearchApply.ShipSkill[i] = Set_14204;
                            break;
                        }
                    }
                }
                break;
            //에너지 배리어, 매그네틱 배리어 강도 증가  : 전투 재개시 재생 시간 : -N초
            case "1020503":
                {
                    // Subtracts Effect[0] from the ship's break recovery time. For example, 5 with
                    // Effect[0] 1.5 becomes 3.5; nothing here stops the value from going below
                    // zero.
                    ResearchApply.BreakRecoveryTime -= ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                }
                break;
            //요격 스킬 :
            case "1020504":
                {
                   
                }
                break;
            //재결합 이펙트 획득시 : SP 변환 
            case "1020505":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags every skill whose SkillIndex equals Effect[0] as text.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                
                }
                break;
            //S Power 변환 : 
            case "1020506":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Same flag pattern, matching on the text form of Effect[0].
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                
                }
                break;
            //반복 체력 회복 :
            case "1020507":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Both research flags are set on each match; amounts stay as they are.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                
                }
                break;
            #endregion
            #region SHA
            //선체 파괴 무시 % 증가
            case "1020601":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Matches the '1' weaponType group. Null or short codes are skipped.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.weaponType != null && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType.Length > 4 && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType[4].ToString() == "1")
                        {
                            ShipSkillInfo Set_w1020601 = ResearchApply.ShipSkill[i];
                            // Adds Effect[0] to all three BreakeType fields of each matching
                            // skill, the same edit that 1020203 makes.
                            Set_w1020601.SkillWeaponInfo.BreakeType01 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020601.SkillWeaponInfo.BreakeType02 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020601.SkillWeaponInfo.BreakeType03 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            ResearchApply.ShipSkill[i] = Set_w1020601;
                        }
                    }
                }
                break;
            //연사 : 공격 사이클 감소 % 증가
            case "1020602":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Finds the first skill with code 17101.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 17101)
                        {
                            ShipSkillInfo Set_17101 = ResearchApply.ShipSkill[i]; //17101
                            // Adds Effect[0] to Weapon_Time and refreshes WeaponTime. The amount
                            // is added as given, so the sign of Effect[0] decides whether the time
                            // grows or shrinks.
                            Set_17101.SkillWeaponInfo.Weapon_Time += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_17101.WeaponTime = (int)Set_17101.SkillWeaponInfo.Weapon_Time;
                            ResearchApply.ShipSkill[i] = Set_17101;
                            break;
                        }
                    }
                }
                break;
            //집중 :
            case "1020603":
                {
                   
                }
                break;
            //쉘비 회피 스킬 생성 : 
            case "1020604":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags each skill named by Effect[0].
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            #endregion
            #region SPE
            //속사 대미지 증가 % 파괴력 증가 確
            case "1020701":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Each '1' group skill has its damage raised by a percentage of its own
                        // current value.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.weaponType != null && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType.Length > 4 && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType[4].ToString() == "1")
                        {
                            ShipSkillInfo Set_w1020701 = ResearchApply.ShipSkill[i];
                            // Effect[0] is read as a percent. For example, Weapon_Damage 200 with
                            // Effect[0] 15 gives 200 + 200 × 15 × 0.01 = 230.
                            Set_w1020701.SkillWeaponInfo.Weapon_Damage += Set_w1020701.SkillWeaponInfo.Weapon_Damage * ResearchApply.ShipResearch[ResearchSlotNum].Effect[0] * 0.01f;
                            // The integer copy drops fractions. For example, 125 raised by 10
                            // percent is 137.5 in Weapon_Damage but 137 in WeaponDamage.
                            Set_w1020701.WeaponDamage = (int)Set_w1020701.SkillWeaponInfo.Weapon_Damage;
                            ResearchApply.ShipSkill[i] = Set_w1020701;
                        }
                    }                
                }
                break;
            //대미지 증가 % 합금 무기 사거리 ,초과전하 무기 사거리 :증가
            case "1020702":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.weaponType != null && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType.Length > 4 && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType[4].ToString() == "1")
                        {
                            ShipSkillInfo Set_w1020702 = ResearchApply.ShipSkill[i];
                            // Raises Weapon_View_Distance of every '1' group skill. Unlike 1020302
                            // and 1020901, the integer copy updated here is WeaponRange, not
                            // SkillUseRange.
                            Set_w1020702.SkillWeaponInfo.Weapon_View_Distance += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020702.WeaponRange = (int)Set_w1020702.SkillWeaponInfo.Weapon_View_Distance;
                            ResearchApply.ShipSkill[i] = Set_w1020702;
                        }
                    }
                }
                break;
            //탄도 실드 무시 % 신속 파괴력 증가:
            case "1020703":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Targets code 10203, the same skill that 1020103 edits, and stops at the
                        // first match.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 10203) //10203
                        {
                            ShipSkillInfo Set_10203 = ResearchApply.ShipSkill[i];
                            // Adds Effect[0] to Bullet_Speed; no integer copy is refreshed for
                            // this field.
                            Set_10203.SkillWeaponInfo.Bullet_Speed += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            ResearchApply.ShipSkill[i] = Set_10203;
                            break;
                        }
                    }
                }
                break;
            // 탄도 투사물 전격, 집속 무기 공유% 증가
            case "1020704":
                {
                    // Covers every skill whose SkillWeaponIndex is anything other than the text
                    // "0". A null SkillWeaponIndex also passes that test.
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        //테슬라/클러스터 OK
                        if (ResearchApply.ShipSkill[i].SkillWeaponIndex != "0")
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            // Multiplies instead of adding. For example, Bullet_to_Bullet_Speed 4
                            // with Effect[0] 1.2 becomes 4.8, and Effect[0] 1 leaves it unchanged.
                            Set_Skill.SkillWeaponInfo.Bullet_to_Bullet_Speed *= ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                
                }
                break;
            //가속화 스킬 발동, 추적 제거 스킬 발동 :
            case "1020705":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags every skill whose SkillIndex equals Effect[0] as text.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            //가속 기반 스킬 셋 :
            case "1020706":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Same flag pattern; both fields are set to true on every match.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            #endregion
            #region CON
            //보호막 부스터 : 함선 내구도 
            case "1020801":
                {
                    // Same max-health addition as 1020501, added on top of whatever that research
                    // already gave.
                    ResearchApply.ShipMaxHealth += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                }
                break;
            //연쇄 작용 : 플라즈마 포 시간 감소 % 증가  :
            case "1020802":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Finds the first skill with code 19104.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 19104)
                        {
                            ShipSkillInfo Set_19104 = ResearchApply.ShipSkill[i]; //19104
                            // Adds Effect[0] to Weapon_Time of that skill and refreshes its
                            // truncated WeaponTime copy.
                            Set_19104.SkillWeaponInfo.Weapon_Time += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_19104.WeaponTime = (int) Set_19104.SkillWeaponInfo.Weapon_Time;
                            ResearchApply.ShipSkill[i] = Set_19104;
                            break;
                        }
                    }
                }
                break;
            //아스트라이곡 피해 증가 % 스킬 사용 범위 + N
            case "1020803":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {

                        // Finds the first skill with code 19205; this case needs Effect to hold
                        // two values.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 19205)
                        {
                            ShipSkillInfo Set_19205 = ResearchApply.ShipSkill[i];
                            // effValue02 is scaled by Effect[0] as a multiplier, while effValue03
                            // below grows by Effect[1] percent.
                            Set_19205.SkillMainInfo.effValue02 *= ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            // For example, effValue03 20 with Effect[1] 25 gives 20 + 20 × 25 ×
                            // 0.01 = 25.
                            Set_19205.SkillMainInfo.effValue03 += Set_19205.SkillMainInfo.effValue03 * ResearchApply.ShipResearch[ResearchSlotNum].Effect[1] * 0.01f;
                            ResearchApply.ShipSkill[i] = Set_19205;
                            break;
                        }
                    }
                }
                break;
            //강철 팽창 :
            case "1020804":
                {
                    
                }
                break;
            //멀티 스킬 셋 : 
            case "1020805":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags every skill named by Effect[0].
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            //샤워 스킬 :
            case "1020806":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Same flag pattern, matching on the text of Effect[0].
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            #endregion
            #region DIS
            //차세대 원자로 : 함선 내구도 
            case "1020901":
                {      
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Matches the '2' weaponType group. Null or short codes are skipped.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.weaponType != null && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType.Length > 4 && ResearchApply.ShipSkill[i].SkillMainInfo.weaponType[4].ToString() == "2")
                        {
                            ShipSkillInfo Set_w1020901 = ResearchApply.ShipSkill[i];
                            // Applies the same edit as the first pass of 1020302, raising view
                            // distance and resetting SkillUseRange from it, but without that
                            // case's 12203 pass.
                            Set_w1020901.SkillWeaponInfo.Weapon_View_Distance += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_w1020901.SkillUseRange = (int)Set_w1020901.SkillWeaponInfo.Weapon_View_Distance;
                            ResearchApply.ShipSkill[i] = Set_w1020901;
                        }
                    } 
                }
                break;
            //감륙선 : 우주정거장 최대 체력 
            case "1020902":
                {

                }
                break;
            //강화보호막 : 방어선 최대 내구도 % 증가
            case "1020903":
                {
                  
                }
                break;
            //열핵 병기 폭격 스킬  :
            case "1020904":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags each skill whose SkillIndex equals Effect[0] as text.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            //시설 : 강철탑 스킬 셋 
            case "1020905":
                {
                       for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Same flag pattern; the ship is written back unchanged if nothing
                        // matches.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                
                }
                break;
            case "1020906":
                {
                     for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Both research flags are set on every match.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                
                }
                break;
            #endregion
            #region SECRET
            //특이점 엔진 :
            case "1021001":
                {
                    // Ship speed rises by Effect[0]. Like the other ship-wide cases, this needs no
                    // skill entries.
                    ResearchApply.ShipSpeed += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                }
                break;
            //능력 습득시 증폭 : 
            case "1021002":
                {
                  
                }
                break;
            //흡수 막 영역 동결 부여OR 확산 다름
            case "1021003":
                {
                   for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags each skill named by Effect[0], the same way as the other flag
                        // cases.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;// 스킬 발동시 연구도 확인 
            
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            // 매그네틱 폴 식별 : 
            case "1021004":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Matches on the text form of Effect[0] and sets both flags on every
                        // match.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;// 스킬 발동시 연구도 확인 
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            #endregion
            #region WormHole //웜홀 
            //밀설 : 
            case "1021101":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Finds the first skill with code 16202.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 16202)
                        {
                            ShipSkillInfo Set_16202 = ResearchApply.ShipSkill[i]; //16202
                            // The single Effect[0] value is added to each of the three effect
                            // values. For example, all three rise by 2 when Effect[0] is 2.
                            Set_16202.SkillMainInfo.effValue01 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_16202.SkillMainInfo.effValue02 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_16202.SkillMainInfo.effValue03 += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            ResearchApply.ShipSkill[i] = Set_16202;
                            break;
                        }
                    }
                }
                break;
            //심설 : 지속시간  % 증가, 거리 +N증가
            case "1021102":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Finds the first skill with code 16204; Effect must hold two values.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 16204)
                        {
                            ShipSkillInfo Set_16204 = ResearchApply.ShipSkill[i]; //16204
                            // Percent growth on effValue01 and plain addition on range. For
                            // example, effValue01 8 with Effect[0] 25 gives 10, and effRange 5
                            // with Effect[1] 3 gives 8, so SkillEffectRange becomes 8.
                            Set_16204.SkillMainInfo.effValue01 += Set_16204.SkillMainInfo.effValue01 * ResearchApply.ShipResearch[ResearchSlotNum].Effect[0] * 0.01f;
                            Set_16204.SkillMainInfo.effRange += ResearchApply.ShipResearch[ResearchSlotNum].Effect[1];
                            Set_16204.SkillEffectRange = (int)Set_16204.SkillMainInfo.effRange;
                            ResearchApply.ShipSkill[i] = Set_16204;
                            break;
                        }
                    }
                }
                break;
            //기체 파괴 무시 : +N% 증가, 공격방어 무시 :+N% 증가
            case "1021201":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Any of three codes qualifies. The break stops after the first such skill
                        // in list order, so at most one of them gains range.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 50101 || ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 50102 || ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 50103)
                        {
                            ShipSkillInfo Set_50101 = ResearchApply.ShipSkill[i]; //50101 50102 50103
                            // Adds Effect[0] to useRange and refreshes SkillUseRange from it.
                            Set_50101.SkillMainInfo.useRange += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_50101.SkillUseRange = (int)Set_50101.SkillMainInfo.useRange;
                            ResearchApply.ShipSkill[i] = Set_50101;
                            break;
                        }
                    }
                }
                break;
            //  철갑시 지속시간 +N%, 밀폐시 적은적 체크 거리 +N
            case "1021202":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 50205)
                        {
                            ShipSkillInfo Set_50205 = ResearchApply.ShipSkill[i]; //50205
                            // Uses the same percent-plus-range update as 1021102, here for code
                            // 50205.
                            Set_50205.SkillMainInfo.effValue01 += Set_50205.SkillMainInfo.effValue01 * ResearchApply.ShipResearch[ResearchSlotNum].Effect[0] * 0.01f;
                            Set_50205.SkillMainInfo.effRange += ResearchApply.ShipResearch[ResearchSlotNum].Effect[1];
                            Set_50205.SkillEffectRange = (int)Set_50205.SkillMainInfo.effRange;
                            ResearchApply.ShipSkill[i] = Set_50205;
                            break;
                        }
                    }
                }
                break;
            //일깨우는 {스텔스계 스킬 } : 
            case "1021203":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Flags each skill whose SkillIndex equals Effect[0] as text.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;// 스킬 발동시 연구도 확인 
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            //무거움 {쉴드계 스킬 } :
            case "1021204":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Same flag pattern; all matching skills are flagged.
                        if (ResearchApply.ShipSkill[i].SkillIndex == ResearchApply.ShipResearch[ResearchSlotNum].Effect[0].ToString())
                        {
                            ShipSkillInfo Set_Skill = ResearchApply.ShipSkill[i];
                            Set_Skill.SkillMainInfo.ResearchType = true;// 스킬 발동시 연구도 확인 
                            Set_Skill.SkillResearchType = true;
                            ResearchApply.ShipSkill[i] = Set_Skill;
                        }
                    }
                }
                break;
            case "1021301":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Finds the first skill with code 51201.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 51201)
                        {
                            ShipSkillInfo Set_51201 = ResearchApply.ShipSkill[i]; //51201
                            // Both the stored and the integer object counts rise by Effect[0].
                            Set_51201.SkillMainInfo.ObjectMaxCount += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_51201.SkillObjectMaxCount = (int)Set_51201.SkillMainInfo.ObjectMaxCount;
                            ResearchApply.ShipSkill[i] = Set_51201;
                            break;
                        }
                    }
                }
                break;
            //유성우: 보유량 +N, 범위 +N 상승
            case "1021302":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 51203)
                        {
                            ShipSkillInfo Set_51203 = ResearchApply.ShipSkill[i]; //51203
                            // Raises effValue01 by Effect[0] percent and effRange by Effect[1].
                            // For example, effValue01 10 with Effect[0] 50 gives 15.
                            Set_51203.SkillMainInfo.effValue01 += Set_51203.SkillMainInfo.effValue01 * ResearchApply.ShipResearch[ResearchSlotNum].Effect[0] * 0.01f;
                            Set_51203.SkillMainInfo.effRange += ResearchApply.ShipResearch[ResearchSlotNum].Effect[1];
                            Set_51203.SkillEffectRange = (int)Set_51203.SkillMainInfo.effRange;
                            ResearchApply.ShipSkill[i] = Set_51203;
                            break;
                        }
                    }
                }
                break;
            //우주 아지랑이 : 스킬 소모량 -N%, 지속시간 -N% 상승
            case "1021401":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        // Finds the first skill with code 52201.
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 52201)
                        {
                            ShipSkillInfo Set_52201 = ResearchApply.ShipSkill[i]; //52201
                            // Adds Effect[0] to useRange and refreshes SkillUseRange from it.
                            Set_52201.SkillMainInfo.useRange += ResearchApply.ShipResearch[ResearchSlotNum].Effect[0];
                            Set_52201.SkillUseRange =(int) Set_52201.SkillMainInfo.useRange;
                            ResearchApply.ShipSkill[i] = Set_52201;
                            break;
                        }
                    }
                }
                break;
            //행성 사냥 : 물질 용해 범위 +N, 지속시간 -N% 상승
            case "1021402":
                {
                    for (int i = 0; i < ResearchApply.ShipSkill.Count; i++)
                    {
                        if (ResearchApply.ShipSkill[i].SkillMainInfo.indexCode == 52203)
                        {
                            ShipSkillInfo Set_52203 = ResearchApply.ShipSkill[i]; //52203
                            // Uses the same percent-plus-range update as 1021102, here for code
                            // 52203; Effect must hold at least two values.
                            Set_52203.SkillMainInfo.effValue01 += Set_52203.SkillMainInfo.effValue01 * ResearchApply.ShipResearch[ResearchSlotNum].Effect[0] * 0.01f;
                            Set_52203.SkillMainInfo.effRange += ResearchApply.ShipResearch[ResearchSlotNum].Effect[1];
                            Set_52203.SkillEffectRange = (int)Set_52203.SkillMainInfo.effRange;
                            ResearchApply.ShipSkill[i] = Set_52203;
                            break;
                        }
                    }
                }
                break;
            #endregion
            // Unknown codes fall through with no change; the write-back below still runs.
            default:
                break;
        }
         // Writes the whole edited record back to the ship slot. Every case, empty or not, ends
         // here, so this assignment is what makes the changes visible in Game_Data.
         XmlSaveLoad.Game_Data.ShipInfo[ShipSlotNum]=ResearchApply;
      }
   }
