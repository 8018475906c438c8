/*
 * Builds a weapon's stats and sound indexes from an XML weapon record. The record is either passed
 * in directly or found in a list by its Index text; an instance can also copy another one or start
 * at zero. Parsing walks the record's child elements and sets a field only for each tag name it
 * recognises, so a tag the record lacks leaves that field untouched. Decimal stats are parsed with
 * the invariant culture, so a dot is always the decimal separator.
 */
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The stat and sound fields set below are inherited, since this class declares only the two static
/// dictionaries.
/// </summary>
public class User_Ship_Weapon_Data : UserShip_Weapon
{
	//static 변수들은 객체를 만들지 않아도 계속 데이터를 유지합니다.
	private static Dictionary<string, int>      TypeData;//무기종류에 따른 접근?
	/// <summary>
	/// Both dictionaries are static, so one of each is shared by all instances.
	/// </summary>
	private static Dictionary<string, int> Weapon_IndexData;//무기 종류에 따른 무기 번호?
	
	/// <summary>
	/// Each case looks its tag up again through xn[name], which returns the first child with that
	/// name. A repeated tag is therefore parsed from its first occurrence every time.
	/// </summary>
	public User_Ship_Weapon_Data(XmlNode xn)
	{
		// Going by child names rather than fixed tags lets tags be absent and ignores any unknown
		// ones.
		for(int i=0; i<xn.ChildNodes.Count; i++){
			switch(xn.ChildNodes[i].Name){
			// Index is kept as raw text, the same text the list constructor compares.
			case "Index"				: 			Weapon_Index			 = xn["Index"].InnerText; 						break;
			// A value such as 1.5 parses the same under any system locale.
			case "AimTime"				: 			Weapon_Aimtime			 = float.Parse( xn["AimTime"].InnerText, CultureInfo.InvariantCulture); 		break;
			case "WeaponBulletSpeed"	: 			Bullet_to_Bullet_Speed	 = float.Parse( xn["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);break;
			case "WeaponTime"			: 			Weapon_Time				 = float.Parse( xn["WeaponTime"].InnerText, CultureInfo.InvariantCulture);	break;
			case "UseDamage"			: 			Weapon_Damage			 = float.Parse( xn["UseDamage"].InnerText, CultureInfo.InvariantCulture);		break;
			case "IncreaseDamgeFactor"	: 			Weapon_IncreaseDamgeFactor= float.Parse( xn["IncreaseDamgeFactor"].InnerText, CultureInfo.InvariantCulture);break;
			case "ViewRange"			: 			Weapon_View_Distance	  = float.Parse( xn["ViewRange"].InnerText, CultureInfo.InvariantCulture);	break;
			case "MaxAngle"				: 			Weapon_HAngle			 = float.Parse( xn["MaxAngle"].InnerText, CultureInfo.InvariantCulture);		break;
			case "BulletRotate"			: 			Weapon_Angle_Speed		  = float.Parse( xn["BulletRotate"].InnerText, CultureInfo.InvariantCulture);	break;
			case "BulletSpeed"			: 			Bullet_Speed			 = float.Parse( xn["BulletSpeed"].InnerText, CultureInfo.InvariantCulture);	break;
			case "BulletInduce"			: 			Guide_Time				 = float.Parse( xn["BulletInduce"].InnerText, CultureInfo.InvariantCulture);	break;
			case "BulletLifeTime"		: 			Destroy_Time			 = float.Parse( xn["BulletLifeTime"].InnerText, CultureInfo.InvariantCulture);break;
			case "DestroyPower"			: 			DestroyPower			 = float.Parse( xn["DestroyPower"].InnerText, CultureInfo.InvariantCulture);	break;
			case "BreakeType01"			: 			BreakeType01			 = float.Parse( xn["BreakeType01"].InnerText, CultureInfo.InvariantCulture);	break;
			case "BreakeType02"			: 			BreakeType02			 = float.Parse( xn["BreakeType02"].InnerText, CultureInfo.InvariantCulture);	break;
			case "BreakeType03"			: 			BreakeType03			 = float.Parse( xn["BreakeType03"].InnerText, CultureInfo.InvariantCulture);	break;
			
			// Sound indexes must be whole numbers; int.Parse throws on a value such as 1.5.
			case "FireOnSoundIndex"		: 			FireOnSoundIndex		 = int.Parse( xn["FireOnSoundIndex"].InnerText);		break;
			case "HitNormalSoundIndex"	: 			HitNormalSoundIndex		 = int.Parse( xn["HitNormalSoundIndex"].InnerText);		break;
			case "HitCrackSoundIndex"	: 			HitCrackSoundIndex		 = int.Parse( xn["HitCrackSoundIndex"].InnerText);		break;
			case "HitShieldSoundIndex"	: 			HitShieldSoundIndex		 = int.Parse( xn["HitShieldSoundIndex"].InnerText);		break;
			case "MissileIdleSoundIndex": 			MissileIdleSoundIndex	 = int.Parse( xn["MissileIdleSoundIndex"].InnerText);	break;

			}
		}
	}
	
	/// <summary>
	/// Applies every record whose Index equals the argument in turn, so the last match wins. With
	/// no match, nothing beyond the base type's initial state is set.
	/// </summary>
	public User_Ship_Weapon_Data(XmlNodeList elem, string Index)
	{
		// Every record is visited even after a match. Each needs an Index child, or the indexer
		// returns null and reading InnerText throws.
		foreach (XmlNode xn in elem)
		{
			if(xn["Index"].InnerText == Index){
				for(int i=0; i<xn.ChildNodes.Count; i++){
					switch(xn.ChildNodes[i].Name){
					case "Index"				: 			Weapon_Index			 = xn["Index"].InnerText; 						break;
					case "AimTime"				: 			Weapon_Aimtime			 = float.Parse( xn["AimTime"].InnerText, CultureInfo.InvariantCulture); 		break;
					case "WeaponBulletSpeed"	: 			Bullet_to_Bullet_Speed	 = float.Parse( xn["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);break;
					case "WeaponTime"			: 			Weapon_Time				 = float.Parse( xn["WeaponTime"].InnerText, CultureInfo.InvariantCulture);	break;
					case "UseDamage"			: 			Weapon_Damage			 = float.Parse( xn["UseDamage"].InnerText, CultureInfo.InvariantCulture);		break;
					case "IncreaseDamgeFactor"	: 			Weapon_IncreaseDamgeFactor= float.Parse( xn["IncreaseDamgeFactor"].InnerText, CultureInfo.InvariantCulture);break;
					case "ViewRange"			: 			Weapon_View_Distance	  = float.Parse( xn["ViewRange"].InnerText, CultureInfo.InvariantCulture);	break;
					case "MaxAngle"			: 				Weapon_HAngle			 = float.Parse( xn["MaxAngle"].InnerText, CultureInfo.InvariantCulture);		break;
					case "BulletRotate"			: 			Weapon_Angle_Speed		  = float.Parse( xn["BulletRotate"].InnerText, CultureInfo.InvariantCulture);	break;
					case "BulletSpeed"			: 			Bullet_Speed			 = float.Parse( xn["BulletSpeed"].InnerText, CultureInfo.InvariantCulture);	break;
					case "BulletInduce"			: 			Guide_Time				 = float.Parse( xn["BulletInduce"].InnerText, CultureInfo.InvariantCulture);	break;
					case "BulletLifeTime"		: 			Destroy_Time			 = float.Parse( xn["BulletLifeTime"].InnerText, CultureInfo.InvariantCulture);break;
					case "DestroyPower"			: 			DestroyPower			 = float.Parse( xn["DestroyPower"].InnerText, CultureInfo.InvariantCulture);	break;
					case "BreakeType01"			: 			BreakeType01			 = float.Parse( xn["BreakeType01"].InnerText, CultureInfo.InvariantCulture);	break;
					case "BreakeType02"			: 			BreakeType02			 = float.Parse( xn["BreakeType02"].InnerText, CultureInfo.InvariantCulture);	break;
					case "BreakeType03"			: 			BreakeType03			 = float.Parse( xn["BreakeType03"].InnerText, CultureInfo.InvariantCulture);	break;
					
						case "FireOnSoundIndex"		: 			FireOnSoundIndex		 = int.Parse( xn["FireOnSoundIndex"].InnerText);		break;
						case "HitNormalSoundIndex"	: 			HitNormalSoundIndex		 = int.Parse( xn["HitNormalSoundIndex"].InnerText);		break;
						case "HitCrackSoundIndex"	: 			HitCrackSoundIndex		 = int.Parse( xn["HitCrackSoundIndex"].InnerText);		break;
						case "HitShieldSoundIndex"	: 			HitShieldSoundIndex		 = int.Parse( xn["HitShieldSoundIndex"].InnerText);		break;
						case "MissileIdleSoundIndex": 			MissileIdleSoundIndex	 = int.Parse( xn["MissileIdleSoundIndex"].InnerText);	break;


					}

				}

			}
		}

	}

	/// <summary>
	/// Copies each stat and sound field across one assignment at a time, including Guide_Time.
	/// </summary>
	public User_Ship_Weapon_Data(User_Ship_Weapon_Data CopyData )
	{
		Weapon_Index = CopyData.Weapon_Index;
		Weapon_Aimtime = CopyData.Weapon_Aimtime;
		Bullet_to_Bullet_Speed = CopyData.Bullet_to_Bullet_Speed;
		Weapon_Time = CopyData.Weapon_Time;
		Weapon_Damage = CopyData.Weapon_Damage;
		Weapon_IncreaseDamgeFactor = CopyData.Weapon_IncreaseDamgeFactor;
		Weapon_View_Distance = CopyData.Weapon_View_Distance;
		Weapon_HAngle = CopyData.Weapon_HAngle;
		Weapon_Angle_Speed = CopyData.Weapon_Angle_Speed;
		Bullet_Speed = CopyData.Bullet_Speed;
		Guide_Time = CopyData.Guide_Time;
		Destroy_Time = CopyData.Destroy_Time;
		DestroyPower = CopyData.DestroyPower;
		BreakeType01 = CopyData.BreakeType01;
		BreakeType02 = CopyData.BreakeType02;
		BreakeType03 = CopyData.BreakeType03;
		//무기사운드
		FireOnSoundIndex = CopyData.FireOnSoundIndex;			// 무기 발사 소리
		HitNormalSoundIndex = CopyData.HitNormalSoundIndex;		// 무기 명중 소리
		HitCrackSoundIndex = CopyData.HitCrackSoundIndex;		// 무기 때문에 크랙날 때 소리
		HitShieldSoundIndex = CopyData.HitShieldSoundIndex;		// 쉴드 방어 성공 소리
		MissileIdleSoundIndex = CopyData.MissileIdleSoundIndex;	// 미사일 날라갈 때 소리

	}

	/// <summary>
	/// Starts each listed stat and sound index at zero and Weapon_Index at string.Empty.
	/// </summary>
	public User_Ship_Weapon_Data( )
	{
		Weapon_Index = string.Empty;
		Weapon_Aimtime = 0;
		Bullet_to_Bullet_Speed = 0;
		Weapon_Time = 0;
		Weapon_Damage = 0;
		Weapon_IncreaseDamgeFactor = 0;
		Weapon_View_Distance = 0;
		Weapon_HAngle = 0;
		Weapon_Angle_Speed = 0;
		Bullet_Speed = 0;
		Destroy_Time = 0;
		DestroyPower = 0;
		BreakeType01 = 0;
		BreakeType02 = 0;
		BreakeType03 = 0;
		//무기사운드
		FireOnSoundIndex = 0;			// 무기 발사 소리
		HitNormalSoundIndex = 0 ;		// 무기 명중 소리
		HitCrackSoundIndex = 0  ;		// 무기 때문에 크랙날 때 소리
		HitShieldSoundIndex = 0	;		// 쉴드 방어 성공 소리
		MissileIdleSoundIndex = 0 ;	// 미사일 날라갈 때 소리
		
	}

	public override void Weapon_Attack(InShip_Status target_IS)
	{
		
	}
}
