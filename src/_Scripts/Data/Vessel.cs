/*
 * Builds game data records from XML: space events, research entries and ship skills. Each
 * constructor reads child elements by name and parses the numeric ones with int.Parse. It then
 * scans a list of localization elements for ones whose InnerXml equals a stored key, and replaces
 * that key with the element's "Kor" attribute and its "Eng" attribute. English fields keep "0"
 * until a match is found. ShipSkillInfo loads its own XML resources by index, and then fills its
 * damage fields from a weapon table, a skill-object table or its effect list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml;

public struct SpaceEvent
{
    public string Index;				// XX_ShareCode_NAME
    public string EventTitle;
	public string EventTitle_Eng;
    public string EventDescription;
	public string EventDescription_Eng;
    public string TextType;

    public string ScriptIndex;
    public int MinForwardParsec;
    public int MaxForwardParsec;
    public int BasicRewardRate;
    public RewardInfo BasicRewardIndex;

    ////runtime variable
    public int ParsecResult;

    public string ObjectResourceName;
    public string IconResourceName;

    public string WarpDialogueIndex;

    public int EventLimit;
    public string NextEventIndex;

	/// <summary>
	/// A missing child element makes the indexer return null, so reading InnerText throws a
	/// NullReferenceException. A non-numeric count makes int.Parse throw a FormatException.
	/// </summary>
	public SpaceEvent(XmlNode xn,XmlNodeList elem)
	{
		Index = xn ["EventIndex"].InnerText;
		
		EventTitle = xn ["EventTitle"].InnerText;
		EventDescription = xn ["EventDescription"].InnerText;
		TextType = xn ["TextType"].InnerText;
		ScriptIndex = xn ["ScriptIndex"].InnerText;
		EventTitle_Eng = "0";
		EventDescription_Eng = "0";
		
		MinForwardParsec = int.Parse (xn ["ForwardMinParsec"].InnerText);
		MaxForwardParsec  = int.Parse (xn ["ForwardMaxParsec"].InnerText);
		BasicRewardRate  = int.Parse (xn ["EventRewardRate"].InnerText);
		BasicRewardIndex = new RewardInfo(xn ["EventRewardIndex"].InnerText, elem);
		// Struct constructors must assign every field before returning, so runtime fields and the
		// English text start at 0 or "0".
		ParsecResult = 0;
		ObjectResourceName = xn ["EventObjectResource"].InnerText;
		IconResourceName = xn ["EventIconResource"].InnerText;
		WarpDialogueIndex = xn ["EventWarpScriptIndex"].InnerText;
		EventLimit = int.Parse (xn ["LimitEventCount"].InnerText);
		NextEventIndex = xn ["NextEventIndex"].InnerText;

		// search counts the keys already translated. Because of the else branch, one element can
		// fill the title or the description but not both.
		int search = 0;
		for (int i = 0; i < elem.Count; i++) {
			if(EventTitle == elem[i].InnerXml){
				EventTitle = elem[i].Attributes ["Kor"].InnerText;
				EventTitle_Eng  = elem[i].Attributes ["Eng"].InnerText;
				search++;
			}
			else if(EventDescription == elem[i].InnerXml)
			{
				EventDescription = elem[i].Attributes ["Kor"].InnerText;
				EventDescription_Eng  = elem[i].Attributes ["Eng"].InnerText;
				search++;
			}
			
			// The loop stops once both keys are found. If a key never matches, the whole list is
			// scanned and its English field stays "0".
			if(search >= 2)
				break;
		}

	}
}

public struct ResearchInfo{

	public string ResearchIndex;				// XX_AAA
	public int SlotNum;
	public string ResearchName;					//이름
	public string ResearchName_Eng;
	public string ResearchDescription;
	public string ResearchDescription_Eng;
	public bool ResearchCompleteCheck;
	public int RequireWarpCount;
	public int RequireParticle;
	public int RequireGold;
	
	//Management
	public bool ResearchCheck;

	public List<int> Effect;

	public ResearchInfo(XmlNode xn,XmlNodeList elem)
	{
		// Every instance starts with SlotNum 0 and ResearchCheck and ResearchCompleteCheck false,
		// whatever the XML holds.
		Effect = new List<int>();
		SlotNum = 0;
		ResearchIndex = xn["ResearchIndex"].InnerText;
		ResearchName = xn["ResearchNameIndex"].InnerText;
		ResearchDescription = xn["ResearchDescriptionIndex"].InnerText;
		ResearchName_Eng ="0";
		ResearchDescription_Eng ="0";
		ResearchCheck = false;
		ResearchCompleteCheck = false;
		RequireWarpCount = int.Parse (xn ["CostWarp"].InnerText);
		RequireParticle = int.Parse (xn ["CostParticle"].InnerText);
		RequireGold = int.Parse (xn ["CostGold"].InnerText);
		
		// There is no else here, so one element whose InnerXml equals both the name key and the
		// description key fills both and raises search to 2 at once.
		int search = 0;
		for (int i = 0; i < elem.Count; i++) {
			if(ResearchName == elem[i].InnerXml){
				ResearchName = elem[i].Attributes ["Kor"].InnerText;
				ResearchName_Eng  = elem[i].Attributes ["Eng"].InnerText;
				search++;
			}
			if(ResearchDescription == elem[i].InnerXml){
				ResearchDescription = elem[i].Attributes["Kor"].InnerText;
				ResearchDescription_Eng  = elem[i].Attributes["Eng"].InnerText;
				search++;
			}
			
			if(search >= 2)
				break;
		}

		// Reads Value01, Value02 and Value03 in turn and skips any that equal "0". Effect
		// therefore holds 0 to 3 entries, and the positions shift: with Value01="0" and
		// Value02="5", Effect[0] is 5.
		for (int i = 0; i < 3; i++) 
		{
			if (xn ["Value0" + ( i + 1 ). ToString ()].InnerText != "0") 
			{
				Effect.Add(int.Parse (xn ["Value0" + ( i + 1 ). ToString ()].InnerText));
			}
		}

	}

}
   

public struct ShipSkillInfo{
	public string SkillIndex;
	public bool SkillResearchType;
	public string SkillUseName, SkillUseName_Eng;
	public string SkillName, SkillName_Eng;
	public string SkillDescription, SkillDescription_Eng;
	
	public string SkillWeaponIndex, SkillObjectIndex;
	
	public int SkillPower;
	public int SkillPowerUse, SkillPowerUseTime;
	public float SkillCoolTime;
	public int SkillUseRange, SkillEffectRange, SkillDurationTime, SkillAimTime;
	public int SkillObjectMaxCount, SkillObjectChargeTime;
	
	//WeaponSetting
	public float WeaponBulletSpeed;
	public int WeaponDamage;
	public int WeaponRange;
	public float WeaponTime;

	//ObjectSetting
	public float ObjectDamage;
	public float ObjectWeaponBulletSpeed;

	public SkillMainInfo SkillMainInfo;
	public SkillWeaponInfo SkillWeaponInfo;
	public SkillObjInfo SkillObjInfo;
	
	
	public ShipSkillInfo(string Index, XmlNodeList Elem)
	{			
		//기본값
		SkillDescription_Eng = SkillName_Eng = SkillDescription = SkillName = SkillUseName_Eng= SkillUseName = SkillObjectIndex=SkillWeaponIndex=SkillIndex="0";
		SkillResearchType = false;
		// The "0" strings serve as the "none" marker that the weapon and object checks below test
		// for.
		SkillPowerUseTime = SkillPowerUse = SkillPower = WeaponRange = WeaponDamage = SkillObjectChargeTime = SkillObjectMaxCount= SkillAimTime =SkillDurationTime= SkillEffectRange = SkillUseRange = 0;
		SkillCoolTime = ObjectWeaponBulletSpeed = ObjectDamage = WeaponTime = WeaponBulletSpeed = 0f;

		//스킬로딩			
		this.SkillMainInfo = new SkillMainInfo ();
		this.SkillWeaponInfo = new SkillWeaponInfo();
		this.SkillObjInfo = new SkillObjInfo ();

		// The skill table is reloaded and parsed on every construction. If the resource is absent
		// or is not a TextAsset, XmlText is null and reading .text throws.
		TextAsset XmlText = Resources.Load("XML/Ship/Inship_Vessel_Skill") as TextAsset;
		XmlDocument Doc = new XmlDocument();
		Doc.LoadXml(XmlText.text);	
		XmlNodeList l_objList = Doc.GetElementsByTagName ("VesselSkill");
		
		// The first VesselSkill whose Index equals the argument wins. With no match, every field
		// keeps its default, and the effect branch later reads the default-constructed
		// SkillMainInfo.
		foreach(XmlNode var in l_objList) 
		{
			if(var["Index"].InnerText == Index){						
				SkillMainInfo = new SkillMainInfo(var);
				SkillIndex = SkillMainInfo.indexCode.ToString();
				SkillResearchType = SkillMainInfo.ResearchType;
				SkillUseName = SkillMainInfo.skillUseName;
				SkillName = SkillMainInfo.skillName;
				SkillDescription = SkillMainInfo.skillDescription;
				
				SkillWeaponIndex = SkillMainInfo.weaponType;
				SkillPower = SkillMainInfo.usePower;
				SkillPowerUse = SkillMainInfo.usePowerInterval;
				// The (int) casts drop any fraction when the source is fractional, so 2.9 becomes
				// 2.
				SkillPowerUseTime = (int)SkillMainInfo.usePowerTimeInterval;
				SkillCoolTime = SkillMainInfo.coolTimeInterval;
				SkillUseRange = (int)SkillMainInfo.useRange;
				SkillEffectRange = (int)SkillMainInfo.effRange;
				SkillDurationTime = (int)SkillMainInfo.durationTimeInterval;
				SkillAimTime = (int)SkillMainInfo.channalTimeInterval;			
				SkillObjectIndex = SkillMainInfo.ObjectIndex;
				SkillObjectMaxCount = (int)SkillMainInfo.ObjectMaxCount;
				SkillObjectChargeTime = (int)SkillMainInfo.ObjectChargeTimeInterval;
				//LOCAL Setting
				int search = 0;
				// The translated text is written both to this struct's fields and to its
				// SkillMainInfo copy, so both hold the Korean and English strings.
				for (int i = 0; i < Elem.Count; i++) {
					if (SkillUseName == Elem [i].InnerXml) {
						SkillUseName = Elem [i].Attributes ["Kor"].InnerText;
						SkillUseName_Eng = Elem [i].Attributes ["Eng"].InnerText;
						SkillMainInfo.skillUseName = SkillUseName;
						SkillMainInfo.skillUseName_Eng  =SkillUseName_Eng;
						search++;
					}
					else if(SkillName == Elem[i].InnerXml){
						SkillName = Elem[i].Attributes ["Kor"].InnerText;
						SkillName_Eng  = Elem[i].Attributes ["Eng"].InnerText;
						SkillMainInfo.skillName = SkillName;
						SkillMainInfo.skillName_Eng = SkillName_Eng;
						search++;
					}
					else if(SkillDescription == Elem[i].InnerXml){
						SkillDescription = Elem[i].Attributes["Kor"].InnerText;
						SkillDescription_Eng  = Elem[i].Attributes["Eng"].InnerText;
						SkillMainInfo.skillDescription = SkillDescription;
						SkillMainInfo.skillDescription_Eng = SkillDescription_Eng;
						search++;
					}
					
					if(search >= 3)
						break;
				}
				
				break;
			}
		}		
		//EffectCheck
		if (SkillWeaponIndex != "0" && SkillWeaponIndex != string.Empty) 
		{
			// Only one of the three branches runs. A weapon index takes priority over an object
			// index, and the effect list is checked only when neither is set.
			XmlText = Resources.Load("XML/Ship/Inship_User_Vessel_Weapon") as TextAsset;
			Doc = new XmlDocument();
			Doc.LoadXml(XmlText.text);	
			l_objList = Doc.GetElementsByTagName ("UserVesselWeapon");
			foreach(XmlNode var in l_objList) 
			{
				if(var["Index"].InnerText == SkillWeaponIndex)
				{				
					
					// In the weapon branch ObjectDamage and ObjectWeaponBulletSpeed stay 0.
					this.SkillWeaponInfo = new SkillWeaponInfo(var);									
					WeaponBulletSpeed = this.SkillWeaponInfo.Bullet_to_Bullet_Speed;
					WeaponDamage = (int)this.SkillWeaponInfo.Weapon_Damage;
					WeaponRange = (int)this.SkillWeaponInfo.Weapon_View_Distance;
					WeaponTime = this.SkillWeaponInfo.Weapon_Time;
					break;
				}
			}
		}
		else if (SkillObjectIndex != "0" && SkillObjectIndex != string.Empty)
		{
			XmlText = Resources.Load("XML/Ship/Inship_Vessel_SkillObject") as TextAsset;
			Doc = new XmlDocument();
			Doc.LoadXml(XmlText.text);	
			l_objList = Doc.GetElementsByTagName ("SkilllObject");
			foreach(XmlNode var in l_objList) {
				if(var["Index"].InnerText == SkillObjectIndex){	
					
					this.SkillObjInfo = new SkillObjInfo(var);//자유입력
					WeaponBulletSpeed = this.SkillObjInfo.WeaponBulletSpeed;
					WeaponDamage = (int)this.SkillObjInfo.UseDamage;
					WeaponRange = (int)this.SkillObjInfo.ViewRange;
					WeaponTime = this.SkillObjInfo.WeaponTime;
					// The object branch copies damage and bullet speed into the Object fields as
					// well, after damage has been truncated to int.
					ObjectDamage = WeaponDamage;
					ObjectWeaponBulletSpeed = WeaponBulletSpeed;
					
					break;
				}
			}
		}
		else
		{
			//일반 무기 스킬이 아닐 경우 단순 효과이며 공격력을 반환해야한다. 	
			int Type = 0;
			float Value = 0;
			// Checks effType01 to effType03 in order, and the first type equal to 13 supplies the
			// damage. With effType01=4, effType02=13 and effValue02=35.5, WeaponDamage and
			// ObjectDamage become 35. If no type is 13, both stay 0.
			for (int i = 0; i < 3; i++) 
			{
				switch (i) 
				{
				case 0:
					Type = SkillMainInfo.effType01;
					Value = SkillMainInfo.effValue01;
					break;
				case 1:
					Type = SkillMainInfo.effType02;
					Value = SkillMainInfo.effValue02;
					break;
				case 2:
					Type = SkillMainInfo.effType03;
					Value = SkillMainInfo.effValue03;
					break;
				}
				switch (Type) 
				{
				case 13:		//13 공격력 효과라면
					WeaponDamage = (int)Value;
					ObjectDamage = WeaponDamage;
					// Returning early is allowed because every field was already assigned at the
					// top of the constructor.
					return;
				}
			}

		}
		
	}

}
