/*
 * Looks up one event reward by index in the bridge reward table, then resolves its name key to
 * Korean and English text through the string entries passed in as Elem.
 */
using System.Xml;
using UnityEngine;

public struct RewardInfo
{
    public string Index;    //보상 인덱스
    public string Name;     //보상(인덱스)
    public string Name_Eng; //보상(영문)
    public int MinValue;    //보상 최소 획득량
    public int MaxValue;    //보상 최대 획득량

    /// <summary>
    /// The fields start as "0" and 0, and keep those values when the index is not in the reward
    /// table.
    /// </summary>
    public RewardInfo(string Index, XmlNodeList Elem)
    {
        this.Index = "0";
        Name_Eng = Name = "0";
        MaxValue = MinValue = 0;
        TextAsset SettingXml_Reward;
        XmlDocument XmlData_Reward;
        XmlNodeList XmlList_Reward;
        SettingXml_Reward = Resources.Load("XML/Bridge/Bridge_EventReward") as TextAsset;
        XmlData_Reward = new XmlDocument();
        XmlData_Reward.LoadXml(SettingXml_Reward.text);
        XmlList_Reward = XmlData_Reward.GetElementsByTagName("EventReward");
        // The loop does not stop at a match, so if the index appears more than once, the last row
        // wins.
        foreach (XmlNode node in XmlList_Reward)
        {
            if (node["EventRewardIndex"].InnerText == Index)
            {
                this.Index = node["EventRewardIndex"].InnerText;
                Name = node["EventRewardNameIndex"].InnerText;
                MinValue = int.Parse(node["MinValue"].InnerText);
                MaxValue = int.Parse(node["MaxValue"].InnerText);
            }
        }

        // Name holds the key until the Korean text replaces it. With no matching entry, Name keeps
        // the key and Name_Eng stays "0".
        for (int k = 0; k < Elem.Count; k++)
        {
            if (Name == Elem[k].InnerXml)
            {
                Name = Elem[k].Attributes["Kor"].InnerText;
                Name_Eng = Elem[k].Attributes["Eng"].InnerText;
                break;
            }
        }
    }
}
