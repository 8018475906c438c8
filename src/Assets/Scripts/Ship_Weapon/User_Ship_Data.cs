/*
 * Builds one ship's stat record: identity text, hit points, power, movement and rotation, view
 * range, AI and skill index lists, six weapon slots, break resistance, anti-aircraft gun values
 * and sound indices. A record comes from one of four places: parsing an XML node, looking up an
 * entry by index in an existing list, copying another record, or starting blank with zeros and
 * empty lists. CopyUserShipData overwrites an existing record from another one. The list-valued
 * fields are the only state whose ownership differs between these paths: some paths copy the
 * elements, and the list lookup shares the source's lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

//함선 대미지 테이블 detail
public class User_Ship_Data : User_Ship_Table
{
    /// <summary>
    /// Overwrites this record with every field of CopyData. Scalars and strings are assigned
    /// directly. Each list is cleared and then refilled element by element, so this object keeps
    /// its own list instances and ends with exactly the source's entries, not its old ones plus the
    /// new ones.
    /// </summary>
    public override void CopyUserShipData(User_Ship_Data CopyData)
    {
        Ship_Index = CopyData.Ship_Index;

        Ship_Name = CopyData.Ship_Name;
        Ship_Description = CopyData.Ship_Description;

        Health_Point = CopyData.Health_Point;
        IncreaseHPFactor = CopyData.IncreaseHPFactor;
        Power_Point = CopyData.Power_Point;
        Power_RecoveryInterval = CopyData.Power_RecoveryInterval;
        DestroyPowerResist = CopyData.DestroyPowerResist;

        MoveSpeed = CopyData.MoveSpeed;
        MoveAccel = CopyData.MoveAccel;
        Rotate_Motility = CopyData.Rotate_Motility;
        Rotate_Accel = CopyData.Rotate_Accel;
        Rotate_Speed = CopyData.Rotate_Speed;

        View_Range = CopyData.View_Range;

        //AI
        Enemy_AI_Index.Clear();
        // Clearing first matters because Add only appends. Without the Clear, a record copied
        // twice would hold its AI pattern indices twice.
        foreach (int Index in CopyData.Enemy_AI_Index)
        {
            Enemy_AI_Index.Add(Index);
        }

        Enemy_Skill_Index.Clear();
        foreach (int Index in CopyData.Enemy_Skill_Index)
        {
            Enemy_Skill_Index.Add(Index);
        }
        Skill_Index.Clear();
        foreach (int Index in CopyData.Skill_Index)
        {
            Skill_Index.Add(Index);
        }


        //Wepon
        WeaponSlot01 = CopyData.WeaponSlot01;
        WeaponSlot02 = CopyData.WeaponSlot02;
        WeaponSlot03 = CopyData.WeaponSlot03;
        WeaponSlot04 = CopyData.WeaponSlot04;
        WeaponSlot05 = CopyData.WeaponSlot05;
        WeaponSlot06 = CopyData.WeaponSlot06;
        BreakResist = CopyData.BreakResist;
        MaxBreakResistType01 = CopyData.MaxBreakResistType01;
        MaxBreakResistType02 = CopyData.MaxBreakResistType02;
        MaxBreakResistType03 = CopyData.MaxBreakResistType03;
        BreakRecoveryTime = CopyData.BreakRecoveryTime;
        WarpBreakRecovery = CopyData.WarpBreakRecovery;
        AntiaircraftGunViewRange = CopyData.AntiaircraftGunViewRange;
        AntiaircraftGunBulletSpeed = CopyData.AntiaircraftGunBulletSpeed;
        AntiaircraftGunUseDamage = CopyData.AntiaircraftGunUseDamage;

        //Unit Phoneme Sound Index
        IdleSoundIndex = CopyData.IdleSoundIndex;
        DieSoundIndex = CopyData.DieSoundIndex;
        // The sound index lists follow the same clear-then-refill pattern as the AI and skill
        // lists above.
        BreakSoundIndex.Clear();
        foreach (int Index in CopyData.BreakSoundIndex)
        {
            BreakSoundIndex.Add(Index);
        }
        SkillOnSoundIndex.Clear();
        foreach (int Index in CopyData.SkillOnSoundIndex)
        {
            SkillOnSoundIndex.Add(Index);
        }
        SkillOffSoundIndex.Clear();
        foreach (int Index in CopyData.SkillOffSoundIndex)
        {
            SkillOffSoundIndex.Add(Index);
        }
        AntiaircraftGunOnSoundIndex = CopyData.AntiaircraftGunOnSoundIndex;
    }

    /// <summary>
    /// Looks up the entry whose Ship_Index equals Index and copies its fields. If no entry matches,
    /// or the list is empty, the loop assigns nothing here, so every field keeps whatever value it
    /// had before this body ran.
    /// </summary>
    public User_Ship_Data(List<User_Ship_Data> tempShipDataList, string Index)
    {
        for(int i = 0; i < tempShipDataList.Count; i++)
        {
            // This is an ordinal string comparison. The break after the copy means that when
            // several entries share an index, only the first one in list order is used.
            if(tempShipDataList[i].Ship_Index == Index)
            {
                Ship_Index = tempShipDataList[i].Ship_Index;

                Ship_Name = tempShipDataList[i].Ship_Name;
                Ship_Description = tempShipDataList[i].Ship_Description;

                Health_Point = tempShipDataList[i].Health_Point;
                IncreaseHPFactor = tempShipDataList[i].IncreaseHPFactor;
                Power_Point = tempShipDataList[i].Power_Point;
                Power_RecoveryInterval = tempShipDataList[i].Power_RecoveryInterval;
                DestroyPowerResist = tempShipDataList[i].DestroyPowerResist;

                MoveSpeed = tempShipDataList[i].MoveSpeed;
                MoveAccel = tempShipDataList[i].MoveAccel;
                Rotate_Motility = tempShipDataList[i].Rotate_Motility;
                Rotate_Accel = tempShipDataList[i].Rotate_Accel;
                Rotate_Speed = tempShipDataList[i].Rotate_Speed;
 
                View_Range = tempShipDataList[i].View_Range;

                // These assignments take the matched entry's list references rather than copying
                // elements. The new record and that entry share the same List objects, so adding
                // or removing an index through either one changes both.
                Enemy_AI_Index = tempShipDataList[i].Enemy_AI_Index;
                Enemy_Skill_Index = tempShipDataList[i].Enemy_Skill_Index;
                Skill_Index = tempShipDataList[i].Skill_Index;

                WeaponSlot01 = tempShipDataList[i].WeaponSlot01;
                WeaponSlot02 = tempShipDataList[i].WeaponSlot02;
                WeaponSlot03 = tempShipDataList[i].WeaponSlot03;
                WeaponSlot04 = tempShipDataList[i].WeaponSlot04;
                WeaponSlot05 = tempShipDataList[i].WeaponSlot05;
                WeaponSlot06 = tempShipDataList[i].WeaponSlot06;

                BreakResist = tempShipDataList[i].BreakResist;
                MaxBreakResistType01 = tempShipDataList[i].MaxBreakResistType01;
                MaxBreakResistType02 = tempShipDataList[i].MaxBreakResistType02;
                MaxBreakResistType03 = tempShipDataList[i].MaxBreakResistType03;
                BreakRecoveryTime = tempShipDataList[i].BreakRecoveryTime;

                WarpBreakRecovery = tempShipDataList[i].WarpBreakRecovery;

                AntiaircraftGunViewRange = tempShipDataList[i].AntiaircraftGunViewRange;
                AntiaircraftGunBulletSpeed = tempShipDataList[i].AntiaircraftGunBulletSpeed;
                AntiaircraftGunUseDamage = tempShipDataList[i].AntiaircraftGunUseDamage;

                //Unit Phoneme Sound Index
                IdleSoundIndex = tempShipDataList[i].IdleSoundIndex;
                DieSoundIndex = tempShipDataList[i].DieSoundIndex;
                // The sound index lists are also shared by reference with the matched entry,
                // unlike the element copies made by the copy constructor and CopyUserShipData.
                BreakSoundIndex = tempShipDataList[i].BreakSoundIndex;
                SkillOnSoundIndex = tempShipDataList[i].SkillOnSoundIndex;
                SkillOffSoundIndex = tempShipDataList[i].SkillOffSoundIndex;
                AntiaircraftGunOnSoundIndex = tempShipDataList[i].AntiaircraftGunOnSoundIndex;
                break;
            }
        }
    }

    /// <summary>
    /// Parses a ship record from an XML element whose children are named per field. Apart from the
    /// weapon slots, each child read here must exist and hold a number in the expected form. A
    /// missing child makes the indexer return null and the InnerText access throw, and bad text
    /// makes Parse throw, so nothing is built.
    /// </summary>
    public User_Ship_Data(XmlNode xn)                    //xml데이터 파싱해서 넣어주기
    {
        // The string indexer returns the first child element with that exact name, so any later
        // duplicates of a tag are ignored.
        Ship_Index = xn["Index"].InnerText;

        Ship_Name = xn["Namekor"].InnerText;
        Ship_Description = xn["Description"].InnerText;

        // The int.Parse calls use the current culture. The float.Parse calls pass
        // InvariantCulture, so a value such as "1.5" reads the same on machines whose locale uses
        // a comma as the decimal separator.
        Health_Point = int.Parse(xn["HP"].InnerText);
        IncreaseHPFactor = float.Parse(xn["IncreaseHPFactor"].InnerText, CultureInfo.InvariantCulture);
        Power_Point = int.Parse(xn["Power"].InnerText);
        Power_RecoveryInterval = int.Parse(xn["PowerRecovery"].InnerText);
        DestroyPowerResist = int.Parse(xn["DestroyPowerResist"].InnerText);

        MoveSpeed = float.Parse(xn["MoveSpeed"].InnerText, CultureInfo.InvariantCulture);
        MoveAccel = float.Parse( xn["MoveSpeedAccel"].InnerText, CultureInfo.InvariantCulture);
        Rotate_Motility = float.Parse(xn["VesselRotateAngle"].InnerText, CultureInfo.InvariantCulture);
        Rotate_Accel = float.Parse(xn["RotateAccel"].InnerText, CultureInfo.InvariantCulture);
        Rotate_Speed = float.Parse(xn["RotateAngle"].InnerText, CultureInfo.InvariantCulture);

        View_Range = int.Parse(xn["SerchRange"].InnerText);

        // Reads AIPattern01 through AIPattern05. For example, i = 4 builds "AIPattern0" + 5, which
        // is "AIPattern05". The "0" prefix only yields two-digit names while the count stays below
        // ten.
        for (int i = 0; i < 5; i++)
        {
            Enemy_AI_Index.Add(int.Parse(xn["AIPattern0"+(i+1)].InnerText));
        }

        // Reads AISkillPattern01 to AISkillPattern06, so six skill pattern entries are appended.
        for (int i = 0; i < 6; i++)
        {
            Enemy_Skill_Index.Add(int.Parse(xn["AISkillPattern0" + (i + 1)].InnerText));
        }

        // Skill_Index gets a fresh list, and the loop counts from 1 to 6 directly, reading
        // DefaultSkill01 to DefaultSkill06 in order.
        Skill_Index = new List<int>();
        for (int i = 1; i < 7; i++)
        {
            string DefaultSkillNum = "DefaultSkill0" + i;
            Skill_Index.Add(int.Parse(xn[DefaultSkillNum].InnerText));
        }

        // The slots start as null because the XML may omit any of them. A slot whose element is
        // absent stays null instead of throwing, unlike the required fields.
        WeaponSlot01 = null;
        WeaponSlot02 = null;
        WeaponSlot03 = null;
        WeaponSlot04 = null;
        WeaponSlot05 = null;
        WeaponSlot06 = null;

        // Scans the children by name and fills only the slots that actually appear. The values are
        // stored as raw text without parsing.
        for (int i = 0; i < xn.ChildNodes.Count; i++)
        {
            switch (xn.ChildNodes[i].Name)
            {
                case "WeaponSlot01":
                    // If a slot tag appears twice, both matches read the first occurrence through
                    // the indexer, so the slot ends with the first value.
                    WeaponSlot01 = xn["WeaponSlot01"].InnerText;
                    break;
                case "WeaponSlot02":
                    WeaponSlot02 = xn["WeaponSlot02"].InnerText;
                    break;
                case "WeaponSlot03":
                    WeaponSlot03 = xn["WeaponSlot03"].InnerText;
                    break;
                case "WeaponSlot04":
                    WeaponSlot04 = xn["WeaponSlot04"].InnerText;
                    break;
                case "WeaponSlot05":
                    WeaponSlot05 = xn["WeaponSlot05"].InnerText;
                    break;
                case "WeaponSlot06":
                    WeaponSlot06 = xn["WeaponSlot06"].InnerText;
                    break;
            }
        }

        // From here on, the break, warp, anti-aircraft and sound fields are required again and
        // parsed strictly.
        BreakResist = int.Parse(xn["BreakResist"].InnerText);
        MaxBreakResistType01 = int.Parse(xn["MaxBreakResistType01"].InnerText);
        MaxBreakResistType02 = int.Parse(xn["MaxBreakResistType02"].InnerText);
        MaxBreakResistType03 = int.Parse(xn["MaxBreakResistType03"].InnerText);
        BreakRecoveryTime = int.Parse(xn["BreakRecoveryTime"].InnerText);

        WarpBreakRecovery = int.Parse(xn["WarpBreakRecovery"].InnerText);

        AntiaircraftGunViewRange = float.Parse(xn["AntiaircraftGunViewRange"].InnerText, CultureInfo.InvariantCulture);
        AntiaircraftGunBulletSpeed = float.Parse(xn["AntiaircraftGunBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
        AntiaircraftGunUseDamage = float.Parse(xn["AntiaircraftGunUseDamage"].InnerText, CultureInfo.InvariantCulture);

        //Unit Phoneme Sound Index
        IdleSoundIndex = int.Parse(xn["IdleSoundIndex"].InnerText);
        DieSoundIndex = int.Parse(xn["DieSoundIndex"].InnerText);

        BreakSoundIndex = new List<int>();
        SkillOnSoundIndex = new List<int>();
        SkillOffSoundIndex = new List<int>();
        // The single loop fills three lists of different lengths. BreakSoundIndex gets entries 01
        // to 03 only while i < 3, and the skill on and off lists get 01 to 06. For example, at i =
        // 3 the break list is skipped and SkillOnSoundIndex04 and SkillOffSoundIndex04 are read.
        for (int i = 0; i < 6; i++)
        {
            if(i < 3)
                BreakSoundIndex.Add(int.Parse(xn["BreakSoundIndex0" + (i + 1)].InnerText));
            SkillOnSoundIndex.Add(int.Parse(xn["SkillOnSoundIndex0" + (i + 1)].InnerText));
            SkillOffSoundIndex.Add(int.Parse(xn["SkillOffSoundIndex0" + (i + 1)].InnerText));
        }
    
        AntiaircraftGunOnSoundIndex = int.Parse(xn["AntiaircraftGunOnSoundIndex"].InnerText);
    }

    /// <summary>
    /// Produces a blank record: null strings and weapon slots, zero for every number, and new empty
    /// lists. A later CopyUserShipData call can then fill it without finding leftover entries.
    /// </summary>
    public User_Ship_Data()                             //그냥 초기화
    {
        #region
        Ship_Index = null;

        Ship_Name = null;
        Ship_Description = null;

        Health_Point = 0;
        IncreaseHPFactor = 0;
        Power_Point = 0;
        Power_RecoveryInterval = 0;
        DestroyPowerResist = 0;

        MoveSpeed = 0f;
        MoveAccel = 0f;
        Rotate_Motility = 0f;
        Rotate_Accel = 0f;
        Rotate_Speed = 0f;

        View_Range = 0;

        Enemy_AI_Index = new List<int>();
        Enemy_Skill_Index = new List<int>();
        Skill_Index = new List<int>();

        WeaponSlot01 = null;
        WeaponSlot02 = null;
        WeaponSlot03 = null;
        WeaponSlot04 = null;
        WeaponSlot05 = null;
        WeaponSlot06 = null;
        BreakResist = 0;
        MaxBreakResistType01 = 0;
        MaxBreakResistType02 = 0;
        MaxBreakResistType03 = 0;
        BreakRecoveryTime = 0;

        WarpBreakRecovery = 0;

        AntiaircraftGunViewRange = 0 ;
        AntiaircraftGunBulletSpeed = 0;
        AntiaircraftGunUseDamage = 0;

        //Unit Phoneme Sound Index
        IdleSoundIndex = 0;
        DieSoundIndex = 0;
        BreakSoundIndex = new List<int>();
        SkillOnSoundIndex = new List<int>();
        SkillOffSoundIndex = new List<int>();
        AntiaircraftGunOnSoundIndex = 0;

        #endregion
    }

    /// <summary>
    /// Builds an independent copy of CopyData. Scalars and strings are assigned, while list
    /// elements are appended to this instance's lists instead of taking the source's references.
    /// Unlike CopyUserShipData, nothing is cleared first, so the entries land after whatever the
    /// lists already hold when this body starts.
    /// </summary>
    public User_Ship_Data(User_Ship_Data CopyData)          //복사해서 넣어주기
    {
        #region
        Ship_Index = CopyData.Ship_Index;

        Ship_Name = CopyData.Ship_Name;
        Ship_Description = CopyData.Ship_Description;

        Health_Point = CopyData.Health_Point;
        IncreaseHPFactor = CopyData.IncreaseHPFactor;
        Power_Point = CopyData.Power_Point;
        Power_RecoveryInterval = CopyData.Power_RecoveryInterval;
        DestroyPowerResist = CopyData.DestroyPowerResist;

        MoveSpeed = CopyData.MoveSpeed;
        MoveAccel = CopyData.MoveAccel;
        Rotate_Motility = CopyData.Rotate_Motility;
        Rotate_Accel = CopyData.Rotate_Accel;
        Rotate_Speed = CopyData.Rotate_Speed;

        View_Range = CopyData.View_Range;

        //AI
        foreach (int Index in CopyData.Enemy_AI_Index)
        {
            Enemy_AI_Index.Add(Index);
        }

        foreach (int Index in CopyData.Enemy_Skill_Index)
        {
            Enemy_Skill_Index.Add(Index);
        }
        foreach (int Index in CopyData.Skill_Index)
        {
            Skill_Index.Add(Index);
        }


        //Wepon
        WeaponSlot01 = CopyData.WeaponSlot01;
        WeaponSlot02 = CopyData.WeaponSlot02;
        WeaponSlot03 = CopyData.WeaponSlot03;
        WeaponSlot04 = CopyData.WeaponSlot04;
        WeaponSlot05 = CopyData.WeaponSlot05;
        WeaponSlot06 = CopyData.WeaponSlot06;
        BreakResist = CopyData.BreakResist;
        MaxBreakResistType01 = CopyData.MaxBreakResistType01;
        MaxBreakResistType02 = CopyData.MaxBreakResistType02;
        MaxBreakResistType03 = CopyData.MaxBreakResistType03;
        BreakRecoveryTime = CopyData.BreakRecoveryTime;

        WarpBreakRecovery = CopyData.WarpBreakRecovery;

        AntiaircraftGunViewRange = CopyData.AntiaircraftGunViewRange;
        AntiaircraftGunBulletSpeed = CopyData.AntiaircraftGunBulletSpeed;
        AntiaircraftGunUseDamage = CopyData.AntiaircraftGunUseDamage;

        //Unit Phoneme Sound Index
        IdleSoundIndex = CopyData.IdleSoundIndex;
        DieSoundIndex = CopyData.DieSoundIndex;
        // The sound lists are copied element by element too. Afterwards, changing CopyData's break
        // or skill sound lists does not affect this record.
        foreach (int Index in CopyData.BreakSoundIndex)
        {
            BreakSoundIndex.Add(Index);
        }
        foreach (int Index in CopyData.SkillOnSoundIndex)
        {
            SkillOnSoundIndex.Add(Index);
        }
        foreach (int Index in CopyData.SkillOffSoundIndex)
        {
            SkillOffSoundIndex.Add(Index);
        }
        // Like BreakSoundIndex, the anti-aircraft gun sound is a plain integer index, so direct
        // assignment makes it fully independent of the source.
        AntiaircraftGunOnSoundIndex = CopyData.AntiaircraftGunOnSoundIndex;

        #endregion

    }
}
