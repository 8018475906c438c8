/*
 * Holds one stage's settings read from an XML node. The constructor reads each field from the
 * child element of the same name. Index and point fields stay text, while counts, difficulty and
 * environment numbers are parsed as integers.
 */
using UnityEngine;
using System.Xml;

// XML/Ship/Inship_StageSet_DB 의 StageSet 노드. Index 는 미션 인덱스와 같다.
public class StageSetDBStatus
{
    public string Index;
    public string MissionCreatePointType01;     // ObjectCreatePointStatus.Index, "0" = 없음
    public string MissionCreatePointType02;
    public string ObstacleCreatePointType01;
    public string ObstacleCreatePointType02;
    public int WaveDifficultyType;
    public int MaxWaveCount;
    public string MissionUserNpcIndex01;
    public int MissionUserNpcCount01;
    public string MissionUserNpcIndex02;
    public int MissionUserNpcCount02;
    public int EnemyNpcMinCount01;
    public int EnemyNpcMaxCount01;
    public int NextWaveCount01;
    public string MissionEnemyNpcIndex01;
    public int MissionEnemyNpcCount01;
    public int EnvironmentObject01;             // 0 = 없음, 1 부터 EnvironmentOBJs 번호
    public int EnvironmentObject02;

    /// <summary>
    /// Every child element named here must exist. A missing one makes xn[...] null, so reading
    /// InnerText throws, and int.Parse throws on text that is not a plain integer.
    /// </summary>
    public StageSetDBStatus(XmlNode xn)
    {
        Index = xn["Index"].InnerText;
        // Text fields are copied as they are, so an element holding other text is kept without any
        // check here.
        MissionCreatePointType01 = xn["MissionCreatePointType01"].InnerText;
        MissionCreatePointType02 = xn["MissionCreatePointType02"].InnerText;
        ObstacleCreatePointType01 = xn["ObstacleCreatePointType01"].InnerText;
        ObstacleCreatePointType02 = xn["ObstacleCreatePointType02"].InnerText;
        WaveDifficultyType = int.Parse(xn["WaveDifficultyType"].InnerText);
        MaxWaveCount = int.Parse(xn["MaxWaveCount"].InnerText);
        MissionUserNpcIndex01 = xn["MissionUserNpcIndex01"].InnerText;
        MissionUserNpcCount01 = int.Parse(xn["MissionUserNpcCount01"].InnerText);
        MissionUserNpcIndex02 = xn["MissionUserNpcIndex02"].InnerText;
        MissionUserNpcCount02 = int.Parse(xn["MissionUserNpcCount02"].InnerText);
        EnemyNpcMinCount01 = int.Parse(xn["EnemyNpcMinCount01"].InnerText);
        EnemyNpcMaxCount01 = int.Parse(xn["EnemyNpcMaxCount01"].InnerText);
        NextWaveCount01 = int.Parse(xn["NextWaveCount01"].InnerText);
        MissionEnemyNpcIndex01 = xn["MissionEnemyNpcIndex01"].InnerText;
        MissionEnemyNpcCount01 = int.Parse(xn["MissionEnemyNpcCount01"].InnerText);
        EnvironmentObject01 = int.Parse(xn["EnvironmentObject01"].InnerText);
        EnvironmentObject02 = int.Parse(xn["EnvironmentObject02"].InnerText);
    }
}
