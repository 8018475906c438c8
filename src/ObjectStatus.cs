/*
 * Holds one mission object's settings from the object status XML together with its runtime
 * counters. The XML constructor fills the settings and starts the runtime state fresh. The copy
 * constructor duplicates every field, including the current runtime state, so each mission object
 * gets its own instance to change.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

// XML/Ship/Inship_Object_Status 의 ObjectStatus 노드. 미션 오브젝트마다 복사해서 쓴다.
public class ObjectStatus
{
    public int MissionType;             // 0 장애물, 1 쉴드 힐존, 6 데미지존
    public int ObjectType;
    public int Type;                    // 1 관통 불가, 2 관통 가능
    public string Index;
    public float MinSize;
    public float MaxSize;
    public float UseRange;
    public float MaxUseValue;
    public int Value01;
    public int Value02;
    public float ValueTime01;

    // runtime
    public float VarUseValue;
    public float LocalTime01;
    public float LocalTime02;
    public bool InteractiveCheck;

    public ObjectStatus(XmlNode xn)
    {
        MissionType = int.Parse(xn["MissionType"].InnerText);
        ObjectType = int.Parse(xn["ObjectType"].InnerText);
        Type = int.Parse(xn["Type"].InnerText);
        Index = xn["Index"].InnerText;
        MinSize = float.Parse(xn["MinSize"].InnerText, CultureInfo.InvariantCulture);
        MaxSize = float.Parse(xn["MaxSize"].InnerText, CultureInfo.InvariantCulture);
        UseRange = float.Parse(xn["UseRange"].InnerText, CultureInfo.InvariantCulture);
        MaxUseValue = float.Parse(xn["MaxUseValue"].InnerText, CultureInfo.InvariantCulture);
        Value01 = int.Parse(xn["Value01"].InnerText);
        Value02 = int.Parse(xn["Value02"].InnerText);
        ValueTime01 = float.Parse(xn["ValueTime01"].InnerText, CultureInfo.InvariantCulture);

        // The runtime use value starts full at MaxUseValue, and the timers and interaction flag
        // start cleared.
        VarUseValue = MaxUseValue;
        LocalTime01 = 0;
        LocalTime02 = 0;
        InteractiveCheck = false;
    }

    /// <summary>
    /// The runtime values are copied as they are, so copying an instance that has already been used
    /// carries over its spent VarUseValue and its timers.
    /// </summary>
    public ObjectStatus(ObjectStatus OS)
    {
        MissionType = OS.MissionType;
        ObjectType = OS.ObjectType;
        Type = OS.Type;
        Index = OS.Index;
        MinSize = OS.MinSize;
        MaxSize = OS.MaxSize;
        UseRange = OS.UseRange;
        MaxUseValue = OS.MaxUseValue;
        Value01 = OS.Value01;
        Value02 = OS.Value02;
        ValueTime01 = OS.ValueTime01;

        VarUseValue = OS.VarUseValue;
        LocalTime01 = OS.LocalTime01;
        LocalTime02 = OS.LocalTime02;
        InteractiveCheck = OS.InteractiveCheck;
    }
}
