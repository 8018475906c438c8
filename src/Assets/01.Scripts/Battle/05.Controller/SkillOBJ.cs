using System.Xml;
using UnityEngine;
using System;

// 스킬 오브젝트 정보 (XML/Ship/Inship_Vessel_SkillObject 의 SkilllObject 노드를 SkillObjInfo 로 읽은 값). SkillFunction.ObjectStatus 로 쓰인다.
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
		SkillObjInfo Info = new SkillObjInfo(_OBJNode);
		Index = Info.Index;
		NameKor = Info.NameKor;
		LifeTime = Info.LifeTime;
		Speed = Info.Speed;
		Height = Info.Height;
		MinHeight = Info.MinHeight;
		MaxHeight = Info.MaxHeight;
		AimTime = Info.AimTime;
		WeaponBulletSpeed = Info.WeaponBulletSpeed;
		WeaponTime = Info.WeaponTime;
		UseDamage = Info.UseDamage;
		ViewRange = Info.ViewRange;
		MaxAngle = Info.MaxAngle;
		BulletSpeed = Info.BulletSpeed;
		BreakeType01 = Info.BreakeType01;
		BreakeType02 = Info.BreakeType02;
		BreakeType03 = Info.BreakeType03;
	}
}
