/*
 * Builds one skill object's settings from an XML element by reading each named child element and
 * parsing its text. Every child read here must be present, because the XmlNode indexer yields null
 * for a missing element and reading InnerText on it throws before the struct is built. The struct
 * keeps only the parsed string and float values, not the node itself.
 */
using System.Xml;
using UnityEngine;
using System;
using System.Globalization;


public struct SkillObjInfo
{
	public string Index;
	public string NameKor;
	public float LifeTime;
	public float Speed;
	public float Height;
	public float MinHeight;
	public float MaxHeight;
	
	//추가 2013.10.24
	public float AimTime;					//무기 발사 후 타겟까지 도달하는 시간
	public float WeaponBulletSpeed;			//무기에 사용되는 발사체 이동 속도
	public float WeaponTime;				//무기 연사 간격
	public float UseDamage;					//무기 사용시 대미지
	public float ViewRange;					//타겟 찾는 시야	
	public float MaxAngle;					//타겟 찾는 시야 각도	
	public float BulletSpeed;				//무기 발사체 이동 속도	
	
	//추가 2013.11.26
	public float BreakeType01;	//면적
	public float BreakeType02;	//경사
	public float BreakeType03;	//강도
	
	/// <summary>
	/// Numbers are parsed with the invariant culture, so "1.5" reads as 1.5 on any device locale,
	/// while "1,5" throws a FormatException and aborts construction.
	/// </summary>
	public SkillObjInfo(XmlNode _OBJNode)
	{	
		// Index and NameKor keep the raw element text, including any surrounding whitespace.
		Index = _OBJNode["Index"].InnerText;
		NameKor = _OBJNode["NameKor"].InnerText;
		LifeTime = float.Parse(_OBJNode["LifeTime"].InnerText, CultureInfo.InvariantCulture);
		Speed = float.Parse(_OBJNode["Speed"].InnerText, CultureInfo.InvariantCulture);
		Height = float.Parse(_OBJNode["Height"].InnerText, CultureInfo.InvariantCulture);
		MinHeight = float.Parse(_OBJNode["MinHeight"].InnerText, CultureInfo.InvariantCulture);
		MaxHeight = float.Parse(_OBJNode["MaxHeight"].InnerText, CultureInfo.InvariantCulture);
		AimTime = float.Parse(_OBJNode["AimTime"].InnerText, CultureInfo.InvariantCulture);
		WeaponBulletSpeed = float.Parse(_OBJNode["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
		WeaponTime = float.Parse(_OBJNode["WeaponTime"].InnerText, CultureInfo.InvariantCulture);
		UseDamage = float.Parse(_OBJNode["UseDamage"].InnerText, CultureInfo.InvariantCulture);
		ViewRange = float.Parse(_OBJNode["ViewRange"].InnerText, CultureInfo.InvariantCulture);
		MaxAngle = float.Parse(_OBJNode["MaxAngle"].InnerText, CultureInfo.InvariantCulture);
		BulletSpeed = float.Parse(_OBJNode["BulletSpeed"].InnerText, CultureInfo.InvariantCulture);
		BreakeType01 = float.Parse(_OBJNode["BreakeType01"].InnerText, CultureInfo.InvariantCulture);
		BreakeType02 = float.Parse(_OBJNode["BreakeType02"].InnerText, CultureInfo.InvariantCulture);
		BreakeType03 = float.Parse(_OBJNode["BreakeType03"].InnerText, CultureInfo.InvariantCulture);
	}//SkillObjInfo
	
}
