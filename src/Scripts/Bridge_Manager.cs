/*
 * Equipment effects on a ship's stats, the currency display on the bridge screen, and shop and
 * script records built from XML nodes. ShipItemApply reads a ship and one of its equipped items
 * from the saved game data, adds each of the item's effect values to the matching stat or weapon
 * field, stores the ship back and refreshes the open skill description. ShipItemRelease runs the
 * same steps in reverse. The structs each have an XML constructor that reads a template, and a
 * copy constructor that builds a concrete offer from that template, rolling random values or
 * building the product it sells.
 */
using UnityEngine;
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;


public partial class Bridge_Manager : MonoBehaviour 
{
   
    /// <summary>
    /// Effects come as two parallel arrays: ItemEffectCondition[i] is an effect code and Value[i]
    /// its amount, so Value needs at least as many entries as ItemEffectCondition. Codes not listed
    /// in the switch fall through and are ignored. ShipItemRelease undoes exactly these changes, so
    /// any new code added here needs a matching inverse there.
    /// </summary>
    public void ShipItemApply(int ShipSlotNum, int itemNum)
    {
        // The ship and the item are read into locals, changed, and then written back to
        // ShipInfo[ShipSlotNum] after the loop, so the write-back must stay after every case has
        // run.
        ShipInfomation CurShip = XmlSaveLoad.Game_Data.ShipInfo[ShipSlotNum];
        ShipItemStatus CurItem = CurShip.ShipEquip[itemNum];

        //장비 착용 적용
        for (int i = 0; i < CurItem.ItemEffectCondition.Length; i++)
        {
            // Ship-wide codes change one ship field; weapon codes walk ShipSkill and change only
            // matching weapons; 118 to 120 are recognised but change nothing.
            switch (CurItem.ItemEffectCondition[i])
            {
                //HP 수치 증가
                case "101":
                    // The (int) cast drops the fraction, so a Value of 12.7 adds 12; the release
                    // path casts the same way, so apply and release stay symmetric.
                    CurShip.ShipMaxHealth += (int)CurItem.Value[i];
                    break;

                    //이동 속도 증가
                case "102":
                    CurShip.ShipSpeed += (int)CurItem.Value[i];
                    break;

                    //가속력 증가
                case "103":
                    CurShip.ShipAccel += (CurItem.Value[i]);
                    break;

                    //최대 회전율 증가
                case "104":
                    CurShip.ShipMaxRotateAccel += (CurItem.Value[i]);
                    break;

                    //회전 가속도 증가
                case "105":
                    CurShip.ShipRotateAccel += CurItem.Value[i];
                    break;

                    //파괴 수치 증가
                case "106":
                    // Each skill entry is read into a local, changed and stored back at index j;
                    // entries whose SkillWeaponIndex is "0" have no weapon and are skipped.
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            TempSkillInfo.SkillWeaponInfo.BreakeType01 += CurItem.Value[i];
                            TempSkillInfo.SkillWeaponInfo.BreakeType02 += CurItem.Value[i];
                            TempSkillInfo.SkillWeaponInfo.BreakeType03 += CurItem.Value[i];
                            CurShip.ShipSkill[j] = TempSkillInfo;
                        }
                    }
                    break;

                    //탄 지속 시간 증가 - 기본 무기
                case "107":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            // The fifth character of SkillWeaponIndex picks the weapon group: '1'
                            // for codes 107, 109 and 111, '2' for 108, 110 and 112, and '3' for
                            // 113 and 114. The index must be at least five characters long, or the
                            // indexer throws.
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "1")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_Time += CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //탄 지속 시간 증가 - 보조 무기
                case "108":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "2")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_Time += CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //사거리 증가 - 기본 무기
                case "109":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "1")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_View_Distance += CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //사거리 증가- 보조기
                case "110":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "2")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_View_Distance += CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //기본 무기 공격력 증가
                case "111":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "1")
                            {
                                // Damage is scaled by a percentage rather than added to: a damage
                                // of 200 with a Value of 25 becomes 200 * 125 / 100 = 250. Release
                                // divides by the same (100 + Value) factor to get back the earlier
                                // damage.
                                TempSkillInfo.SkillWeaponInfo.Weapon_Damage = (TempSkillInfo.SkillWeaponInfo.Weapon_Damage * (100 + CurItem.Value[i])) / 100;
                                // WeaponDamage keeps a truncated integer copy of the scaled
                                // damage, so both fields must be updated together.
                                TempSkillInfo.WeaponDamage = (int)TempSkillInfo.SkillWeaponInfo.Weapon_Damage;
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //보조 무기 공격력 증가
                case "112":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "2")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_Damage = (TempSkillInfo.SkillWeaponInfo.Weapon_Damage * (100 + CurItem.Value[i])) / 100;
                                TempSkillInfo.WeaponDamage = (int)TempSkillInfo.SkillWeaponInfo.Weapon_Damage;
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //유도탄 공격력 증가
                case "113":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "3")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_Damage = (TempSkillInfo.SkillWeaponInfo.Weapon_Damage * (100 + CurItem.Value[i])) / 100;
                                TempSkillInfo.WeaponDamage = (int)TempSkillInfo.SkillWeaponInfo.Weapon_Damage;
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //유도탄 유지 시간 증가
                case "114":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "3")
                            {
                                TempSkillInfo.SkillWeaponInfo.Guide_Time += CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //최대 에너지 증가
                case "115":
                    CurShip.ShipEnergy += (int)CurItem.Value[i];
                    break;

                    //에너지 회복 증가
                case "116":
                    CurShip.ShipEnergyRecovery += (int)CurItem.Value[i];
                    break;

                    //전투 사용 비용 감소
                case "117":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];
                        // Cost is cut by Value percent and rounded down when the values are
                        // integers: a cost of 37 with a Value of 20 gives 37 * 80 / 100 = 29.
                        // Unlike the weapon codes, this applies to every skill, including entries
                        // whose weapon index is "0".
                        TempSkillInfo.SkillPowerUse = (TempSkillInfo.SkillPowerUse * (100 - (int)CurItem.Value[i])) / 100;
                        // usePowerInterval mirrors SkillPowerUse, so the two must stay equal after
                        // every change.
                        TempSkillInfo.SkillMainInfo.usePowerInterval = TempSkillInfo.SkillPowerUse;
                        CurShip.ShipSkill[j] = TempSkillInfo;
                    }
                    break;

                    //사용될 자원- 새 발명품 출현 비율 증가
                case "118":
                    break;

                    //사용될 자원 - 칸 개수 증가
                case "119":
                    break;

                    //사용 될 자원 - 쿨타임 감소
                case "120":
                    break;

                    //파괴 저항
                case "121":
                    CurShip.ShipBreakResist += CurItem.Value[i];
                    break; //파괴저항 BreakRegistance

                    //파괴 복구 시간 감소
                case "122":
                    // This code lowers the recovery time instead of raising a stat, so release
                    // adds the value back.
                    CurShip.BreakRecoveryTime -= (int)CurItem.Value[i];
                    break;

                    //HP 파괴 피해 저항 증가
                case "123":
                    CurShip.ShipDestroyEnergyResist += CurItem.Value[i];
                    break;

            }
        }

        //정해진 값들 수치 수정
        XmlSaveLoad.Game_Data.ShipInfo[ShipSlotNum] = CurShip;

        // When a skill is selected, its description is rebuilt so the panel shows the new stats.
        // The skill index comes from the second character of the object's name minus one; for
        // example, a second character of '3' gives index 2. That character must be a digit, or
        // int.Parse throws.
        if (ButtonMng.CurrentSkillObj != null)
        {
            ButtonMng.SkillDescription(ShipSlotNum, int.Parse(ButtonMng.CurrentSkillObj.name[1].ToString()) - 1);
        }
    }

    /// <summary>
    /// Mirror of ShipItemApply that subtracts each effect instead of adding it. It reads the
    /// effects from ShipEquip[itemNum], so it must be called while the item is still in that slot,
    /// before the slot is cleared or replaced.
    /// </summary>
    public void ShipItemRelease(int ShipSlotNum, int itemNum)
    {
        ShipInfomation CurShip = XmlSaveLoad.Game_Data.ShipInfo[ShipSlotNum];
        ShipItemStatus CurItem = CurShip.ShipEquip[itemNum];

        //장비 해제 적용
        for (int i = 0; i < CurItem.ItemEffectCondition.Length; i++)
        {
            switch (CurItem.ItemEffectCondition[i])
            {
                //HP 수치 증가
                case "101":
                    CurShip.ShipMaxHealth -= (int)CurItem.Value[i];
                    // Lowering the max can leave the current health above it, so current health is
                    // clamped into 0..max; apply never raises current health.
                    CurShip.ShipCurrentHealth = Mathf.Clamp(CurShip.ShipCurrentHealth, 0, CurShip.ShipMaxHealth);
                    break;

                    //이동 속도 증가
                case "102":
                    CurShip.ShipSpeed -= (int)CurItem.Value[i];
                    break;

                    //가속력 증가
                case "103":
                    CurShip.ShipAccel -= (CurItem.Value[i]);
                    break;

                    //최대 회전율 증가
                case "104":
                    CurShip.ShipMaxRotateAccel -= (CurItem.Value[i]);
                    break;

                    //회전 가속도 증가
                case "105":
                    CurShip.ShipRotateAccel -= CurItem.Value[i];
                    break;

                    //파괴 수치 증가
                case "106":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            TempSkillInfo.SkillWeaponInfo.BreakeType01 -= CurItem.Value[i];
                            TempSkillInfo.SkillWeaponInfo.BreakeType02 -= CurItem.Value[i];
                            TempSkillInfo.SkillWeaponInfo.BreakeType03 -= CurItem.Value[i];
                            CurShip.ShipSkill[j] = TempSkillInfo;
                        }
                    }
                    break;

                    //탄 지속 시간 증가 - 기본 무기
                case "107":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "1")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_Time -= CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //탄 지속 시간 증가 - 보조 무기
                case "108":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "2")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_Time -= CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //사거리 증가 - 기본 무기
                case "109":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "1")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_View_Distance -= CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //사거리 증가- 보조기
                case "110":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "2")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_View_Distance -= CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //기본 무기 공격력 증가
                case "111":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "1")
                            {
                                // Reverses the percentage scaling: 250 * 100 / 125 = 200 for a
                                // Value of 25.
                                TempSkillInfo.SkillWeaponInfo.Weapon_Damage = (TempSkillInfo.SkillWeaponInfo.Weapon_Damage * 100) / (100 + CurItem.Value[i]);
                                TempSkillInfo.WeaponDamage = (int)TempSkillInfo.SkillWeaponInfo.Weapon_Damage;
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //보조 무기 공격력 증가
                case "112":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "2")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_Damage = (TempSkillInfo.SkillWeaponInfo.Weapon_Damage * 100) / (100 + CurItem.Value[i]);
                                TempSkillInfo.WeaponDamage = (int)TempSkillInfo.SkillWeaponInfo.Weapon_Damage;
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //유도탄 공격력 증가
                case "113":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "3")
                            {
                                TempSkillInfo.SkillWeaponInfo.Weapon_Damage = (TempSkillInfo.SkillWeaponInfo.Weapon_Damage * 100) / (100 + CurItem.Value[i]);
                                TempSkillInfo.WeaponDamage = (int)TempSkillInfo.SkillWeaponInfo.Weapon_Damage;
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //유도탄 유지 시간 증가
                case "114":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];

                        if (TempSkillInfo.SkillWeaponIndex != "0")
                        {
                            if (TempSkillInfo.SkillWeaponIndex[4].ToString() == "3")
                            {
                                TempSkillInfo.SkillWeaponInfo.Guide_Time -= CurItem.Value[i];
                                CurShip.ShipSkill[j] = TempSkillInfo;
                            }
                        }
                    }
                    break;

                    //최대 에너지 증가
                case "115":
                    CurShip.ShipEnergy -= (int)CurItem.Value[i];
                    break;

                    //에너지 회복 증가
                case "116":
                    CurShip.ShipEnergyRecovery -= (int)CurItem.Value[i];
                    break;

                    //전투 사용 비용 감소
                case "117":
                    for (int j = 0; j < CurShip.ShipSkill.Count; j++)
                    {
                        ShipSkillInfo TempSkillInfo = CurShip.ShipSkill[j];
                        var PrevPowerUse = TempSkillInfo.SkillPowerUse;
                        // Divides by (100 - Value) to reverse the apply step's multiplication by
                        // the same factor.
                        TempSkillInfo.SkillPowerUse = (TempSkillInfo.SkillPowerUse * 100) / (100 - (int)CurItem.Value[i]);
                        // If the division leaves a remainder, the quotient is rounded up. With
                        // integer costs: 29 with a Value of 20 gives 2900 / 80 = 36 with a
                        // remainder of 20, so the cost becomes 37, which is the value before
                        // apply.
                        if ((PrevPowerUse * 100) % (100 - (int)CurItem.Value[i]) != 0)
                        {
                            TempSkillInfo.SkillPowerUse += 1;
                        }
                        TempSkillInfo.SkillMainInfo.usePowerInterval = TempSkillInfo.SkillPowerUse;
                        CurShip.ShipSkill[j] = TempSkillInfo;
                    }
                    break;

                    //사용될 자원- 새 발명품 출현 비율 증가
                case "118":
                    break;

                    //사용될 자원 - 칸 개수 증가
                case "119":
                    break;

                    //사용 될 자원 - 쿨타임 감소
                case "120":
                    break;

                    //파괴 저항
                case "121":
                    CurShip.ShipBreakResist -= CurItem.Value[i];
                    break;

                    //파괴 복구 시간 감소
                case "122":
                    // Adds back the recovery time that apply subtracted.
                    CurShip.BreakRecoveryTime += (int)CurItem.Value[i];
                    break;

                    //HP 파괴 피해 저항 증가
                case "123":
                    CurShip.ShipDestroyEnergyResist -= CurItem.Value[i];
                    break;

            }
        }

        //정해진 값들 수치 수정
        XmlSaveLoad.Game_Data.ShipInfo[ShipSlotNum] = CurShip;

        if (ButtonMng.CurrentSkillObj != null)
        {
            ButtonMng.SkillDescription(ShipSlotNum, int.Parse(ButtonMng.CurrentSkillObj.name[1].ToString()) - 1);
        }
    }

    /// <summary>
    /// Negative gold or particle totals are raised to 0 before any check or display. Achievements
    /// are reported only when a platform manager exists, and again on every call while a total is
    /// at or above its threshold: 10000 gold, or 20000 recovery gold.
    /// </summary>
    public void GoldParticleRefresh()
    {
        if (XmlSaveLoad.Game_Data.Gold < 0)
        {
            XmlSaveLoad.Game_Data.Gold = 0;
        }
        if (XmlSaveLoad.Game_Data.Particles < 0)
        {
            XmlSaveLoad.Game_Data.Particles = 0;
        }

        if (Platform_Manager.PM != null)
        {
            if (XmlSaveLoad.Game_Data.Gold >= 10000)
            {
                Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_GOLD");
            }
            if (XmlSaveLoad.Game_Data.RecoveryGold >= 20000)
            {
                Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_RECOVERY_GOLD");
            }
        }
        // The "n0" format adds group separators for the current culture and no decimals; in an
        // English culture, 12345 shows as "12,345".
        ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/GoldIcon/DGoldLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.Gold.ToString("n0");
        ButtonMng.BridgeBasic_UI.transform.FindChild("TopLine/ParticleIcon/DParticleLabel").GetComponent<UILabel>().text = XmlSaveLoad.Game_Data.Particles.ToString("n0");
    }
     
    /// <summary>
    /// Turns a raw script string into display text: each '$' becomes a newline, and each '%' is
    /// dropped together with the two characters after it. For example, "A$B%xyC" becomes "A", a
    /// newline, then "BC".
    /// </summary>
    string ScriptConversion(string ScriptIndex)
    {
        string Temp = ScriptIndex;
        StringBuilder bulider = new StringBuilder();

        for (int i = 0; i < Temp.Length; i++)
        {
            if (Temp[i] == '$')
            {
                bulider.Append("\n");
            }
            else if (Temp[i] == '%')
            {
                // This skips two characters here and the loop's own increment skips one more, so
                // '%' and the next two characters are all left out; a '%' near the end just ends
                // the loop.
                i += 2;
            }
            else
            {
                bulider.Append(Temp[i]);
            }
        }

        return bulider.ToString();
    }
}


/// <summary>
/// A ship or unit offer in the station lounge. The XML constructor builds a template with zero
/// bonuses and empty products; the copy constructor makes a concrete offer with rolled HP and power
/// bonuses and a generated ship or unit.
/// </summary>
public struct SpaceStationLoungeProduct
{
    public string Index;           //10101
    public string ProductIndex;  //함선 - 함선 고유 인덱스, 장비 - 장비 인덱스
    public string[] ProductDescription;     //상품 설명(1 ~ 3)
    public string[] ProductDescription_Eng;     //상품 설명(1 ~ 3)

    public int DefaultGoldPrice;            //골드 기본 가격
    public int DefaultParticlePrice;        //파티클 기본 가격
    public int GoldPriceFactor;             //골드 가격 인상 비율
    public int ParticlePriceFactor;         //파티클 가격 인상 비율

    public float IncreaseMinHP;             //생성될 함선 체력 증가량 최소치
    public float IncreaseMaxHP;             //생성될 함선 체력 증가량 최대치
    public float IncreaseMinPower;          //생성될 함선 전력 증가량 최소치
    public float IncreaseMaxPower;          //생성될 함선 전력 증가량 최대치

    public float ResultIncreaseHp;          // HP 증가량
    public float ResultIncreasePower;       // PowerRate 증가량

    public ShipInfomation ProductShip;      //상품에대한 함선 정보 등록
    public UnitInfomation ProductUnit;      //상품에 대한 유닛 정보 등록

    /// <summary>
    /// Loads the bridge string table on every call and fills the Korean and English descriptions by
    /// matching each ProductTextNN key against each table element's InnerXml. A key with no match
    /// leaves its slot null; if several elements match, the last one wins.
    /// </summary>
    public SpaceStationLoungeProduct(XmlNode xn)
    {
        ProductDescription = new string[3];
        ProductDescription_Eng = new string[3];

        Index = xn["ProductIndex"].InnerText;
        ProductIndex = xn["BaseProductlIndex"].InnerText;

        TextAsset Text = Resources.Load("XML/Text/Resource_String_Bridge") as TextAsset;
        XmlDocument txtData = new XmlDocument();
        txtData.LoadXml(Text.text);

        // The children of the document's last node are taken as the text entries, so the table's
        // root element must be the final node of that file.
        XmlNodeList TextElemList = txtData.LastChild.ChildNodes;

        int correctCount = 0;
        for (int i = 0; i < TextElemList.Count; i++)
        {
            if (xn["ProductText01"].InnerText == TextElemList[i].InnerXml)
            {
                ProductDescription[0] = TextElemList[i].Attributes["Kor"].InnerText;
                ProductDescription_Eng[0] = TextElemList[i].Attributes["Eng"].InnerText;
                correctCount++;
            }
            if (xn["ProductText02"].InnerText == TextElemList[i].InnerXml)
            {
                ProductDescription[1] = TextElemList[i].Attributes["Kor"].InnerText;
                ProductDescription_Eng[1] = TextElemList[i].Attributes["Eng"].InnerText;
                correctCount++;
            }
            if (xn["ProductText03"].InnerText == TextElemList[i].InnerXml)
            {
                ProductDescription[2] = TextElemList[i].Attributes["Kor"].InnerText;
                ProductDescription_Eng[2] = TextElemList[i].Attributes["Eng"].InnerText;
                correctCount++;
            }
        }
        
        DefaultGoldPrice = int.Parse(xn["DefaultGoldPrice"].InnerText);
        DefaultParticlePrice = int.Parse(xn["DefaultParticlePrice"].InnerText);
        GoldPriceFactor = int.Parse(xn["GoldStatusFactor"].InnerText);
        ParticlePriceFactor = int.Parse(xn["ParticleStatusFactor"].InnerText);
        // Floats are parsed with the invariant culture, so "1.5" reads the same on devices whose
        // locale uses a comma for decimals.
        IncreaseMinHP = float.Parse(xn["IncreaseMinHP"].InnerText, CultureInfo.InvariantCulture);
        IncreaseMaxHP = float.Parse(xn["IncreaseMaxHP"].InnerText, CultureInfo.InvariantCulture);
        IncreaseMinPower = float.Parse(xn["IncreaseMinPower"].InnerText, CultureInfo.InvariantCulture);
        IncreaseMaxPower = float.Parse(xn["IncreaseMaxPower"].InnerText, CultureInfo.InvariantCulture);

        // The template holds no rolled bonus; the copy constructor sets these values.
        ResultIncreaseHp = 0;
        ResultIncreasePower = 0;

        ProductShip = new ShipInfomation();
        ProductUnit = new UnitInfomation();
    }

    /// <summary>
    /// New arrays are created and the strings copied into them, so the offer does not share
    /// description arrays with the template. Each call rolls new bonuses, so two copies of one
    /// template can differ.
    /// </summary>
    public SpaceStationLoungeProduct(SpaceStationLoungeProduct Temp)
    {
        ProductDescription = new string[3];
        ProductDescription_Eng = new string[3];

        Index = Temp.Index;
        ProductIndex = Temp.ProductIndex;

        ProductDescription[0] = Temp.ProductDescription[0];
        ProductDescription[1] = Temp.ProductDescription[1];
        ProductDescription[2] = Temp.ProductDescription[2];

        ProductDescription_Eng[0] = Temp.ProductDescription_Eng[0];
        ProductDescription_Eng[1] = Temp.ProductDescription_Eng[1];
        ProductDescription_Eng[2] = Temp.ProductDescription_Eng[2];

        DefaultGoldPrice = Temp.DefaultGoldPrice;
        DefaultParticlePrice = Temp.DefaultParticlePrice;
        GoldPriceFactor = Temp.GoldPriceFactor;
        ParticlePriceFactor = Temp.ParticlePriceFactor;
        IncreaseMinHP = Temp.IncreaseMinHP;
        IncreaseMaxHP = Temp.IncreaseMaxHP;
        IncreaseMinPower = Temp.IncreaseMinPower;
        IncreaseMaxPower = Temp.IncreaseMaxPower;

        // UnityEngine.Random.Range with float arguments returns a value between min and max, both
        // included.
        ResultIncreaseHp = UnityEngine.Random.Range(IncreaseMinHP, IncreaseMaxHP);
        ResultIncreasePower = UnityEngine.Random.Range(IncreaseMinPower, IncreaseMaxPower);

        // A five-character ProductIndex marks a ship product; any other length builds a unit.
        if (ProductIndex.Length == 5)
        {
            // In a struct constructor, every field has to be assigned before `this` can be passed
            // on, so both products are set to defaults first.
            ProductUnit = new UnitInfomation();
            ProductShip = new ShipInfomation();

            // The rolled ResultIncreaseHp and ResultIncreasePower are already set at this point,
            // so the ship built from `this` can use them.
            ProductShip = new ShipInfomation(this);//상품정보에 무작위한 스펙 추가됨
        }
        else
        {
            ProductShip = new ShipInfomation();
            ProductUnit = new UnitInfomation();

            ProductUnit = new UnitInfomation(this);//상품정보에 무작위한 스펙 추가됨
        }
    }

}

/// <summary>
/// An equipment offer in the station shop. The XML constructor reads prices and random-stat
/// settings but leaves the descriptions null; the copy constructor builds the actual product and
/// takes its descriptions from it.
/// </summary>
public struct SpaceStationItemProduct
{
    public string Index;           //10101
    public string ProductIndex;  //함선 - 함선 고유 인덱스, 장비 - 장비 인덱스
    public string[] ProductDescription;     //상품 설명(1 ~ 3)
    public string[] ProductDescription_Eng;     //상품 설명(1 ~ 3)

    public int DefaultGoldPrice;            //골드 기본 가격
    public int DefaultParticlePrice;        //파티클 기본 가격
    public int GoldPriceFactor;             //골드 가격 인상 비율
    public int ParticlePriceFactor;         //파티클 가격 인상 비율

    /// <summary>
    /// The chance that extra stats are added, read from StatusRandomRate.
    /// </summary>
    public int StatusRandom;                //추가능력치 발동 확률
    /// <summary>
    /// Five counts read from StatusRandomCount01 through StatusRandomCount05, kept in that order.
    /// </summary>
    public int[] StatusCount;    //추가능력치 개수

    public Equip Product;                 //상품 장비 정보
    public ShipItemStatus ShipProduct;    //상품 함선 아이템 장비정보

    public SpaceStationItemProduct(XmlNode xn)
    {
        ProductDescription = new string[3];
        ProductDescription_Eng = new string[3];

        StatusCount = new int[5];

        Index = xn["ProductIndex"].InnerText;
        ProductIndex = xn["BaseProductlIndex"].InnerText;

        DefaultGoldPrice = int.Parse(xn["DefaultGoldPrice"].InnerText);
        DefaultParticlePrice = int.Parse(xn["DefaultParticlePrice"].InnerText);
        GoldPriceFactor = int.Parse(xn["DefaultGoldPriceFactor"].InnerText);
        ParticlePriceFactor = int.Parse(xn["DefaultParticlePriceFactor"].InnerText);

        StatusRandom = int.Parse(xn["StatusRandomRate"].InnerText);

        StatusCount[0] = int.Parse(xn["StatusRandomCount01"].InnerText);
        StatusCount[1] = int.Parse(xn["StatusRandomCount02"].InnerText);
        StatusCount[2] = int.Parse(xn["StatusRandomCount03"].InnerText);
        StatusCount[3] = int.Parse(xn["StatusRandomCount04"].InnerText);
        StatusCount[4] = int.Parse(xn["StatusRandomCount05"].InnerText);

        Product = new Equip();
        ShipProduct = new ShipItemStatus();
    }

    /// <summary>
    /// The fields are copied first so the product built from Temp and this offer share the same
    /// prices and index. Both products are assigned up front so that every field is set even when
    /// neither branch below runs.
    /// </summary>
    public SpaceStationItemProduct(SpaceStationItemProduct Temp)
    {
        Product = new Equip();
        ShipProduct = new ShipItemStatus();

        ProductDescription = new string[3];
        ProductDescription_Eng = new string[3];

        StatusCount = new int[5];

        Index = Temp.Index;
        ProductIndex = Temp.ProductIndex;

        DefaultGoldPrice = Temp.DefaultGoldPrice;
        DefaultParticlePrice = Temp.DefaultParticlePrice;
        GoldPriceFactor = Temp.GoldPriceFactor;
        ParticlePriceFactor = Temp.ParticlePriceFactor;

        StatusRandom = Temp.StatusRandom;

        StatusCount[0] = Temp.StatusCount[0];
        StatusCount[1] = Temp.StatusCount[1];
        StatusCount[2] = Temp.StatusCount[2];
        StatusCount[3] = Temp.StatusCount[3];
        StatusCount[4] = Temp.StatusCount[4];

        // The second character of Index picks the product kind: '1' builds an Equip and '2' a
        // ShipItemStatus. With any other character, the descriptions stay null and both products
        // stay at their defaults.
        if (Temp.Index[1] == '1')
        {
            Product = new Equip(Temp);
            ProductDescription[0] = Product.ProductDescription[0];
            ProductDescription[1] = Product.ProductDescription[1];
            ProductDescription[2] = Product.ProductDescription[2];

            ProductDescription_Eng[0] = Product.ProductDescription_Eng[0];
            ProductDescription_Eng[1] = Product.ProductDescription_Eng[1];
            ProductDescription_Eng[2] = Product.ProductDescription_Eng[2];
        }
        else if (Temp.Index[1] == '2')
        {
            // The descriptions come from the ship item's own ProductText fields rather than from
            // the string table.
            ShipProduct = new ShipItemStatus(Temp);
            ProductDescription[0] = ShipProduct.ProductText01;
            ProductDescription[1] = ShipProduct.ProductText02;
            ProductDescription[2] = ShipProduct.ProductText03;

            ProductDescription_Eng[0] = ShipProduct.ProductText01_Eng;
            ProductDescription_Eng[1] = ShipProduct.ProductText02_Eng;
            ProductDescription_Eng[2] = ShipProduct.ProductText03_Eng;
        }
    }
}

/// <summary>
/// A script choice record: up to three stage indices for each of five levels, up to two required
/// resources with their amounts, up to two rewards, and win and lose dialogue keys.
/// </summary>
public struct SelectScript
{
    public string Index;
    public string ScriptText;
    public string ScriptText_Eng;
    public List<List<string>> LevelRandomSlotIndex;       // 5 step
    public List<string> RequireResource;                     // 리소스 2가지를 요구함
    public List<int> RequireValue;                                 // 요구하는 자원량
    public List<string> RewardResource;                        // 리소스 2가지를 보상함
    /// <summary>
    /// Kept index-aligned with RewardResource because both are added in the same step, and likewise
    /// RequireValue with RequireResource.
    /// </summary>
    public List<int> RewardValue;                                    // 보상. 음수면 감점.
    public string WinDialogue;                                        // 승리 대사
    public string LoseDialogue;                                      // 패배 대사

    /// <summary>
    /// ElemList is the string table used to turn the ScriptTxet key into Korean and English text.
    /// The two dialogue fields keep their raw keys.
    /// </summary>
    public SelectScript(XmlNode xn, XmlNodeList ElemList)
    {
        LevelRandomSlotIndex = new List<List<string>>();
        Index = xn["ScriptIndex"].InnerText;
        ScriptText = xn["ScriptTxet"].InnerText;
        WinDialogue = xn["ResultWinText"].InnerText;
        LoseDialogue = xn["ResultLoseText"].InnerText;

        RequireResource = new List<string>();
        RequireValue = new List<int>();
        RewardResource = new List<string>();
        RewardValue = new List<int>();
        ScriptText_Eng = string.Empty;

        // Element names are built from the loop counters: level i=1 and slot j=2 read
        // "StageIndex_02_03". A "0" marks an empty slot and is not added, so a level's list can
        // hold zero to three entries.
        for (int i = 0; i < 5; i++)
        {
            LevelRandomSlotIndex.Add(new List<string>());
            LevelRandomSlotIndex[i] = new List<string>();
            for (int j = 0; j < 3; j++)
            {
                if (xn["StageIndex_0" + (i + 1) + "_0" + (j + 1)].InnerText != "0")
                {
                    LevelRandomSlotIndex[i].Add(xn["StageIndex_0" + (i + 1) + "_0" + (j + 1)].InnerText);
                }
            }

            // Only the first two levels' passes read the conditions, giving the fields
            // RewardCondition01/02 and SelectCondition01/02. A condition of "0" is left out, and
            // its value field is not parsed.
            if (i < 2)
            {
                if (xn["RewardCondition0" + (i + 1)].InnerText != "0")
                {
                    RewardResource.Add(xn["RewardCondition0" + (i + 1)].InnerText);
                    RewardValue.Add(int.Parse(xn["RewardValue0" + (i + 1)].InnerText));
                }

                if (xn["SelectCondition0" + (i + 1)].InnerText != "0")
                {
                    RequireResource.Add(xn["SelectCondition0" + (i + 1)].InnerText);
                    RequireValue.Add(int.Parse(xn["SelectValue0" + (i + 1)].InnerText));
                }
            }
        }

        // The first table element whose InnerXml equals the key replaces ScriptText with its Kor
        // text and sets the English text. If no element matches, ScriptText keeps the raw key and
        // ScriptText_Eng stays empty.
        for (int i = 0; i < ElemList.Count; i++)
        {
            if (ScriptText == ElemList[i].InnerXml)
            {
                ScriptText = ElemList[i].Attributes["Kor"].InnerText;
                ScriptText_Eng = ElemList[i].Attributes["Eng"].InnerText;
                break;
            }
        }
    }
}
