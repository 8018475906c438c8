/*
 * Rolls a value for one ship item status using a range looked up in an XML resource, which is
 * loaded again each time the struct is constructed.
 */
using System.Xml;
using UnityEngine;
using System;

public struct RandomShipItemStatusDB
{
	public string StatusIndex;
	public int StatusValue;

	public RandomShipItemStatusDB(string Index)
	{
		this.StatusIndex = null;
		this.StatusValue = 1;

		TextAsset ta = Resources.Load("XML/Ship/Inship_ItemRandomStatus") as TextAsset;
		XmlDocument xd = new XmlDocument();
		xd.LoadXml(ta.text);
		
		XmlNodeList Status = xd.GetElementsByTagName("ItemRandomStatus");

		foreach(XmlNode xn in Status)
		{
			if(xn["StatusIndex"].InnerText == Index)
			{
				this.StatusIndex = xn["StatusIndex"].InnerText;
				int MinStatus = int.Parse(xn["MinStatus"].InnerText);
				int MaxStatus = int.Parse(xn["MaxStatus"].InnerText);

				// The integer form of Random.Range excludes the maximum, so Min 2 and Max 5 give 3
				// to 5 after the starting 1. If no entry matches, StatusIndex stays null and
				// StatusValue stays 1.
				this.StatusValue += UnityEngine.Random.Range(MinStatus, MaxStatus);
				break;
			}
		}

	}

}//RandomShipItemStatusDB
