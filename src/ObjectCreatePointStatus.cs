/*
 * Reads one ObjectStatus node from the object create-point XML into typed fields. Each child
 * element read here must be present and parseable, and decimals are parsed with invariant culture.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

// XML/Ship/Inship_Object_CreatePoint 의 ObjectStatus 노드.
public class ObjectCreatePointStatus
{
    public string Index;
    public int MissionType;
    public int ObjectType;
    public bool FixType;                // true : PointX, PointY 에 Index 이름의 오브젝트 하나
    public float PointX;
    public float PointY;
    public float ScaleX;
    public float ScaleY;
    public float CreateMinDistance;
    public float CreateMaxDistance;
    public float MinDistance;
    public float MaxDistance;
    public int MinPointCount;
    public int MaxPointCount;

    /// <summary>
    /// A missing child element makes the indexer return null, so the InnerText read throws.
    /// bool.Parse accepts only "true" or "false" in any letter case; a value such as "1" throws.
    /// </summary>
    public ObjectCreatePointStatus(XmlNode xn)
    {
        Index = xn["Index"].InnerText;
        MissionType = int.Parse(xn["MissionType"].InnerText);
        ObjectType = int.Parse(xn["ObjectType"].InnerText);
        FixType = bool.Parse(xn["FixType"].InnerText);
        PointX = float.Parse(xn["PointX"].InnerText, CultureInfo.InvariantCulture);
        PointY = float.Parse(xn["PointY"].InnerText, CultureInfo.InvariantCulture);
        ScaleX = float.Parse(xn["ScaleX"].InnerText, CultureInfo.InvariantCulture);
        ScaleY = float.Parse(xn["ScaleY"].InnerText, CultureInfo.InvariantCulture);
        CreateMinDistance = float.Parse(xn["CreateMinDistance"].InnerText, CultureInfo.InvariantCulture);
        CreateMaxDistance = float.Parse(xn["CreateMaxDistance"].InnerText, CultureInfo.InvariantCulture);
        MinDistance = float.Parse(xn["MinDistance"].InnerText, CultureInfo.InvariantCulture);
        MaxDistance = float.Parse(xn["MaxDistance"].InnerText, CultureInfo.InvariantCulture);
        MinPointCount = int.Parse(xn["MinPointCount"].InnerText);
        MaxPointCount = int.Parse(xn["MaxPointCount"].InnerText);
    }
}
