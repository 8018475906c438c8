using System.Xml;
using UnityEngine;
using System;

// 스킬 오브젝트 정보 (XML/Ship/Inship_Vessel_SkillObject 의 SkilllObject 노드). SkillFunction.ObjectStatus 로 쓰인다.
public class SkillOBJ
{
	public string Index;
	public string NameKor;
	public float LifeTime;
	public float Speed;
	public float Height;
	public float MinHeight;
	public float MaxHeight;

	public float AimTime;					//무기 발사 후 타겟까지 도달하는 시간
	public float WeaponBulletSpeed;			//무기에 사용되는 발사체 이동 속도
	public float WeaponTime;				//무기 연사 간격
	public float UseDamage;					//무기 사용시 대미지
	public float ViewRange;					//타겟 찾는 시야
	public float MaxAngle;					//타겟 찾는 시야 각도
	public float BulletSpeed;				//무기 발사체 이동 속도

	public float BreakeType01;	//면적
	public float BreakeType02;	//경사
	public float BreakeType03;	//강도

	public SkillOBJ()
	{
		Index = null;
		NameKor = null;
	}

	public SkillOBJ(XmlNode _OBJNode)
	{
		Index = _OBJNode["Index"].InnerText;
		NameKor = _OBJNode["NameKor"].InnerText;
		LifeTime = float.Parse(_OBJNode["LifeTime"].InnerText);
		Speed = float.Parse(_OBJNode["Speed"].InnerText);
		Height = float.Parse(_OBJNode["Height"].InnerText);
		MinHeight = float.Parse(_OBJNode["MinHeight"].InnerText);
		MaxHeight = float.Parse(_OBJNode["MaxHeight"].InnerText);
		AimTime = float.Parse(_OBJNode["AimTime"].InnerText);
		WeaponBulletSpeed = float.Parse(_OBJNode["WeaponBulletSpeed"].InnerText);
		WeaponTime = float.Parse(_OBJNode["WeaponTime"].InnerText);
		UseDamage = float.Parse(_OBJNode["UseDamage"].InnerText);
		ViewRange = float.Parse(_OBJNode["ViewRange"].InnerText);
		MaxAngle = float.Parse(_OBJNode["MaxAngle"].InnerText);
		BulletSpeed = float.Parse(_OBJNode["BulletSpeed"].InnerText);
		BreakeType01 = float.Parse(_OBJNode["BreakeType01"].InnerText);
		BreakeType02 = float.Parse(_OBJNode["BreakeType02"].InnerText);
		BreakeType03 = float.Parse(_OBJNode["BreakeType03"].InnerText);
	}
}
