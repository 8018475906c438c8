/*
 * Builds one enemy ship's stat record from XML and combines such records by copying or adding them
 * field by field. The single-node constructor walks a node's children in document order, so
 * elements may be missing or out of order; numbered entries are gathered into tempStack lists and
 * then appended to the record's lists in suffix order. The list-based constructor finds the row
 * whose Index matches and reads a fixed set of elements, all but the weapon slots being required.
 * CopyEnemyShipData overwrites this record, MergeEnemyShipData adds another record into it in
 * place, and MergeAandBEnemyShipData returns the sum of two records as a new object.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// All the fields it fills are inherited from Enemy_Ship_Table, whose copy and merge methods this
/// class overrides.
/// </summary>
public class Enemy_Ship_Data : Enemy_Ship_Table
{
	// Enemy_Ship_Data() 생성자 오버로딩 구현

	public Enemy_Ship_Data(XmlNode xn)
	{
		// Numbered elements can arrive in any order, so each one is kept here with its element
		// name and sorted into place by suffix once every child has been read.
		List<tempStack> AI = new List<tempStack>();
		List<tempStack> AISkill = new List<tempStack>();
		List<tempStack> DefaultSkill = new List<tempStack>();
		List<tempStack> BreakSkill = new List<tempStack>();
		List<tempStack> SkillOn = new List<tempStack>();
		List<tempStack> SkillOff = new List<tempStack>();

		// Each child name picks one case, and unknown names are skipped. The value is read back
		// through xn[name], which returns the first child with that name. If an element is
		// repeated, every copy therefore reads the first copy's text.
		for (int i = 0; i < xn.ChildNodes.Count; i++)
		{
			string InnerName = xn.ChildNodes[i].Name;

			switch (InnerName)
			{
			case "Index": 
				// Without an Index child, Ship_Index keeps whatever value it had before this
				// constructor ran.
				Ship_Index = xn["Index"].InnerText; 
				break;
			
			case "NameKor": 
				Ship_Name = xn["NameKor"].InnerText;
				break;

			case "PartsType":
				// A PartsType value of "1", "2" or "3" goes into exactly one of the three slots
				// and clears the other two. Any other value leaves all three unchanged. Cases run
				// in document order, so a FrontPartsType, MiddlePartsType or BackPartsType element
				// that comes later overwrites what this case set.
				string temp1 = xn["PartsType"].InnerText;
				switch(temp1)
				{
				case "1":
					FrontPartsType = temp1;
					MiddlePartsType = null;
					BackPartsType = null;
					break;

				case "2":
					FrontPartsType = null;
					MiddlePartsType = temp1;
					BackPartsType = null;
					break;

				case "3":
					FrontPartsType = null;
					MiddlePartsType = null;
					BackPartsType = temp1;
					break;
				}
				break;

			case "FrontPartsType":
				FrontPartsType = xn["FrontPartsType"].InnerText;
				break;

			case "MiddlePartsType":
				MiddlePartsType = xn["MiddlePartsType"].InnerText;
				break;

			case "BackPartsType":
				BackPartsType = xn["BackPartsType"].InnerText;
				break;

			case "HP": 
				// int.Parse with no culture uses the current culture and throws FormatException on
				// text that is not an integer, which aborts the constructor.
				Health_Point = int.Parse(xn["HP"].InnerText); 
				break;
					
			case "IncreaseHPFactor": 
				// Floats are parsed with the invariant culture, so "1.5" reads as one and a half
				// whatever the machine's locale is.
				IncreaseHPFactor = float.Parse(xn["IncreaseHPFactor"].InnerText, CultureInfo.InvariantCulture); 
				break;

			case "Power": 
				Power_Point = int.Parse(xn["Power"].InnerText); 
				break;

			case "PowerRecovery": 
				Power_RecoveryInterval = int.Parse(xn["PowerRecovery"].InnerText); 
				break;

			case "DestroyPowerResist": 
				DestroyPowerResist = int.Parse(xn["DestroyPowerResist"].InnerText); 
				break;

			case "RewardGold": 
				RewardGold = int.Parse(xn["RewardGold"].InnerText); 
				break;

			case "RewardParticle": 
				RewardParticle = int.Parse(xn["RewardParticle"].InnerText); 
				break;

			case "ResultScore": 
				ResultScore = int.Parse(xn["ResultScore"].InnerText); 
				break;
			
			case "MoveSpeed": 
				MoveSpeed = float.Parse(xn["MoveSpeed"].InnerText, CultureInfo.InvariantCulture); 
				break;

			case "MoveSpeedAccel": 
				MoveAccel = float.Parse(xn["MoveSpeedAccel"].InnerText, CultureInfo.InvariantCulture); 
				break;

			case "VesselRotateAngle": 
				Rotate_Motility = float.Parse(xn["VesselRotateAngle"].InnerText, CultureInfo.InvariantCulture); 
				break;

			case "RotateAccel":
				Rotate_Accel = float.Parse(xn["RotateAccel"].InnerText, CultureInfo.InvariantCulture); 
				break;

			case "RotateAngle": 
				Rotate_Speed = float.Parse(xn["RotateAngle"].InnerText, CultureInfo.InvariantCulture); 
				break;

			// The element name is spelled "SerchRange" and must match the XML exactly.
			case "SerchRange": 
				View_Range = int.Parse(xn["SerchRange"].InnerText); 
				break;

			case "AIPattern01":
				// Only the suffixes 01 to 05 are collected. An AIPattern06 element would fall
				// through the switch and be ignored.
				AI.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "AIPattern02":
				AI.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "AIPattern03":
				AI.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "AIPattern04":
				AI.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "AIPattern05":
				AI.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
				
			case "AISkillPattern01":
				// The AISkillPattern entries accept suffixes 01 to 06.
				AISkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "AISkillPattern02":
				AISkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "AISkillPattern03":
				AISkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "AISkillPattern04":
				AISkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "AISkillPattern05":
				AISkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "AISkillPattern06":
				AISkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "DefaultSkill01":
				// The DefaultSkill entries accept suffixes 01 to 06 and are later appended to
				// Skill_Index.
				DefaultSkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "DefaultSkill02":
				DefaultSkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "DefaultSkill03":
				DefaultSkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "DefaultSkill04":
				DefaultSkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "DefaultSkill05":
				DefaultSkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
					
			case "DefaultSkill06":
				DefaultSkill.Add (new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "WeaponSlot01":
				// Weapon slots are kept as raw strings and are never parsed.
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

			case "BreakResist":
				BreakResist = int.Parse(xn["BreakResist"].InnerText); 
				break;

			case "MaxBreakResistType01":
				MaxBreakResistType01 = int.Parse(xn["MaxBreakResistType01"].InnerText); 
				break;

			case "MaxBreakResistType02":
				MaxBreakResistType02 = int.Parse(xn["MaxBreakResistType02"].InnerText); 
				break;

			case "MaxBreakResistType03":
				MaxBreakResistType03 = int.Parse(xn["MaxBreakResistType03"].InnerText); 
				break;

			case "BreakRecoveryTime":
				BreakRecoveryTime = int.Parse(xn["BreakRecoveryTime"].InnerText); 
				break;

			case "AntiaircraftGunViewRange":
				AntiaircraftGunViewRange = float.Parse(xn["AntiaircraftGunViewRange"].InnerText, CultureInfo.InvariantCulture);
				break;

			case "AntiaircraftGunBulletSpeed":
				AntiaircraftGunBulletSpeed = float.Parse(xn["AntiaircraftGunBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
				break;

			case "AntiaircraftGunUseDamage":
				AntiaircraftGunUseDamage = float.Parse(xn["AntiaircraftGunUseDamage"].InnerText, CultureInfo.InvariantCulture);
				break;

			case "IdleSoundIndex":
				IdleSoundIndex = int.Parse(xn["IdleSoundIndex"].InnerText);
				break;

			case "DieSoundIndex":
				DieSoundIndex = int.Parse(xn["DieSoundIndex"].InnerText);
				break;

			case "BreakSoundIndex01":
				// Break sounds have three numbered entries, while the skill on and off sounds
				// further down have six each.
				BreakSkill.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "BreakSoundIndex02":
				BreakSkill.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "BreakSoundIndex03":
				BreakSkill.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "SkillOnSoundIndex01":
				SkillOn.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "SkillOnSoundIndex02":
				SkillOn.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "SkillOnSoundIndex03":
				SkillOn.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "SkillOnSoundIndex04":
				SkillOn.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "SkillOnSoundIndex05":
				SkillOn.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "SkillOnSoundIndex06":
				SkillOn.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "SkillOffSoundIndex01":
				SkillOff.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
				
			case "SkillOffSoundIndex02":
				SkillOff.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
				
			case "SkillOffSoundIndex03":
				SkillOff.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
				
			case "SkillOffSoundIndex04":
				SkillOff.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
				
			case "SkillOffSoundIndex05":
				SkillOff.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;
				
			case "SkillOffSoundIndex06":
				SkillOff.Add(new tempStack(InnerName, int.Parse(xn[InnerName].InnerText)));
				break;

			case "AntiaircraftGunOnSoundIndex":
				AntiaircraftGunOnSoundIndex = int.Parse(xn["AntiaircraftGunOnSoundIndex"].InnerText);
				break;
			}
		}

		//AI initializing;
		int ai_index = 0;
		// Each pass looks for the entry whose name ends in the next number, taken as the target
		// list's current Count plus one. When it finds that entry, it moves the entry and restarts
		// at zero, because the removal shifts the items that remain. Example: collected [03=7,
		// 01=4, 02=9] gives 01, then 02, then 03, so Enemy_AI_Index receives [4, 9, 7]. If 02 is
		// absent, 03 never matches, the scan runs off the end, and 03 is dropped.
		while(ai_index < AI.Count)
		{
			// The expected name is built from the target list's Count. If Enemy_AI_Index already
			// holds entries, matching starts at a higher suffix than 01.
			if(AI[ai_index].IndexName == "AIPattern0"+(Enemy_AI_Index.Count+1))
			{
				Enemy_AI_Index.Add(AI[ai_index].Data);
				AI.RemoveAt(ai_index);
				ai_index=0;
			}
			else
			{
				ai_index++;
			}
		}
		
		//AISkill initializing;
		int aiskill_index = 0;
		while(aiskill_index < AISkill.Count)
		{
			// This uses the same suffix ordering as the AI loop, but fills Enemy_Skill_Index from
			// the AISkillPattern entries.
			if(AISkill[aiskill_index].IndexName == "AISkillPattern0"+(Enemy_Skill_Index.Count+1))
			{
				Enemy_Skill_Index.Add(AISkill[aiskill_index].Data);
				AISkill.RemoveAt(aiskill_index);
				aiskill_index=0;
			}
			else
			{
				aiskill_index++;
			}
		}
		
		//DefaultSkill initializing;
		int default_index = 0;
		while(default_index < DefaultSkill.Count)
		{
			// The DefaultSkill entries go into Skill_Index in 01, 02, ... order. A gap in the
			// numbering stops the transfer at that gap.
			if(DefaultSkill[default_index].IndexName == "DefaultSkill0"+(Skill_Index.Count+1))
			{
				Skill_Index.Add(DefaultSkill[default_index].Data);
				DefaultSkill.RemoveAt(default_index);
				default_index=0;
			}
			else
			{
				default_index++;
			}
		}

		int break_index = 0;
		// The same ordering fills BreakSoundIndex from the collected break sound entries.
		while(break_index < BreakSkill.Count)
		{
			if(BreakSkill[break_index].IndexName == "BreakSoundIndex0"+(BreakSoundIndex.Count+1))
			{
				BreakSoundIndex.Add(BreakSkill[break_index].Data);
				BreakSkill.RemoveAt(break_index);
				break_index=0;
			}
			else
			{
				break_index++;
			}
		}
		
		int skillon_index = 0;
		while(skillon_index < SkillOn.Count)
		{
			// A duplicate SkillOnSoundIndex element can match only while the count equals its
			// suffix minus one. The second copy is therefore left behind and discarded.
			if(SkillOn[skillon_index].IndexName == "SkillOnSoundIndex0"+(SkillOnSoundIndex.Count+1))
			{
				SkillOnSoundIndex.Add(SkillOn[skillon_index].Data);
				SkillOn.RemoveAt(skillon_index);
				skillon_index=0;
			}
			else
			{
				skillon_index++;
			}
		}
		
		int skilloff_index = 0;
		while(skilloff_index < SkillOff.Count)
		{
			// The SkillOff entries fill SkillOffSoundIndex in suffix order. Anything still left in
			// the temporary lists once a loop ends goes out of scope unused.
			if(SkillOff[skilloff_index].IndexName == "SkillOffSoundIndex0"+(SkillOffSoundIndex.Count+1))
			{
				SkillOffSoundIndex.Add(SkillOff[skilloff_index].Data);
				SkillOff.RemoveAt(skilloff_index);
				skilloff_index=0;
			}
			else
			{
				skilloff_index++;
			}
		}
	}

	/// <summary>
	/// Scans elem_Ship for the row whose Index text equals index and fills the record from that row
	/// alone. The elem_AI and elem_Skill arguments are not read.
	/// </summary>
	public Enemy_Ship_Data(XmlNodeList elem_Ship, string index, XmlNodeList elem_AI, XmlNodeList elem_Skill)
	{
		// Ship_Data
		foreach (XmlNode item in elem_Ship)
		{
			// If a row has no Index child, item["Index"] is null and this comparison throws. If no
			// row matches, the constructor sets nothing.
			if (item["Index"].InnerText == index)
			{
				// Ship_Table
				Ship_Index = item["Index"].InnerText;
				Ship_Name = item["NameKor"].InnerText;
				// Unlike the single-node constructor, this one requires all three parts-type
				// elements. A missing one gives a null node and a NullReferenceException.
				FrontPartsType = item["FrontPartsType"].InnerText;
				MiddlePartsType = item["MiddlePartsType"].InnerText;
				BackPartsType = item["BackPartsType"].InnerText;
				Health_Point = int.Parse(item["HP"].InnerText);
				IncreaseHPFactor = float.Parse(item["IncreaseHPFactor"].InnerText, CultureInfo.InvariantCulture);
				Power_Point = int.Parse(item["Power"].InnerText);
				Power_RecoveryInterval = int.Parse(item["PowerRecovery"].InnerText);
				DestroyPowerResist = int.Parse(item["DestroyPowerResist"].InnerText);
				RewardGold = int.Parse(item["RewardGold"].InnerText);
				RewardParticle = int.Parse(item["RewardParticle"].InnerText);
				ResultScore = int.Parse(item["ResultScore"].InnerText);
				MoveSpeed = float.Parse(item["MoveSpeed"].InnerText, CultureInfo.InvariantCulture);
				MoveAccel = float.Parse(item["MoveSpeedAccel"].InnerText, CultureInfo.InvariantCulture);
				Rotate_Motility = float.Parse(item["VesselRotateAngle"].InnerText, CultureInfo.InvariantCulture);
				Rotate_Accel = float.Parse(item["RotateAccel"].InnerText, CultureInfo.InvariantCulture);
				Rotate_Speed = float.Parse(item["RotateAngle"].InnerText, CultureInfo.InvariantCulture);
				View_Range = int.Parse(item["SerchRange"].InnerText);
				
				
				// Ship_Data
				string temp = null;
				
				// Exactly five AIPattern elements (01 to 05) are required and appended in that
				// order.
				for (int j = 0; j < 5; j++)
				{
					temp = item["AIPattern0" + (j + 1)].InnerText;
					Enemy_AI_Index.Add(int.Parse(temp));
				}
				
				// Exactly six AISkillPattern elements (01 to 06) are required.
				for (int j = 0; j < 6; j++)
				{
					temp = item["AISkillPattern0" + (j + 1)].InnerText;
					Enemy_Skill_Index.Add(int.Parse(temp));
				}
				
				// Skill_Index is replaced by a fresh list, so only these six DefaultSkill values
				// remain. The AI and skill lists above are appended to instead, and they keep any
				// earlier entries.
				Skill_Index = new List<int>();
				
				for (int j = 1; j < 7; j++)
				{
					string temp_string_Skill_Index = "DefaultSkill0" + j;
					Skill_Index.Add(int.Parse(item[temp_string_Skill_Index].InnerText));
				}
				
				// Weapon slots are optional here. They are cleared first so that a slot missing
				// from the row ends up null rather than keeping an older value.
				WeaponSlot01 = null;
				WeaponSlot02 = null;
				WeaponSlot03 = null;
				WeaponSlot04 = null;
				WeaponSlot05 = null;
				WeaponSlot06 = null;
				
				// Scanning the child names, rather than indexing directly, avoids the null node
				// that item["WeaponSlotNN"] would return for an absent slot.
				for (int j = 0; j < item.ChildNodes.Count; j++)
				{
					switch (item.ChildNodes[j].Name)
					{
					case "WeaponSlot01": 
						WeaponSlot01 = item["WeaponSlot01"].InnerText; 
						break;

					case "WeaponSlot02": 
						WeaponSlot02 = item["WeaponSlot02"].InnerText; 
						break;

					case "WeaponSlot03": 
						WeaponSlot03 = item["WeaponSlot03"].InnerText; 
						break;

					case "WeaponSlot04": 
						WeaponSlot04 = item["WeaponSlot04"].InnerText; 
						break;

					case "WeaponSlot05": 
						WeaponSlot05 = item["WeaponSlot05"].InnerText; 
						break;

					case "WeaponSlot06": 
						WeaponSlot06 = item["WeaponSlot06"].InnerText; 
						break;
					}
				}
				
				BreakResist = int.Parse(item["BreakResist"].InnerText);
				MaxBreakResistType01 = int.Parse(item["MaxBreakResistType01"].InnerText);
				MaxBreakResistType02 = int.Parse(item["MaxBreakResistType02"].InnerText);
				MaxBreakResistType03 = int.Parse(item["MaxBreakResistType03"].InnerText);
				BreakRecoveryTime = int.Parse(item["BreakRecoveryTime"].InnerText);
				
				AntiaircraftGunViewRange = float.Parse(item["AntiaircraftGunViewRange"].InnerText, CultureInfo.InvariantCulture);
				AntiaircraftGunBulletSpeed = float.Parse(item["AntiaircraftGunBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
				AntiaircraftGunUseDamage = float.Parse(item["AntiaircraftGunUseDamage"].InnerText, CultureInfo.InvariantCulture);
				
				IdleSoundIndex = int.Parse(item["IdleSoundIndex"].InnerText);
				DieSoundIndex = int.Parse(item["DieSoundIndex"].InnerText);
				
				// A single loop fills three lists. Only j from 0 to 2 adds to BreakSoundIndex,
				// giving 01 to 03, while SkillOn and SkillOff each receive 01 to 06.
				for (int j = 0; j < 6; j++)
				{
					if (j < 3)
					{
						BreakSoundIndex.Add(int.Parse(item["BreakSoundIndex0" + (j + 1)].InnerText));
					}
					SkillOnSoundIndex.Add(int.Parse(item["SkillOnSoundIndex0" + (j + 1)].InnerText));
					SkillOffSoundIndex.Add(int.Parse(item["SkillOffSoundIndex0" + (j + 1)].InnerText));
				}
				
				AntiaircraftGunOnSoundIndex = int.Parse(item["AntiaircraftGunOnSoundIndex"].InnerText);


				
				// Only the first row with a matching Index is used, and any later duplicates are
				// ignored.
				break;
			}
		}
	}

	/// <summary>
	/// Produces an empty record with zero and null values and new empty lists.
	/// MergeAandBEnemyShipData uses this as its blank result before adding the two inputs.
	/// </summary>
	public Enemy_Ship_Data() // 생성자 오버로딩 : default
	{
		Ship_Index = null;
		Ship_Name = null;
		FrontPartsType = null;
		MiddlePartsType = null;
		BackPartsType = null;
		Health_Point = 0;
		IncreaseHPFactor = 0;
		Power_Point = 0;
		Power_RecoveryInterval = 0;
		DestroyPowerResist = 0;
		RewardGold = 0;
		RewardParticle = 0;
		ResultScore = 0;
		MoveSpeed = 0;
		MoveAccel = 0;
		Rotate_Motility = 0;
		Rotate_Accel = 0;
		Rotate_Speed = 0;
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
		AntiaircraftGunViewRange = 0f;
		AntiaircraftGunBulletSpeed = 0f;
		AntiaircraftGunUseDamage = 0f;
		IdleSoundIndex = 0;
		DieSoundIndex = 0;
		BreakSoundIndex = new List<int>();
		SkillOnSoundIndex = new List<int>();
		SkillOffSoundIndex = new List<int>();
		AntiaircraftGunOnSoundIndex = 0;
	}

	/// <summary>
	/// Copies scalars and strings directly, and copies list contents element by element. The lists
	/// are appended to rather than replaced, so this record's list fields must already be non-null
	/// before the body runs.
	/// </summary>
	public Enemy_Ship_Data(Enemy_Ship_Data CopyData) // 생성자 오버로딩 : 인수 존재
	{
		this.Ship_Index = CopyData.Ship_Index;
		this.Ship_Name = CopyData.Ship_Name;
		this.FrontPartsType = CopyData.FrontPartsType;
		this.MiddlePartsType = CopyData.MiddlePartsType;
		this.BackPartsType = CopyData.BackPartsType;
		this.Health_Point = CopyData.Health_Point;
		this.IncreaseHPFactor = CopyData.IncreaseHPFactor;
		this.Power_Point = CopyData.Power_Point;
		this.Power_RecoveryInterval = CopyData.Power_RecoveryInterval;
		this.DestroyPowerResist = CopyData.DestroyPowerResist;
		this.RewardGold = CopyData.RewardGold;
		this.RewardParticle = CopyData.RewardParticle;
		this.ResultScore = CopyData.ResultScore;
		this.MoveSpeed = CopyData.MoveSpeed;
		this.MoveAccel = CopyData.MoveAccel;
		this.Rotate_Motility = CopyData.Rotate_Motility;
		this.Rotate_Accel = CopyData.Rotate_Accel;
		this.Rotate_Speed = CopyData.Rotate_Speed;
		this.View_Range = CopyData.View_Range;
		// Adding the items one by one means that later edits to CopyData's lists do not reach this
		// record.
		foreach(int item in CopyData.Enemy_AI_Index)
			this.Enemy_AI_Index.Add(item);
		foreach(int item in CopyData.Enemy_Skill_Index)
			this.Enemy_Skill_Index.Add(item);
		foreach(int item in CopyData.Skill_Index)
			this.Skill_Index.Add(item);
		this.WeaponSlot01 = CopyData.WeaponSlot01;
		this.WeaponSlot02 = CopyData.WeaponSlot02;
		this.WeaponSlot03 = CopyData.WeaponSlot03;
		this.WeaponSlot04 = CopyData.WeaponSlot04;
		this.WeaponSlot05 = CopyData.WeaponSlot05;
		this.WeaponSlot06 = CopyData.WeaponSlot06;
		this.BreakResist = CopyData.BreakResist;
		
		this.MaxBreakResistType01 = CopyData.MaxBreakResistType01;
		this.MaxBreakResistType02 = CopyData.MaxBreakResistType02;
		this.MaxBreakResistType03 = CopyData.MaxBreakResistType03;
		this.BreakRecoveryTime = CopyData.BreakRecoveryTime;
		this.AntiaircraftGunViewRange = CopyData.AntiaircraftGunViewRange;
		this.AntiaircraftGunBulletSpeed = CopyData.AntiaircraftGunBulletSpeed;
		this.AntiaircraftGunUseDamage = CopyData.AntiaircraftGunUseDamage;
		this.IdleSoundIndex = CopyData.IdleSoundIndex;
		this.DieSoundIndex = CopyData.DieSoundIndex;
		foreach(int item in CopyData.BreakSoundIndex)
			this.BreakSoundIndex.Add(item);
		foreach(int item in CopyData.SkillOnSoundIndex)
			this.SkillOnSoundIndex.Add(item);
		foreach(int item in CopyData.SkillOffSoundIndex)
			this.SkillOffSoundIndex.Add(item);
		this.AntiaircraftGunOnSoundIndex = CopyData.AntiaircraftGunOnSoundIndex;
	}

	/// <summary>
	/// Overwrites every field from CopyData. Each list is replaced with a new List built from the
	/// source, so the two records share no list instances afterwards.
	/// </summary>
	public override void CopyEnemyShipData(Enemy_Ship_Data CopyData)
	{
		this.Ship_Index = CopyData.Ship_Index;
		this.Ship_Name = CopyData.Ship_Name;
		this.FrontPartsType = CopyData.FrontPartsType;
		this.MiddlePartsType = CopyData.MiddlePartsType;
		this.BackPartsType = CopyData.BackPartsType;
		this.Health_Point = CopyData.Health_Point;
		this.IncreaseHPFactor = CopyData.IncreaseHPFactor;
		this.Power_Point = CopyData.Power_Point;
		this.Power_RecoveryInterval = CopyData.Power_RecoveryInterval;
		this.DestroyPowerResist = CopyData.DestroyPowerResist;
		this.RewardGold = CopyData.RewardGold;
		this.RewardParticle = CopyData.RewardParticle;
		this.ResultScore = CopyData.ResultScore;
		this.MoveSpeed = CopyData.MoveSpeed;
		this.MoveAccel = CopyData.MoveAccel;
		this.Rotate_Motility = CopyData.Rotate_Motility;
		this.Rotate_Accel = CopyData.Rotate_Accel;
		this.Rotate_Speed = CopyData.Rotate_Speed;
		this.View_Range = CopyData.View_Range;
		this.Enemy_AI_Index = new List<int>(CopyData.Enemy_AI_Index);
		this.Enemy_Skill_Index = new List<int>(CopyData.Enemy_Skill_Index);
		this.Skill_Index = new List<int>(CopyData.Skill_Index);
		this.WeaponSlot01 = CopyData.WeaponSlot01;
		this.WeaponSlot02 = CopyData.WeaponSlot02;
		this.WeaponSlot03 = CopyData.WeaponSlot03;
		this.WeaponSlot04 = CopyData.WeaponSlot04;
		this.WeaponSlot05 = CopyData.WeaponSlot05;
		this.WeaponSlot06 = CopyData.WeaponSlot06;
		this.BreakResist = CopyData.BreakResist;
		
		this.MaxBreakResistType01 = CopyData.MaxBreakResistType01;
		this.MaxBreakResistType02 = CopyData.MaxBreakResistType02;
		this.MaxBreakResistType03 = CopyData.MaxBreakResistType03;
		this.BreakRecoveryTime = CopyData.BreakRecoveryTime;
		this.AntiaircraftGunViewRange = CopyData.AntiaircraftGunViewRange;
		this.AntiaircraftGunBulletSpeed = CopyData.AntiaircraftGunBulletSpeed;
		this.AntiaircraftGunUseDamage = CopyData.AntiaircraftGunUseDamage;
		this.IdleSoundIndex = CopyData.IdleSoundIndex;
		this.DieSoundIndex = CopyData.DieSoundIndex;
		this.BreakSoundIndex = new List<int>(CopyData.BreakSoundIndex);
		this.SkillOnSoundIndex = new List<int>(CopyData.SkillOnSoundIndex);
		this.SkillOffSoundIndex = new List<int>(CopyData.SkillOffSoundIndex);
		this.AntiaircraftGunOnSoundIndex = CopyData.AntiaircraftGunOnSoundIndex;
	}

	/// <summary>
	/// Adds MergeData into this record in place. Ship_Index, Ship_Name and the three parts types
	/// are not touched.
	/// </summary>
	public override void MergeEnemyShipData(Enemy_Ship_Data MergeData)
	{
		this.Health_Point += MergeData.Health_Point;
		this.IncreaseHPFactor += MergeData.IncreaseHPFactor;
		this.Power_Point += MergeData.Power_Point;
		this.Power_RecoveryInterval += MergeData.Power_RecoveryInterval;
		this.DestroyPowerResist += MergeData.DestroyPowerResist;
		this.RewardGold += MergeData.RewardGold;
		this.RewardParticle += MergeData.RewardParticle;
		this.ResultScore += MergeData.ResultScore;
		this.MoveSpeed += MergeData.MoveSpeed;
		this.MoveAccel += MergeData.MoveAccel;
		this.Rotate_Motility += MergeData.Rotate_Motility;
		this.Rotate_Accel += MergeData.Rotate_Accel;
		this.Rotate_Speed += MergeData.Rotate_Speed;
		this.View_Range += MergeData.View_Range;
		// A list is summed element by element only when both lists have the same length. Otherwise
		// it stays unchanged. Example: [1,2] plus [10,20] gives [11,22], while [1,2] plus [10]
		// leaves [1,2].
		for(int i=0; i<this.Enemy_AI_Index.Count; i++)
		{
			if(this.Enemy_AI_Index.Count == MergeData.Enemy_AI_Index.Count)
			{
				this.Enemy_AI_Index[i] += MergeData.Enemy_AI_Index[i];
			}
		}
		for(int i=0; i<this.Enemy_Skill_Index.Count; i++)
		{
			if(this.Enemy_Skill_Index.Count == MergeData.Enemy_Skill_Index.Count)
			{
				this.Enemy_Skill_Index[i] += MergeData.Enemy_Skill_Index[i];
			}
		}
		for(int i=0; i<this.Skill_Index.Count; i++)
		{
			if(this.Skill_Index.Count == MergeData.Skill_Index.Count)
			{
				this.Skill_Index[i] += MergeData.Skill_Index[i];
			}
		}
		// The text "0" in MergeData means "keep this slot". Any other value replaces the slot,
		// including null, which clears it. Example: a slot holding "12" merged with "0" stays
		// "12", and merged with "30" becomes "30".
		if(MergeData.WeaponSlot01 != "0")
		{
			WeaponSlot01 = null;
			WeaponSlot01 = MergeData.WeaponSlot01;
		}
		if(MergeData.WeaponSlot02 != "0")
		{
			WeaponSlot02 = null;
			WeaponSlot02 = MergeData.WeaponSlot02;
		}
		if(MergeData.WeaponSlot03 != "0")
		{
			WeaponSlot03 = null;
			WeaponSlot03 = MergeData.WeaponSlot03;
		}
		if(MergeData.WeaponSlot04 != "0")
		{
			WeaponSlot04 = null;
			WeaponSlot04 = MergeData.WeaponSlot04;
		}
		if(MergeData.WeaponSlot05 != "0")
		{
			WeaponSlot05 = null;
			WeaponSlot05 = MergeData.WeaponSlot05;
		}
		if(MergeData.WeaponSlot06 != "0")
		{
			WeaponSlot06 = null;
			WeaponSlot06 = MergeData.WeaponSlot06;
		}
		// From here the scalar fields are added just like the numbers at the top, including the
		// sound indices, which are summed rather than replaced.
		this.BreakResist += MergeData.BreakResist;
		this.MaxBreakResistType01 += MergeData.MaxBreakResistType01;
		this.MaxBreakResistType02 += MergeData.MaxBreakResistType02;
		this.MaxBreakResistType03 += MergeData.MaxBreakResistType03;
		this.BreakRecoveryTime += MergeData.BreakRecoveryTime;
		this.AntiaircraftGunViewRange += MergeData.AntiaircraftGunViewRange;
		this.AntiaircraftGunBulletSpeed += MergeData.AntiaircraftGunBulletSpeed;
		this.AntiaircraftGunUseDamage += MergeData.AntiaircraftGunUseDamage;
		this.IdleSoundIndex += MergeData.IdleSoundIndex;
		this.DieSoundIndex += MergeData.DieSoundIndex;
		// The sound lists follow the same equal-length rule as the AI and skill lists.
		for(int i=0; i<this.BreakSoundIndex.Count; i++)
		{
			if(this.BreakSoundIndex.Count == MergeData.BreakSoundIndex.Count)
			{
				this.BreakSoundIndex[i] += MergeData.BreakSoundIndex[i];
			}
		}
		for(int i=0; i<this.SkillOnSoundIndex.Count; i++)
		{
			if(this.SkillOnSoundIndex.Count == MergeData.SkillOnSoundIndex.Count)
			{
				this.SkillOnSoundIndex[i] += MergeData.SkillOnSoundIndex[i];
			}
		}
		for(int i=0; i<this.SkillOffSoundIndex.Count; i++)
		{
			if(this.SkillOffSoundIndex.Count == MergeData.SkillOffSoundIndex.Count)
			{
				this.SkillOffSoundIndex[i] += MergeData.SkillOffSoundIndex[i];
			}
		}
		this.AntiaircraftGunOnSoundIndex += MergeData.AntiaircraftGunOnSoundIndex;
	}

	/// <summary>
	/// Returns a new record that holds the sum of this record and MergeData, and leaves both inputs
	/// unchanged. The result starts from the default constructor, so Ship_Index, Ship_Name and the
	/// parts types stay null.
	/// </summary>
	public override Enemy_Ship_Data MergeAandBEnemyShipData(Enemy_Ship_Data MergeData) // 두 개의 데이터를 더해 준다.
	{
		Enemy_Ship_Data NewData = new Enemy_Ship_Data();

		NewData.Health_Point = this.Health_Point + MergeData.Health_Point;
		NewData.IncreaseHPFactor = this.IncreaseHPFactor + MergeData.IncreaseHPFactor;
		NewData.Power_Point = this.Power_Point + MergeData.Power_Point;
		NewData.Power_RecoveryInterval = this.Power_RecoveryInterval + MergeData.Power_RecoveryInterval;
		NewData.DestroyPowerResist = this.DestroyPowerResist + MergeData.DestroyPowerResist;
		NewData.RewardGold = this.RewardGold + MergeData.RewardGold;
		NewData.RewardParticle = this.RewardParticle + MergeData.RewardParticle;
		NewData.ResultScore = this.ResultScore + MergeData.ResultScore;
		NewData.MoveSpeed = this.MoveSpeed + MergeData.MoveSpeed;
		NewData.MoveAccel = this.MoveAccel + MergeData.MoveAccel;
		NewData.Rotate_Motility = this.Rotate_Motility + MergeData.Rotate_Motility;
		NewData.Rotate_Accel = this.Rotate_Accel + MergeData.Rotate_Accel;
		NewData.Rotate_Speed = this.Rotate_Speed + MergeData.Rotate_Speed;
		NewData.View_Range = this.View_Range + MergeData.View_Range;

		// BigList and SmallList only point at the longer and the shorter source list, and they are
		// only read. Elements are summed pairwise and the longer list's tail is kept. Example:
		// [1,2,3] and [10,20] give [11,22,3]. When the lengths are equal, this record's list
		// counts as the bigger one.
		List<int> BigList = new List<int>();
		List<int> SmallList = new List<int>();

		if(this.Enemy_AI_Index.Count >= MergeData.Enemy_AI_Index.Count)
		{
			BigList = this.Enemy_AI_Index;
			SmallList = MergeData.Enemy_AI_Index;
		}
		else
		{
			BigList = MergeData.Enemy_AI_Index;
			SmallList = this.Enemy_AI_Index;
		}

		// The result list always has the length of the longer input.
		for(int i=0; i<BigList.Count; i++)
		{
			if(i < SmallList.Count)
			{
				NewData.Enemy_AI_Index.Add(BigList[i] + SmallList[i]);
			}
			else
			{
				NewData.Enemy_AI_Index.Add(BigList[i]);
			}
		}

		BigList = new List<int>();
		SmallList = new List<int>();

		if(this.Enemy_Skill_Index.Count >= MergeData.Enemy_Skill_Index.Count)
		{
			BigList = this.Enemy_Skill_Index;
			SmallList = MergeData.Enemy_Skill_Index;
		}
		else
		{
			BigList = MergeData.Enemy_Skill_Index;
			SmallList = this.Enemy_Skill_Index;
		}

		for(int i=0; i<BigList.Count; i++)
		{
			if(i < SmallList.Count)
			{
				NewData.Enemy_Skill_Index.Add(BigList[i] + SmallList[i]);
			}
			else
			{
				NewData.Enemy_Skill_Index.Add(BigList[i]);
			}
		}

		BigList = new List<int>();
		SmallList = new List<int>();

		if(this.Skill_Index.Count >= MergeData.Skill_Index.Count)
		{
			BigList = this.Skill_Index;
			SmallList = MergeData.Skill_Index;
		}
		else
		{
			BigList = MergeData.Skill_Index;
			SmallList = this.Skill_Index;
		}

		for(int i=0; i<BigList.Count; i++)
		{
			if(i < SmallList.Count)
			{
				NewData.Skill_Index.Add(BigList[i] + SmallList[i]);
			}
			else
			{
				NewData.Skill_Index.Add(BigList[i]);
			}
		}

		BigList = new List<int>();
		SmallList = new List<int>();

		// Weapon slots are combined by string concatenation. A "0" on either side is skipped, and
		// C# concatenation turns a null operand into empty text.
		string A = null;
		string B = null;

		if(this.WeaponSlot01 != "0")
			A = this.WeaponSlot01;

		if(MergeData.WeaponSlot01 != "0")
			B = MergeData.WeaponSlot01;

		// Examples: "5" and "0" give "5", "5" and "7" give "57", and "0" with "0" gives an empty
		// string rather than null or "0".
		NewData.WeaponSlot01 = A + B;

		A = null;
		B = null;

		if(this.WeaponSlot02 != "0")
			A = this.WeaponSlot02;
		
		if(MergeData.WeaponSlot02 != "0")
			B = MergeData.WeaponSlot02;
		
		NewData.WeaponSlot02 = A + B;

		A = null;
		B = null;

		if(this.WeaponSlot03 != "0")
			A = this.WeaponSlot03;
		
		if(MergeData.WeaponSlot03 != "0")
			B = MergeData.WeaponSlot03;
		
		NewData.WeaponSlot03 = A + B;

		A = null;
		B = null;

		if(this.WeaponSlot04 != "0")
			A = this.WeaponSlot04;
		
		if(MergeData.WeaponSlot04 != "0")
			B = MergeData.WeaponSlot04;
		
		NewData.WeaponSlot04 = A + B;

		A = null;
		B = null;

		if(this.WeaponSlot05 != "0")
			A = this.WeaponSlot05;
		
		if(MergeData.WeaponSlot05 != "0")
			B = MergeData.WeaponSlot05;
		
		NewData.WeaponSlot05 = A + B;

		A = null;
		B = null;

		if(this.WeaponSlot06 != "0")
			A = this.WeaponSlot06;
		
		if(MergeData.WeaponSlot06 != "0")
			B = MergeData.WeaponSlot06;
		
		NewData.WeaponSlot06 = A + B;

		NewData.BreakResist = this.BreakResist + MergeData.BreakResist;

		NewData.MaxBreakResistType01 = this.MaxBreakResistType01 + MergeData.MaxBreakResistType01;
		NewData.MaxBreakResistType02 = this.MaxBreakResistType02 + MergeData.MaxBreakResistType02;
		NewData.MaxBreakResistType03 = this.MaxBreakResistType03 + MergeData.MaxBreakResistType03;
		NewData.BreakRecoveryTime = this.BreakRecoveryTime + MergeData.BreakRecoveryTime;
		NewData.AntiaircraftGunViewRange = this.AntiaircraftGunViewRange + MergeData.AntiaircraftGunViewRange;
		NewData.AntiaircraftGunBulletSpeed = this.AntiaircraftGunBulletSpeed + MergeData.AntiaircraftGunBulletSpeed;
		NewData.AntiaircraftGunUseDamage = this.AntiaircraftGunUseDamage + MergeData.AntiaircraftGunUseDamage;
		NewData.IdleSoundIndex = this.IdleSoundIndex + MergeData.IdleSoundIndex;
		NewData.DieSoundIndex = this.DieSoundIndex + MergeData.DieSoundIndex;

		// BigList and SmallList were reset after the weapon slots, so this sound list starts from
		// fresh references.
		if(this.BreakSoundIndex.Count >= MergeData.BreakSoundIndex.Count)
		{
			BigList = this.BreakSoundIndex;
			SmallList = MergeData.BreakSoundIndex;
		}
		else
		{
			BigList = MergeData.BreakSoundIndex;
			SmallList = this.BreakSoundIndex;
		}		
		
		for(int i=0; i<BigList.Count; i++)
		{
			if(i < SmallList.Count)
			{
				NewData.BreakSoundIndex.Add(BigList[i] + SmallList[i]);
			}
			else
			{
				NewData.BreakSoundIndex.Add(BigList[i]);
			}
		}

		BigList = new List<int>();
		SmallList = new List<int>();

		if(this.SkillOnSoundIndex.Count >= MergeData.SkillOnSoundIndex.Count)
		{
			BigList = this.SkillOnSoundIndex;
			SmallList = MergeData.SkillOnSoundIndex;
		}
		else
		{
			BigList = MergeData.SkillOnSoundIndex;
			SmallList = this.SkillOnSoundIndex;
		}		
		
		for(int i=0; i<BigList.Count; i++)
		{
			if(i < SmallList.Count)
			{
				NewData.SkillOnSoundIndex.Add(BigList[i] + SmallList[i]);
			}
			else
			{
				NewData.SkillOnSoundIndex.Add(BigList[i]);
			}
		}

		BigList = new List<int>();
		SmallList = new List<int>();

		if(this.SkillOffSoundIndex.Count >= MergeData.SkillOffSoundIndex.Count)
		{
			BigList = this.SkillOffSoundIndex;
			SmallList = MergeData.SkillOffSoundIndex;
		}
		else
		{
			BigList = MergeData.SkillOffSoundIndex;
			SmallList = this.SkillOffSoundIndex;
		}		
		
		for(int i=0; i<BigList.Count; i++)
		{
			if(i < SmallList.Count)
			{
				NewData.SkillOffSoundIndex.Add(BigList[i] + SmallList[i]);
			}
			else
			{
				NewData.SkillOffSoundIndex.Add(BigList[i]);
			}
		}

		BigList = new List<int>();
		SmallList = new List<int>();

		// Like the other sound indices, this value is summed rather than chosen from one side.
		NewData.AntiaircraftGunOnSoundIndex = this.AntiaircraftGunOnSoundIndex + MergeData.AntiaircraftGunOnSoundIndex;

		return NewData;
	}
	
	/// <summary>
	/// Clones the argument, not this. MemberwiseClone copies field values one level deep, so every
	/// List is shared between CopyData and the clone, and changing one changes the other. For
	/// independent lists, use CopyEnemyShipData or the copy constructor.
	/// </summary>
	public object DeepCopy(Enemy_Ship_Data CopyData)
	{
		Enemy_Ship_Data label = (Enemy_Ship_Data)CopyData.MemberwiseClone();

		return label;
	}

	/// <summary>
	/// Pairs an XML element name with its parsed integer, so that the single-node constructor can
	/// put numbered entries in order after reading them in document order.
	/// </summary>
	public class tempStack
	{
		/// <summary>
		/// Holds the full element name, such as AIPattern03, which the ordering loops compare
		/// against the expected suffix.
		/// </summary>
		public string IndexName; //임시 저장 스택 값
		public int Data;

		public tempStack() 
		{ 
			this.IndexName = null;
			this.Data = 0;
		}
		
		public tempStack(string IndexName, int Data)
		{
			this.IndexName = IndexName;
			this.Data = Data;
		}
	}
}
