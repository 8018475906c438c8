/*
 * Holds one mission row from the mission DB XML. The constructor reads each child element by name,
 * parses the mission type, counts and time as ints, and starts both runtime counters at zero for
 * the game to advance.
 */
using UnityEngine;
using System.Xml;

// XML/Ship/Inship_Mission_DB 의 Mission 노드.
public class MissionDBStatus
{
    public string MissionIndex;
    public string Title;
    public int MissionType;                 // 미션 오브젝트 종류 (ObjectStatus.MissionType 과 비교)
    public string SuccessCondition01;       // "0" 또는 세번째 글자가 미션 타입
    public int SuccessValue;
    public int SuccessValueTime01;
    public string FailCondition01;
    public int FailValue;
    public string NextStageIndex;           // "0" = 마지막 스테이지

    // runtime
    public int SuccessObjectValueCount;
    public int FailObjectValueCount;

    /// <summary>
    /// A missing child element or non-numeric text in a parsed field throws, so every Mission node
    /// needs all nine elements.
    /// </summary>
    public MissionDBStatus(XmlNode xn)
    {
        MissionIndex = xn["Index"].InnerText;
        Title = xn["Title"].InnerText;
        MissionType = int.Parse(xn["MissionType"].InnerText);
        SuccessCondition01 = xn["SuccessCondition01"].InnerText;
        SuccessValue = int.Parse(xn["SuccessValueCount01"].InnerText);
        SuccessValueTime01 = int.Parse(xn["SuccessValueTime01"].InnerText);
        FailCondition01 = xn["FailCondition01"].InnerText;
        FailValue = int.Parse(xn["FailValueCount01"].InnerText);
        NextStageIndex = xn["NextStageIndex"].InnerText;

        SuccessObjectValueCount = 0;
        FailObjectValueCount = 0;
    }
}
