/*
 * Holds one space station's settings read from a single XML node. These are the hire and purchase
 * stock ranges for the lounge and the store, and the gold and particle service prices, with their
 * factors, for ships and units. The constructor parses those numbers and then resolves twelve
 * dialogue keys from the node against the bridge string table. From them it fills a Korean array
 * and an English array of two lines each for the lounge, service and store start and purchase
 * dialogues.
 */
using System.Xml;
using UnityEngine;
using System.Globalization;

public struct SpaceStation
{
    public string Index;                        //우주정거장 인덱스
    public int LoungeMinSellCount;				//라운지 고용 최소 보유수
    public int LoungeMaxSellCount;				//라운지 고용 최대 보유수
    public int StoreMinSellCount;				//상점 구매 최소 보유수
    public int StoreMaxSellCount;				//상점 구매 최대 보유수
    public int DefaultShipServiceGold;          //함선 서비스 금 기본값
    public float DefaultShipServiceGoldFactor;	//함선 서비스 금 기본값의 배수
    public int DefaultShipServiceParticle;		//함선 서비스 파티클 기본값
    public float DefaultShipServiceParticleFactor;//함선 서비스 파티클 기본값의 배수
    public int DefaultUnitServiceGold;          //유닛 서비스 금 기본값
    public float DefaultUnitServiceGoldFactor;	//유닛 서비스 금 기본값의 배수
    public int DefaultUnitServiceParticle;		//유닛 서비스 파티클 기본값
    public float DefaultUnitServiceParticleFactor;//유닛 서비스 파티클 기본값의 배수

    //(한글)라운지,서비스,상점 진입시,구매시 대사 설명(2어절 단위로 띄어쓰기 필요)
    public string[] LoungeStartDialogue;
    public string[] LoungeBuyDialogue;
    public string[] ServiceStartDialogue;
    public string[] ServiceBuyDialogue;
    public string[] StoreStartDialogue;
    public string[] StoreBuyDialogue;
    //(영어)라운지,서비스,상점 진입시,구매시 대사 설명(2어절 단위로 띄어쓰기 필요)
    public string[] LoungeStartDialogue_Eng;
    public string[] LoungeBuyDialogue_Eng;
    public string[] ServiceStartDialogue_Eng;
    public string[] ServiceBuyDialogue_Eng;
    public string[] StoreStartDialogue_Eng;
    public string[] StoreBuyDialogue_Eng;

    /// <summary>
    /// Every element read here must exist in xn, because InnerText is taken without a check. The
    /// float factors use the invariant culture, so "1.5" parses the same under any device locale;
    /// the int fields use int.Parse with its default culture.
    /// </summary>
    public SpaceStation(XmlNode xn)
    {
        // A struct constructor must assign every field, so all twelve arrays are created here,
        // each with two slots. Index 0 receives the line keyed ...Text01 and index 1 the line
        // keyed ...Text02; a key with no table entry leaves its slot null.
        LoungeStartDialogue = new string[2];
        LoungeBuyDialogue = new string[2];
        ServiceStartDialogue = new string[2];
        ServiceBuyDialogue = new string[2];
        StoreStartDialogue = new string[2];
        StoreBuyDialogue = new string[2];
        LoungeStartDialogue_Eng = new string[2];
        LoungeBuyDialogue_Eng = new string[2];
        ServiceStartDialogue_Eng = new string[2];
        ServiceBuyDialogue_Eng = new string[2];
        StoreStartDialogue_Eng = new string[2];
        StoreBuyDialogue_Eng = new string[2];

        Index = xn["Index"].InnerText;
        LoungeMinSellCount = int.Parse(xn["LoungeHireMinSellCount"].InnerText);
        LoungeMaxSellCount = int.Parse(xn["LoungeHireMaxSellCount"].InnerText);
        StoreMinSellCount = int.Parse(xn["StoreBuyMinSellCount"].InnerText);
        StoreMaxSellCount = int.Parse(xn["StoreBuyMaxSellCount"].InnerText);
        DefaultShipServiceGold = int.Parse(xn["VesselServiceGoldDefaultPrice"].InnerText);
        DefaultShipServiceGoldFactor = float.Parse(xn["VesselServiceGoldPriceFactor"].InnerText, CultureInfo.InvariantCulture);
        DefaultShipServiceParticle = int.Parse(xn["VesselServiceParticleDefaultPrice"].InnerText);
        DefaultShipServiceParticleFactor = float.Parse(xn["VesselServiceParticlePriceFactor"].InnerText, CultureInfo.InvariantCulture);
        DefaultUnitServiceGold = int.Parse(xn["UnitServiceGoldDefaultPrice"].InnerText);
        DefaultUnitServiceGoldFactor = float.Parse(xn["UnitServiceGoldPriceFactor"].InnerText, CultureInfo.InvariantCulture);
        DefaultUnitServiceParticle = int.Parse(xn["UnitServiceParticleDefaultPrice"].InnerText);
        DefaultUnitServiceParticleFactor = float.Parse(xn["UnitServiceParticlePriceFactor"].InnerText, CultureInfo.InvariantCulture);
        // The bridge string table is loaded and parsed on each construction. Its root element's
        // children are the entries, each keyed by its inner XML and carrying 'Kor' and 'Eng'
        // attributes.
        TextAsset SettingXml_SP = Resources.Load("XML/Text/Resource_String_Bridge") as TextAsset;

        XmlDocument XmlData_SP = new XmlDocument();
        XmlData_SP.LoadXml(SettingXml_SP.text);
        XmlNodeList Str_Elem_SP = XmlData_SP.LastChild.ChildNodes;
        int foundCount = 0;
        // One pass over the table checks each entry against all twelve keys, so the order of
        // entries in the table does not matter.
        for (int i = 0; i < Str_Elem_SP.Count; i++)
        {   
            if (xn["LoungeNpcDefaultText01"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                LoungeStartDialogue[0] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                LoungeStartDialogue_Eng[0] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["LoungeNpcDefaultText02"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                LoungeStartDialogue[1] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                LoungeStartDialogue_Eng[1] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["LoungeNpcPurchaseText01"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                LoungeBuyDialogue[0] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                LoungeBuyDialogue_Eng[0] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["LoungeNpcPurchaseText02"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                LoungeBuyDialogue[1] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                LoungeBuyDialogue_Eng[1] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["ServiceNpcDefaultText01"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                ServiceStartDialogue[0] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                ServiceStartDialogue_Eng[0] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["ServiceNpcDefaultText02"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                ServiceStartDialogue[1] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                ServiceStartDialogue_Eng[1] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["ServiceNpcPurchaseText01"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                ServiceBuyDialogue[0] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                ServiceBuyDialogue_Eng[0] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["ServiceNpcPurchaseText02"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                ServiceBuyDialogue[1] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                ServiceBuyDialogue_Eng[1] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["StoreNpcDefaultText01"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                StoreStartDialogue[0] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                StoreStartDialogue_Eng[0] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["StoreNpcDefaultText02"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                StoreStartDialogue[1] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                StoreStartDialogue_Eng[1] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["StoreNpcPurchaseText01"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                StoreBuyDialogue[0] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                StoreBuyDialogue_Eng[0] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            if (xn["StoreNpcPurchaseText02"].InnerText == Str_Elem_SP[i].InnerXml)
            {
                StoreBuyDialogue[1] = Str_Elem_SP[i].Attributes["Kor"].InnerText;
                StoreBuyDialogue_Eng[1] = Str_Elem_SP[i].Attributes["Eng"].InnerText;
                foundCount++;
            }
            // The scan stops once twelve matches are counted. The count rises once per match, so
            // duplicate table entries, or two keys sharing one entry, also add to it. With fewer
            // than twelve matches the loop runs to the end of the table.
            if (12 <= foundCount)
            {
                break;
            }
        }
    }
}
