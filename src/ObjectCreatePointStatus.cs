using UnityEngine;
using System.Xml;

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

    public ObjectCreatePointStatus(XmlNode xn)
    {
        Index = xn["Index"].InnerText;
        MissionType = int.Parse(xn["MissionType"].InnerText);
        ObjectType = int.Parse(xn["ObjectType"].InnerText);
        FixType = bool.Parse(xn["FixType"].InnerText);
        PointX = float.Parse(xn["PointX"].InnerText);
        PointY = float.Parse(xn["PointY"].InnerText);
        ScaleX = float.Parse(xn["ScaleX"].InnerText);
        ScaleY = float.Parse(xn["ScaleY"].InnerText);
        CreateMinDistance = float.Parse(xn["CreateMinDistance"].InnerText);
        CreateMaxDistance = float.Parse(xn["CreateMaxDistance"].InnerText);
        MinDistance = float.Parse(xn["MinDistance"].InnerText);
        MaxDistance = float.Parse(xn["MaxDistance"].InnerText);
        MinPointCount = int.Parse(xn["MinPointCount"].InnerText);
        MaxPointCount = int.Parse(xn["MaxPointCount"].InnerText);
    }
}
