/*
 * Reads one weapon's firing, projectile, breakage and sound settings from an XML element into a
 * value type. It first sets every property to zero or an empty string. It then walks the element's
 * children and fills only those whose names it recognises, so missing elements keep their defaults
 * and unknown ones are ignored. Several XML names differ from the properties they fill:
 * BulletInduce sets Guide_Time, BulletLifeTime sets Destroy_Time and BulletRotate sets
 * Weapon_Angle_Speed.
 */
using System.Xml;
using UnityEngine;
using System;
using System.Globalization;

public struct SkillWeaponInfo
{
    public string Weapon_Index{ set; get;}				//무기 인덱스
	public float Weapon_Aimtime{ set; get;}					//무기 발사 후 타겟까지 도달하는 시간
	public float Bullet_to_Bullet_Speed{ set; get;}			//가상 발사체 -> 발사체 이동 속도
	public float Weapon_Time{ set; get;}					//무기 연사 간격
	public float Weapon_Damage{ set; get;}					//무기 사용시 대미지
    public float Weapon_IncreaseDamgeFactor{ set; get;}     //무기 기본대미지 증가 (무기 인벤토리 배율 증가)

	public float Weapon_View_Distance{ set; get;}			//시작에서 10에만 작동(위치관계에서 타겟의 방향을 결정할때 사용하는 수치)
	public float Weapon_HAngle{ set; get;}					//시작에서 10에만 작동(위치관계에서 타겟의 방향을 결정할때 사용하는 수치)

	public float Weapon_Angle_Speed{ set; get;}					//발사체 각속도
	public float Bullet_Speed{ set; get;}						//발사체 이동 속도
	public float Guide_Time{ set; get;}							//유도 시간
	public float Destroy_Time{ set; get;}							//발사체 파괴시간
	public float DestroyPower{ set; get;}						//발사체 파괴력 (Break Type) 1: 방어형 2: 공격형 3: 역류형
	public float BreakeType01{ set; get;}						//면적
	public float BreakeType02{ set; get;}						//경사
	public float BreakeType03{ set; get;}						//강도

	public int FireOnSoundIndex { get; set; }
	public int HitNormalSoundIndex { get; set; }
	public int HitCrackSoundIndex { get; set; }
	public int HitShieldSoundIndex { get; set; }
	public int MissileIdleSoundIndex { get; set; }

	/// <summary>
	/// Every property is assigned before the loop, so the struct is complete even when the element
	/// has no children. A weapon with only an Index element gets zero for all times, speeds,
	/// damage, break values and sound indices.
	/// </summary>
	public SkillWeaponInfo(XmlNode xn)
	{
		Weapon_Index = string.Empty;
		Weapon_Aimtime = 0;
		Bullet_to_Bullet_Speed = 0;
		Weapon_Time = 0;
		Weapon_Damage = 0;
		Weapon_IncreaseDamgeFactor = 0f;

		Weapon_View_Distance = 0;
		Weapon_HAngle = 0;

		Weapon_Angle_Speed = 0;
		Bullet_Speed = 0;
		Guide_Time = 0;
		Destroy_Time = 0;
		DestroyPower = 0;
		BreakeType01 = 0;
		BreakeType02 = 0;
		BreakeType03 = 0;

		FireOnSoundIndex = 0;
		HitNormalSoundIndex = 0;
		HitCrackSoundIndex = 0;
		HitShieldSoundIndex = 0;
		MissileIdleSoundIndex = 0;

		// The loop switches on each child's name but reads the value back through the name
		// indexer, which returns the first child of that name. If an element such as AimTime
		// appears twice, both passes parse the first one.
		for(int i = 0; i < xn.ChildNodes.Count; i++)
		{
			switch(xn.ChildNodes[i].Name)
			{
			case "Index" :
				Weapon_Index = xn["Index"].InnerText;
				break;
			case "AimTime" : 
				// Float values use the invariant culture, so a decimal point is expected whatever
				// the device locale. Text that is not a number throws and aborts the whole
				// constructor.
				Weapon_Aimtime = float.Parse(xn["AimTime"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "WeaponBulletSpeed" :
				Bullet_to_Bullet_Speed = float.Parse(xn["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "WeaponTime" :
				Weapon_Time = float.Parse(xn["WeaponTime"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "UseDamage" :
				Weapon_Damage = float.Parse(xn["UseDamage"].InnerText, CultureInfo.InvariantCulture);
				break;
            case "IncreaseDamgeFactor" :
                Weapon_IncreaseDamgeFactor = float.Parse(xn["IncreaseDamgeFactor"].InnerText, CultureInfo.InvariantCulture);
                break;
			case "ViewRange" :
				Weapon_View_Distance = float.Parse(xn["ViewRange"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "MaxAngle" :
				Weapon_HAngle = float.Parse(xn["MaxAngle"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "BulletRotate" :
				Weapon_Angle_Speed = float.Parse(xn["BulletRotate"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "BulletSpeed" :
				Bullet_Speed = float.Parse(xn["BulletSpeed"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "BulletInduce" :
				Guide_Time = float.Parse(xn["BulletInduce"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "BulletLifeTime" :
				Destroy_Time = float.Parse(xn["BulletLifeTime"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "DestroyPower" :
				DestroyPower = float.Parse(xn["DestroyPower"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "BreakeType01" :
				BreakeType01 = float.Parse(xn["BreakeType01"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "BreakeType02" :
				BreakeType02 = float.Parse(xn["BreakeType02"].InnerText, CultureInfo.InvariantCulture);
				break;
			case "BreakeType03" :
				BreakeType03 = float.Parse(xn["BreakeType03"].InnerText, CultureInfo.InvariantCulture);
				break;
			// Sound indices go through int.Parse without a culture argument, so a value written as
			// "3.0" throws instead of being read as 3.
			case "FireOnSoundIndex" :
				FireOnSoundIndex = int.Parse(xn["FireOnSoundIndex"].InnerText);
				break;
			case "HitNormalSoundIndex" :
				HitNormalSoundIndex = int.Parse(xn["HitNormalSoundIndex"].InnerText);
				break;
			case "HitCrackSoundIndex" :
				HitCrackSoundIndex = int.Parse(xn["HitCrackSoundIndex"].InnerText);
				break;
			case "HitShieldSoundIndex" :
				HitShieldSoundIndex = int.Parse(xn["HitShieldSoundIndex"].InnerText);

				break;
			case "MissileIdleSoundIndex" :
				MissileIdleSoundIndex = int.Parse(xn["MissileIdleSoundIndex"].InnerText);
				break;
			}
		}
	}
}
