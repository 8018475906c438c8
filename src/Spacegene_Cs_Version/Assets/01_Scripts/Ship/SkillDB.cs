/*
 * Builds the skill tables in the constructor from three XML text assets in Resources. Skill
 * objects are read first, so that each player skill and enemy skill can then be linked to its
 * object by ObjectIndex. The link is a new SkillOBJ with the matching entry's fields copied into
 * it, so a skill's ObjectStatus is a separate object from the entry in all_SkillOBJs. loadEnd is
 * set only after all three files are parsed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class SkillDB {
	// 스킬오브젝트(스킬에서 소환되는 게임 오브젝트들이 모여서 있는곳)
	// 플레이어 스킬(플레이어 함선에 귀속됨 == 플레이어가 가져가는 함선마다 검색하여 Vessel에 플레이어 스킬 집어넣기)
	public List<SkillOBJ> all_SkillOBJs;
	/// <summary>
	/// Filled from VesselSkill elements; other_Skills below is filled from EnemyVesselSkill
	/// elements.
	/// </summary>
	public List<SkillFunction> user_Skills;

	// 다른요소들 스킬(문어, NPC,등등에 귀속됨 == 다른것을 찾아서 집어넣기)
	public List<SkillFunction> other_Skills;

	/// <summary>
	/// Stays false until the constructor reaches its end.
	/// </summary>
	public bool loadEnd;

	public SkillDB(){
		// If the asset is missing, Resources.Load returns null and reading XMLtest.text throws, so
		// the constructor fails.
		TextAsset XMLtest = Resources.Load ("XML/Ship/Inship_Vessel_SkillObject") as TextAsset;
		XmlDocument XmldocTest = new XmlDocument ();
		XmldocTest.LoadXml (XMLtest.text);
		// The tag string must match the element name in the XML exactly, spelling included; with
		// no match the list is empty and no skill finds an object.
		XmlNodeList OBJ_Q = XmldocTest.GetElementsByTagName ("SkilllObject");

		all_SkillOBJs = new List<SkillOBJ> ();
		for (int i = 0; i < OBJ_Q.Count; i++) {
			all_SkillOBJs.Add(new SkillOBJ(OBJ_Q[i]));
		}


		XMLtest = Resources.Load ("XML/Ship/Inship_Vessel_Skill") as TextAsset;
		XmldocTest = new XmlDocument ();
		XmldocTest.LoadXml (XMLtest.text);
		XmlNodeList FUNC_Q = XmldocTest.GetElementsByTagName ("VesselSkill");
		
		user_Skills = new List<SkillFunction> ();
		for (int i = 0; i < FUNC_Q.Count; i++) {
			user_Skills.Add(new SkillFunction(FUNC_Q[i]));
			// 스킬오브젝트 검색 from user
			if(user_Skills[i].ObjectIndex != null && user_Skills[i].ObjectIndex != "0"){
				// An ObjectIndex of null or "0" means the skill has no object. The scan goes
				// through every entry, so with duplicate Index values the last match wins, and
				// with no match ObjectStatus is left as SkillFunction set it.
				for(int j=0;j<all_SkillOBJs.Count;j++){
					if(user_Skills[i].ObjectIndex == all_SkillOBJs[j].Index){
						// Copying field by field gives each skill its own SkillOBJ, so changes to
						// one skill's ObjectStatus do not reach all_SkillOBJs or other skills.
						user_Skills[i].ObjectStatus = new SkillOBJ();
						user_Skills[i].ObjectStatus.Index = all_SkillOBJs[j].Index;
						user_Skills[i].ObjectStatus.NameKor = all_SkillOBJs[j].NameKor;
						user_Skills[i].ObjectStatus.LifeTime = all_SkillOBJs[j].LifeTime;
						user_Skills[i].ObjectStatus.Speed = all_SkillOBJs[j].Speed;
						user_Skills[i].ObjectStatus.Height = all_SkillOBJs[j].Height;
						user_Skills[i].ObjectStatus.MinHeight = all_SkillOBJs[j].MinHeight;
						user_Skills[i].ObjectStatus.MaxHeight = all_SkillOBJs[j].MaxHeight;
						user_Skills[i].ObjectStatus.AimTime = all_SkillOBJs[j].AimTime;
						user_Skills[i].ObjectStatus.WeaponBulletSpeed = all_SkillOBJs[j].WeaponBulletSpeed;
						user_Skills[i].ObjectStatus.WeaponTime = all_SkillOBJs[j].WeaponTime;
						user_Skills[i].ObjectStatus.UseDamage = all_SkillOBJs[j].UseDamage;
						user_Skills[i].ObjectStatus.ViewRange = all_SkillOBJs[j].ViewRange;
						user_Skills[i].ObjectStatus.MaxAngle = all_SkillOBJs[j].MaxAngle;
						user_Skills[i].ObjectStatus.BulletSpeed = all_SkillOBJs[j].BulletSpeed;
						user_Skills[i].ObjectStatus.BreakeType01 = all_SkillOBJs[j].BreakeType01;
						user_Skills[i].ObjectStatus.BreakeType02 = all_SkillOBJs[j].BreakeType02;
						user_Skills[i].ObjectStatus.BreakeType03 = all_SkillOBJs[j].BreakeType03;
					}
				}
			}
		}

		XMLtest = Resources.Load ("XML/Ship/Inship_Enemy_Vessel_Skill") as TextAsset;
		XmldocTest = new XmlDocument ();
		XmldocTest.LoadXml (XMLtest.text);
		XmlNodeList ENEMY_FUNC_Q = XmldocTest.GetElementsByTagName ("EnemyVesselSkill");

		other_Skills = new List<SkillFunction> ();
		for (int i = 0; i < ENEMY_FUNC_Q.Count; i++) {
			other_Skills.Add(new SkillFunction(ENEMY_FUNC_Q[i]));
			// 스킬오브젝트 검색 from other
			if(other_Skills[i].ObjectIndex != null && other_Skills[i].ObjectIndex != "0"){
				// Enemy skills follow the same linking rules as the player skills above.
				for(int j=0;j<all_SkillOBJs.Count;j++){
					if(other_Skills[i].ObjectIndex == all_SkillOBJs[j].Index){
						other_Skills[i].ObjectStatus = new SkillOBJ();
						other_Skills[i].ObjectStatus.Index = all_SkillOBJs[j].Index;
						other_Skills[i].ObjectStatus.NameKor = all_SkillOBJs[j].NameKor;
						other_Skills[i].ObjectStatus.LifeTime = all_SkillOBJs[j].LifeTime;
						other_Skills[i].ObjectStatus.Speed = all_SkillOBJs[j].Speed;
						other_Skills[i].ObjectStatus.Height = all_SkillOBJs[j].Height;
						other_Skills[i].ObjectStatus.MinHeight = all_SkillOBJs[j].MinHeight;
						other_Skills[i].ObjectStatus.MaxHeight = all_SkillOBJs[j].MaxHeight;
						other_Skills[i].ObjectStatus.AimTime = all_SkillOBJs[j].AimTime;
						other_Skills[i].ObjectStatus.WeaponBulletSpeed = all_SkillOBJs[j].WeaponBulletSpeed;
						other_Skills[i].ObjectStatus.WeaponTime = all_SkillOBJs[j].WeaponTime;
						other_Skills[i].ObjectStatus.UseDamage = all_SkillOBJs[j].UseDamage;
						other_Skills[i].ObjectStatus.ViewRange = all_SkillOBJs[j].ViewRange;
						other_Skills[i].ObjectStatus.MaxAngle = all_SkillOBJs[j].MaxAngle;
						other_Skills[i].ObjectStatus.BulletSpeed = all_SkillOBJs[j].BulletSpeed;
						other_Skills[i].ObjectStatus.BreakeType01 = all_SkillOBJs[j].BreakeType01;
						other_Skills[i].ObjectStatus.BreakeType02 = all_SkillOBJs[j].BreakeType02;
						other_Skills[i].ObjectStatus.BreakeType03 = all_SkillOBJs[j].BreakeType03;
					}
				}
			}
		}

		loadEnd = true;
		// Only the asset loaded last, the enemy skill file, is released here.
		UnityEngine.Resources.UnloadAsset (XMLtest);
	}

}
