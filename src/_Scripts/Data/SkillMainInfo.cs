/*
 * Copies a skill's settings into a value type. The constructor builds a SkillFunction from the XML
 * node and copies its fields across one by one, except the three English text fields, which it
 * sets to null. Because this is a struct, assigning it copies every field, so changing a copy
 * leaves the original and the SkillFunction untouched.
 */
using UnityEngine;
using System.Xml;

// 함선 스킬 기본 정보. XML/Ship/Inship_Vessel_Skill 의 VesselSkill 노드를 SkillFunction 으로 읽어 그 값을 담는다.
public struct SkillMainInfo
{
	public int indexCode;

	public bool conjunctCondition;
	public bool reuseCheck;
	public bool ResearchType;
	public string skillUseName;
	public string skillName;
	public string skillDescription;
	public string skillUseName_Eng;
	public string skillName_Eng;
	public string skillDescription_Eng;
	public string weaponType;
	public int colorType;
	public string OnEffectText;
	public string OffEffectText;

	public bool toggleType;
	public bool toggleCondition;
	public bool chargeType;

	public float coolTime;
	public float coolTimeInterval;

	public bool powerCheck;
	public int usePower;
	public int usePowerInterval;
	public float usePowerTime;
	public float usePowerTimeInterval;
	public float useRange;
	public float useAngle;
	public float effRange;
	public float waitTime;
	public float waitTimeInterval;
	public float effSpeed;

	public int useTarget;
	public int effTarget;

	public bool channalCheck;
	public float channalTime;
	public float channalTimeInterval;
	public float channalTimeRate;
	public float durationTime;
	public float durationTimeInterval;

	public int effType01;
	public float effValue01;
	public float effTime01;
	public float effTimeInterval01;

	public int effType02;
	public float effValue02;
	public float effTime02;
	public float effTimeInterval02;

	public int effType03;
	public float effValue03;
	public float effTime03;
	public float effTimeInterval03;

	public string ObjectIndex;
	public float ObjectMaxCount;
	public float ObjectChargeTimeInterval;

	/// <summary>
	/// A struct constructor must assign every field before it returns. A field added to the struct
	/// therefore needs a line here too, and a field that SkillFunction does not have must be given
	/// a value directly, as the _Eng fields are.
	/// </summary>
	public SkillMainInfo(XmlNode _SkillNode)
	{
		// The node is parsed by SkillFunction's constructor; this struct only reads that object's
		// values and keeps no reference to it.
		SkillFunction Skill = new SkillFunction(_SkillNode);

		indexCode = Skill.indexCode;
		conjunctCondition = Skill.conjunctCondition;
		reuseCheck = Skill.reuseCheck;
		ResearchType = Skill.ResearchType;
		skillUseName = Skill.skillUseName;
		skillName = Skill.skillName;
		skillDescription = Skill.skillDescription;
		// The English name, use name and description are not taken from the node. They start as
		// null, so code that shows them must handle null or fill them in later.
		skillUseName_Eng = null;
		skillName_Eng = null;
		skillDescription_Eng = null;
		weaponType = Skill.weaponType;
		colorType = Skill.colorType;
		OnEffectText = Skill.OnEffectText;
		OffEffectText = Skill.OffEffectText;
		toggleType = Skill.toggleType;
		toggleCondition = Skill.toggleCondition;
		chargeType = Skill.chargeType;
		coolTime = Skill.coolTime;
		coolTimeInterval = Skill.coolTimeInterval;
		powerCheck = Skill.powerCheck;
		usePower = Skill.usePower;
		usePowerInterval = Skill.usePowerInterval;
		usePowerTime = Skill.usePowerTime;
		usePowerTimeInterval = Skill.usePowerTimeInterval;
		useRange = Skill.useRange;
		useAngle = Skill.useAngle;
		effRange = Skill.effRange;
		waitTime = Skill.waitTime;
		waitTimeInterval = Skill.waitTimeInterval;
		effSpeed = Skill.effSpeed;
		useTarget = Skill.useTarget;
		effTarget = Skill.effTarget;
		channalCheck = Skill.channalCheck;
		channalTime = Skill.channalTime;
		channalTimeInterval = Skill.channalTimeInterval;
		channalTimeRate = Skill.channalTimeRate;
		durationTime = Skill.durationTime;
		durationTimeInterval = Skill.durationTimeInterval;
		effType01 = Skill.effType01;
		effValue01 = Skill.effValue01;
		effTime01 = Skill.effTime01;
		effTimeInterval01 = Skill.effTimeInterval01;
		effType02 = Skill.effType02;
		effValue02 = Skill.effValue02;
		effTime02 = Skill.effTime02;
		effTimeInterval02 = Skill.effTimeInterval02;
		effType03 = Skill.effType03;
		effValue03 = Skill.effValue03;
		effTime03 = Skill.effTime03;
		effTimeInterval03 = Skill.effTimeInterval03;
		ObjectIndex = Skill.ObjectIndex;
		ObjectMaxCount = Skill.ObjectMaxCount;
		ObjectChargeTimeInterval = Skill.ObjectChargeTimeInterval;
	}
}
