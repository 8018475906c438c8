/*
 * Holds one event-rate record read from an XML node. The constructor copies named child elements
 * into fields and parses the numeric ones with int.Parse, so a missing element or non-integer text
 * throws.
 */
using System.Xml;

public struct EventRate
{
    public string Index;
    public int MaxLevelParsec;
    public int Level;
    public int[] LevelEventRate;
    public int SpaceStationWarpCount;
    public int SpaceStationInitCount;
    public string SpaceStationIndex;
    public string EventEndIndex;

    public EventRate(XmlNode xn)
    {
        // Three slots are filled in order from EventRate01 to EventRate03, so index 0 holds
        // EventRate01.
        LevelEventRate = new int[3];

        Index = xn["Index"].InnerText;
        MaxLevelParsec = int.Parse(xn["ObjectiveParsec"].InnerText);
        Level = int.Parse(xn["EventDifficultyType"].InnerText);
        LevelEventRate[0] = int.Parse(xn["EventRate01"].InnerText);
        LevelEventRate[1] = int.Parse(xn["EventRate02"].InnerText);
        LevelEventRate[2] = int.Parse(xn["EventRate03"].InnerText);
        SpaceStationWarpCount = int.Parse(xn["FixEventWarpCount"].InnerText);
        SpaceStationInitCount = int.Parse(xn["FixEventCount"].InnerText);
        SpaceStationIndex = xn["SpaceEventIndex"].InnerText;
        EventEndIndex = xn["StrongholdEventIndex"].InnerText;
    }
}
