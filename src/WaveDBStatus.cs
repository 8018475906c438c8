/*
 * Reads one wave entry from an XML node: its difficulty as an integer, then, in document order,
 * the text of each child whose name starts with EnemyIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

// XML/Ship/Inship_Enemey_Wave_DB 의 EnemyWave 노드.
public class WaveDBStatus
{
    public int DifficultyType;
    public List<string> EnemyIndexList;     // EnemyIndex01, 02 ... ("0" = 없음)

    public WaveDBStatus(XmlNode xn)
    {
        DifficultyType = int.Parse(xn["DifficultyType"].InnerText);
        EnemyIndexList = new List<string>();
        for (int i = 0; i < xn.ChildNodes.Count; i++)
        {
            // Only the exact text "0" is skipped, so "00" or " 0" would still be added as an
            // index.
            if (xn.ChildNodes[i].Name.StartsWith("EnemyIndex") && xn.ChildNodes[i].InnerText != "0")
            {
                EnemyIndexList.Add(xn.ChildNodes[i].InnerText);
            }
        }
    }
}
