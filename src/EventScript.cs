/*
 * Builds an event script record, either from a given XML node or by looking up a script index in
 * bundled Unity resources. The lookup constructor finds the matching EventList entry. It then
 * replaces the title and description keys with their Kor and Eng texts from two string tables.
 * Keys with no match keep the text read from the list.
 */
using System.Xml;
using System.Collections.Generic;

public struct EventScript
{
    public string Index;
    public string Description;
    public string Description_Eng;
    public string ImageName;
    public string Title;
    public string Title_Eng;
    public List<string> SelectScriptIndex;
    public List<SelectScript> SelectScriptNum;
    
    public EventScript(XmlNode xn)
    {
        SelectScriptNum = new List<SelectScript>();
        SelectScriptIndex = new List<string>();

        Index = xn["ScriptIndex"].InnerText;
        Description = xn["ScriptText"].InnerText;
        ImageName = xn["EventImageResource"].InnerText;
        Title = xn["EventTitle"].InnerText;
        Title_Eng = Description_Eng = string.Empty;


        // Collects up to three choice indices from ScriptIndex01 to ScriptIndex03, skipping any
        // whose text is "0". SelectScriptNum is left empty here.
        for (int i = 0; i < 3; i++)
        {
            if (xn["ScriptIndex0" + (i + 1)].InnerText != "0")
            {
                SelectScriptIndex.Add(xn["ScriptIndex0" + (i + 1)].InnerText);
            }
        }
    }

    public EventScript(string Index)
    {
        SelectScriptNum = new List<SelectScript>();
        SelectScriptIndex = new List<string>();

        this.Index =
        Description =
        ImageName =
        Title =
        Title_Eng =
        Description_Eng = string.Empty;

        // The index's second character picks the list file, so an index whose second character is
        // 2 loads Bridge_Event_List_02. An index shorter than two characters throws.
        UnityEngine.TextAsset txtAsset = UnityEngine.Resources.Load("XML/Bridge/Bridge_Event_List_0" + Index[1]) as UnityEngine.TextAsset;
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(txtAsset.text);

        XmlNodeList xnList = xml.GetElementsByTagName("EventList");

        for (int i = 0; i < xnList.Count; i++)
        {
            // Only the first entry whose ScriptIndex equals the argument is read. Without a match,
            // the text fields stay empty.
            if (xnList[i]["ScriptIndex"].InnerText == Index)
            {
                this.Index = xnList[i]["ScriptIndex"].InnerText;
                Description = xnList[i]["ScriptText"].InnerText;
                ImageName = xnList[i]["EventImageResource"].InnerText;
                Title = xnList[i]["EventTitle"].InnerText;

                for (int j = 0; j < 3; j++)
                {
                    if (xnList[i]["ScriptIndex0" + (j + 1)].InnerText != "0")
                    {
                        SelectScriptIndex.Add(xnList[i]["ScriptIndex0" + (j + 1)].InnerText);
                    }
                }

                break;
            }
        }

        txtAsset = UnityEngine.Resources.Load("XML/Text/Resource_String_Event_Title") as UnityEngine.TextAsset;
        xml.LoadXml(txtAsset.text);
        // Each child of the document's last node is one string entry: its inner XML is the key,
        // and its Kor and Eng attributes hold the texts.
        xnList = xml.LastChild.ChildNodes;
        UnityEngine.Resources.UnloadAsset(txtAsset);

        for (int i = 0; i < xnList.Count; i++)
        {
            if (Title == xnList[i].InnerXml)
            {
                Title = xnList[i].Attributes["Kor"].InnerText;
                Title_Eng = xnList[i].Attributes["Eng"].InnerText;

                break;
            }
        }

        // The first character of the description key selects which string list file is searched.
        txtAsset = UnityEngine.Resources.Load("XML/Text/Resource_String_Event_List_0" + Description[0]) as UnityEngine.TextAsset;
        xml.LoadXml(txtAsset.text);
        xnList = xml.LastChild.ChildNodes;

        for (int i = 0; i < xnList.Count; i++)
        {
            if (Description == xnList[i].InnerXml)
            {
                Description = xnList[i].Attributes["Kor"].InnerText;
                Description_Eng = xnList[i].Attributes["Eng"].InnerText;

                break;
            }
        }
    }
}
