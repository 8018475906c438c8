/*
 * Holds one skill's definition together with its runtime state such as target, UI, objects in use
 * and weapons. The parameterless constructor gives a skill with every value at its default; the
 * XmlNode constructor sets the same defaults and then overwrites fields from the node's child
 * elements, matched by element name. Mostly the timing fields ending in Interval, effect values,
 * ranges and a few flags come from XML, while coolTime, waitTime, channalTime, durationTime and
 * the effTime fields keep 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// 스킬 함수. 유저 스킬이 사용 가능한 모든 기능이 대부분 들어간다.
/// </summary>
[System.Serializable]
public class SkillFunction
{
    /// <summary>
    /// Read from the Index element; 0 when that element is absent.
    /// </summary>
    public int indexCode;

    /// <summary>
    /// Neither constructor reads the target from XML; both start with null and the origin.
    /// </summary>
    public InShip_Status SkillTarget;
    public Vector3 SkillTargetPos;

    public Transform skillUI;
    public List<GameObject> skillOBJ;
    /// <summary>
    /// Starts empty in both constructors and nothing in this class fills it.
    /// </summary>
    public List<int> conjunctSkillsNum;
    public bool conjunctCondition;
    /// <summary>
    /// Defaults to true, as does toggleCondition, unlike the other flags.
    /// </summary>
    public bool reuseCheck;
    public bool ResearchType;
    public string skillUseName;
    public string skillName;
    public string skillDescription;
    public string weaponType;
    public int colorType;
    public string OnEffectText;
    public string OffEffectText;

    //설정 값
    public bool toggleType;
    /// <summary>
    /// Defaults to true and is not set from XML.
    /// </summary>
    public bool toggleCondition;
    public bool chargeType;

    //스킬 사용에 따른 쿨타임
    public float coolTime;
    public float coolTimeInterval;
    //설정 값

    //스킬 사용 여부
    public bool powerCheck;
    /// <summary>
    /// Filled from the Power element, while PowerUse fills usePowerInterval and PowerUseTime fills
    /// usePowerTimeInterval.
    /// </summary>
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
    //스킬 사용 여부

    //스킬 대상 여부
    public int useTarget;
    public int effTarget;
    //스킬 대상 여부

    public bool channalCheck;
    public float channalTime;
    /// <summary>
    /// Filled from the AimTime element; channalTime and channalTimeRate are not read from XML.
    /// </summary>
    public float channalTimeInterval;
    public float channalTimeRate;
    public float durationTime;
    public float durationTimeInterval;

    /// <summary>
    /// Three effect slots share one layout: SkillEffectNN gives the type code, ValueNN the value
    /// and ValueTimeNN the matching effTimeIntervalNN, while effTimeNN stays 0.
    /// </summary>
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

    /// <summary>
    /// String key from SkillObjectIndex; null when absent.
    /// </summary>
    public string ObjectIndex;
    /// <summary>
    /// Parsed as a float, so a value such as 3 or 3.0 is accepted.
    /// </summary>
    public float ObjectMaxCount;
    public float ObjectChargeTimeInterval;

    /// <summary>
    /// ObjectStatus starts null and WeaponList empty in both constructors; the XML never fills
    /// them.
    /// </summary>
    public SkillOBJ ObjectStatus;
    public List<User_Weapon> WeaponList;

    /// <summary>
    /// Both constructors set the same starting values field by field, so a field added to one needs
    /// the same default in the other.
    /// </summary>
    public SkillFunction()
    {
        indexCode = 0;

        SkillTarget = null;
        SkillTargetPos = Vector3.zero;

        skillUI = null;
        skillOBJ = new List<GameObject>();
        conjunctSkillsNum = new List<int>();
        conjunctCondition = false;
        reuseCheck = true;
        ResearchType = false;
        skillUseName = null;
        skillName = null;
        skillDescription = null;
        weaponType = null;
        colorType = 0;
        OnEffectText = null;
        OffEffectText = null;

        toggleType = false;
        toggleCondition = true;
        chargeType = false;

        coolTime = 0;
        coolTimeInterval = 0;

        powerCheck = false;
        usePower = 0;
        usePowerInterval = 0;
        usePowerTime = 0;
        usePowerTimeInterval = 0;
        useRange = 0;
        useAngle = 0;
        effRange = 0;
        waitTime = 0;
        waitTimeInterval = 0;
        effSpeed = 0;

        useTarget = 0;
        effTarget = 0;

        channalCheck = false;
        channalTime = 0;
        channalTimeInterval = 0;
        channalTimeRate = 0;
        durationTime = 0;
        durationTimeInterval = 0;

        effType01 = 0;
        effValue01 = 0;
        effTime01 = 0;
        effTimeInterval01 = 0;

        effType02 = 0;
        effValue02 = 0;
        effTime02 = 0;
        effTimeInterval02 = 0;

        effType03 = 0;
        effValue03 = 0;
        effTime03 = 0;
        effTimeInterval03 = 0;

        ObjectIndex = null;
        ObjectMaxCount = 0;
        ObjectChargeTimeInterval = 0;

        ObjectStatus = null;
        WeaponList = new List<User_Weapon>();
    }

    /// <summary>
    /// Elements that are missing keep the defaults set below, and unknown element names are ignored
    /// because the switch has no default case.
    /// </summary>
    public SkillFunction(XmlNode _SkillNode)
    {
        indexCode = 0;

        SkillTarget = null;
        SkillTargetPos = Vector3.zero;

        skillUI = null;
        skillOBJ = new List<GameObject>();
        conjunctSkillsNum = new List<int>();
        conjunctCondition = false;
        reuseCheck = true;
        ResearchType = false;
        skillUseName = null;
        skillName = null;
        skillDescription = null;
        weaponType = null;
        colorType = 0;
        OnEffectText = null;
        OffEffectText = null;

        toggleType = false;
        toggleCondition = true;
        chargeType = false;

        coolTime = 0;
        coolTimeInterval = 0;

        powerCheck = false;
        usePower = 0;
        usePowerInterval = 0;
        usePowerTime = 0;
        usePowerTimeInterval = 0;
        useRange = 0;
        useAngle = 0;
        effRange = 0;
        waitTime = 0;
        waitTimeInterval = 0;
        effSpeed = 0;

        useTarget = 0;
        effTarget = 0;

        channalCheck = false;
        channalTime = 0;
        channalTimeInterval = 0;
        channalTimeRate = 0;
        durationTime = 0;
        durationTimeInterval = 0;

        effType01 = 0;
        effValue01 = 0;
        effTime01 = 0;
        effTimeInterval01 = 0;

        effType02 = 0;
        effValue02 = 0;
        effTime02 = 0;
        effTimeInterval02 = 0;

        effType03 = 0;
        effValue03 = 0;
        effTime03 = 0;
        effTimeInterval03 = 0;

        ObjectIndex = null;
        ObjectMaxCount = 0;
        ObjectChargeTimeInterval = 0;

        ObjectStatus = null;
        WeaponList = new List<User_Weapon>();

        // Each child's Name picks the field, but the value is read through _SkillNode[name], which
        // returns the first child element with that name, so a repeated element reads the first
        // occurrence each time.
        for (int i = 0; i < _SkillNode.ChildNodes.Count; i++)
        {
            switch (_SkillNode.ChildNodes[i].Name)
            {
                case "Index":
                    // int.Parse uses the current culture and bool.Parse accepts only True or False
                    // in any letter case; text that does not parse throws and the skill is not
                    // built.
                    indexCode = int.Parse(_SkillNode["Index"].InnerText);
                    break;
                case "ResearchType":
                    ResearchType = bool.Parse(_SkillNode["ResearchType"].InnerText);
                    break;
                case "SkillUseName":
                    skillUseName = _SkillNode["SkillUseName"].InnerText;
                    break;
                case "SkillName":
                    skillName = _SkillNode["SkillName"].InnerText;
                    break;
                case "Description":
                    skillDescription = _SkillNode["Description"].InnerText;
                    break;
                case "DefaultWeaponType":
                    weaponType = _SkillNode["DefaultWeaponType"].InnerText;
                    break;
                case "UIColorType":
                    colorType = int.Parse(_SkillNode["UIColorType"].InnerText);
                    break;
                case "OnEffectText":
                    OnEffectText = _SkillNode["OnEffectText"].InnerText;
                    break;
                case "OffEffectText":
                    OffEffectText = _SkillNode["OffEffectText"].InnerText;
                    break;
                case "ToggleType":
                    toggleType = bool.Parse(_SkillNode["ToggleType"].InnerText);
                    break;
                case "Power":
                    usePower = int.Parse(_SkillNode["Power"].InnerText);
                    break;
                case "PowerUseTime":
                    // Floats are parsed with the invariant culture, so a dot is the decimal
                    // separator whatever the device locale.
                    usePowerTimeInterval = float.Parse(_SkillNode["PowerUseTime"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "PowerUse":
                    usePowerInterval = int.Parse(_SkillNode["PowerUse"].InnerText);
                    break;
                case "CoolTime":
                    coolTimeInterval = float.Parse(_SkillNode["CoolTime"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "ChargeType":
                    chargeType = bool.Parse(_SkillNode["ChargeType"].InnerText);
                    break;
                case "AimTime":
                    channalTimeInterval = float.Parse(_SkillNode["AimTime"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillUseRange":
                    useRange = float.Parse(_SkillNode["SkillUseRange"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillUseAngle":
                    useAngle = float.Parse(_SkillNode["SkillUseAngle"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillEffectRange":
                    effRange = float.Parse(_SkillNode["SkillEffectRange"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillTime":
                    // SkillTime fills waitTimeInterval; waitTime itself stays 0.
                    waitTimeInterval = float.Parse(_SkillNode["SkillTime"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillEffectSpeed":
                    effSpeed = float.Parse(_SkillNode["SkillEffectSpeed"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillUseTarget":
                    useTarget = int.Parse(_SkillNode["SkillUseTarget"].InnerText);
                    break;
                case "SkillEffectTarget":
                    effTarget = int.Parse(_SkillNode["SkillEffectTarget"].InnerText);
                    break;
                case "SkillDurationTime":
                    // SkillDurationTime fills durationTimeInterval; durationTime stays 0.
                    durationTimeInterval = float.Parse(_SkillNode["SkillDurationTime"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillEffect01":
                    effType01 = int.Parse(_SkillNode["SkillEffect01"].InnerText);
                    break;
                case "Value01":
                    effValue01 = float.Parse(_SkillNode["Value01"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "ValueTime01":
                    effTimeInterval01 = float.Parse(_SkillNode["ValueTime01"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillEffect02":
                    effType02 = int.Parse(_SkillNode["SkillEffect02"].InnerText);
                    break;
                case "Value02":
                    effValue02 = float.Parse(_SkillNode["Value02"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "ValueTime02":
                    effTimeInterval02 = float.Parse(_SkillNode["ValueTime02"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillEffect03":
                    effType03 = int.Parse(_SkillNode["SkillEffect03"].InnerText);
                    break;
                case "Value03":
                    effValue03 = float.Parse(_SkillNode["Value03"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "ValueTime03":
                    effTimeInterval03 = float.Parse(_SkillNode["ValueTime03"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillObjectIndex":
                    ObjectIndex = _SkillNode["SkillObjectIndex"].InnerText;
                    break;
                case "SkillObjectMaxCount":
                    ObjectMaxCount = float.Parse(_SkillNode["SkillObjectMaxCount"].InnerText, CultureInfo.InvariantCulture);
                    break;
                case "SkillObjectChargeTime":
                    // SkillObjectChargeTime fills ObjectChargeTimeInterval, the last field the XML
                    // sets.
                    ObjectChargeTimeInterval = float.Parse(_SkillNode["SkillObjectChargeTime"].InnerText, CultureInfo.InvariantCulture);
                    break;
            }
        }
    }
}
