/*
 * Builds weapon records from XML assets that Unity loads through Resources, along with the random
 * bonus effects and basic effects that belong to them. Each Equip constructor finds the Weapon
 * element whose Index matches and copies its stats. It then swaps the name and description keys
 * for Korean and English text taken from a separate string table. The drop constructor and the
 * product constructor can also roll random effects and scale the stats with them. WeaponEffect and
 * BasicEffect each reload and reparse their own XML file every time one is built, so one Equip
 * parses several documents. Researching only holds the values passed to it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// A mutable value type that holds reference-type members (two string arrays, a BasicEffect array
/// and a List). Copying an Equip copies those references, so every copy shares and sees changes to
/// the same description arrays, basic effects and Effect list.
/// </summary>
public struct Equip
{
    public string EquipIndex;
    /// <summary>
    /// Holds three product text lines. After the string-table pass each entry holds the Korean text
    /// for its key. If no table entry matched, the raw key stays here and the matching
    /// ProductDescription_Eng entry keeps its default "0".
    /// </summary>
    public string[] ProductDescription;
    public string[] ProductDescription_Eng;
    public string EquipName;
    public string EquipName_Eng;
    public string EquipDescription;
    public string EquipDescription_Eng;
    public string EquipInfoDescription;
    public string EquipInfoDescription_Eng;
    public int EquipMaxMagazine;
    /// <summary>
    /// EquipMagazine comes from the Ammo element and EquipMaxMagazine from RemainAmmo. Random
    /// effects 1 and 2 scale each of them on its own.
    /// </summary>
    public int EquipMagazine;
    public int EquipUseCount;
    public int EquipExplosionDistance;
    public float EquipShield;
    public float EquipMinAimtime;
    /// <summary>
    /// EquipCurrentAimtime starts equal to EquipMaxAimtime. Random effect 3 lowers only the current
    /// value, so the maximum still holds the XML base value.
    /// </summary>
    public float EquipCurrentAimtime;
    public float EquipMaxAimtime;
    public float EquipReloadTime;
    public float EquipBulletSpeed;
    public float EquipMinAngle;
    /// <summary>
    /// EquipCurrentAngle starts equal to EquipMaxAngle. No code in this struct changes either angle
    /// after it is loaded.
    /// </summary>
    public float EquipCurrentAngle;
    public float EquipMaxAngle;
    public int EquipDistance;
    public int EquipDamage;
    /// <summary>
    /// GoldPrice and ParticlePrice are set only by the SpaceStationItemProduct constructor. The
    /// other two constructors leave them at 0.
    /// </summary>
    public int GoldPrice;
    public int ParticlePrice;
    public int SellGoldPrice;
    public int SellParticlePrice;
    public BasicEffect[] EquipBasicEffect;
    /// <summary>
    /// Random bonus effects in the order they were rolled. The switch in each rolling constructor
    /// reads Effect[i] right after adding it.
    /// </summary>
    public List<WeaponEffect> Effect;
    public int Passive;
    public string FireOnSound;
    public string FireStartSound;
    public string FireEndSound;

    /// <summary>
    /// Loads the fixed stats of one weapon with no random effects. If no Weapon element has this
    /// Index, every string stays "0", every number stays 0 and the sound names stay empty.
    /// </summary>
    public Equip(string Index)
    {
        EquipBasicEffect = new BasicEffect[2];
        ProductDescription = new string[3];
        ProductDescription_Eng = new string[3];
        // Every text field starts as "0" so an unmatched weapon still has non-null strings. Each
        // _Eng field keeps "0" unless the string table supplies an English text.
        ProductDescription[0] = ProductDescription[1] = ProductDescription[2] = EquipInfoDescription = EquipDescription = EquipName = EquipIndex = ProductDescription[2] = ProductDescription_Eng[0] = ProductDescription_Eng[1] = ProductDescription_Eng[2] = EquipInfoDescription_Eng = EquipDescription_Eng = EquipName_Eng  = "0";
        SellParticlePrice = SellGoldPrice = ParticlePrice = GoldPrice = Passive = EquipDamage = EquipDistance = EquipExplosionDistance = EquipUseCount = EquipMagazine = EquipMaxMagazine = 0;
        EquipShield = EquipBulletSpeed = EquipReloadTime = EquipMaxAimtime = EquipCurrentAimtime = EquipMinAimtime = EquipMaxAngle = EquipCurrentAngle = EquipMinAngle = 0;
        FireEndSound = FireStartSound = FireOnSound = string.Empty;
        Effect = new List<WeaponEffect>();

        // Resources.Load returns null when the asset is missing, so a wrong path fails with a
        // NullReferenceException on XmlText.text.
        TextAsset XmlText = (TextAsset)Resources.Load("XML/Unit/Ingame_User_Weapon");
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.LoadXml(XmlText.text);
        // GetElementsByTagName collects Weapon elements at any depth, in document order.
        XmlNodeList WeaponNodes = XmlDoc.GetElementsByTagName("Weapon");
        XmlText = (TextAsset)Resources.Load ("XML/Text/Resource_String_Unit_Item");
        XmlDoc = new XmlDocument();
        XmlDoc.LoadXml (XmlText.text);
        // The last top-level node of the string document is used as the table root. Each child of
        // it is one entry: its inner XML is the key, and its Kor and Eng attributes hold the two
        // texts.
        XmlNodeList TextNode = XmlDoc.LastChild.ChildNodes;
        foreach (XmlNode WeaponNode in WeaponNodes)
        {
            // The XmlNode indexer returns null for a missing child element. So if any Weapon
            // element lacks Index, or if the matched one lacks any element read below, a
            // NullReferenceException is thrown.
            if (WeaponNode["Index"].InnerText == Index)
            {
                ProductDescription[0] = WeaponNode["ProductText01"].InnerText;
                ProductDescription[1] = WeaponNode["ProductText02"].InnerText;
                ProductDescription[2] = WeaponNode["ProductText03"].InnerText;
                EquipIndex = WeaponNode["Index"].InnerText;
                EquipName = WeaponNode["WeaponKor"].InnerText;
                EquipDescription = WeaponNode["Description"].InnerText;
                EquipInfoDescription = WeaponNode["InfoDescription"].InnerText;
                // Integer fields use int.Parse with the current culture. Float fields use the
                // invariant culture, so "0.5" parses the same on every device locale.
                EquipMaxMagazine = int.Parse(WeaponNode["RemainAmmo"].InnerText);
                EquipMagazine = int.Parse(WeaponNode["Ammo"].InnerText);
                EquipUseCount = int.Parse(WeaponNode["BunchCount"].InnerText);
                EquipExplosionDistance = int.Parse(WeaponNode["ExplodeRange"].InnerText);
                EquipShield = float.Parse(WeaponNode["Shield"].InnerText, CultureInfo.InvariantCulture);
                EquipMinAimtime = float.Parse(WeaponNode["MinAimTime"].InnerText, CultureInfo.InvariantCulture);
                EquipMaxAimtime = EquipCurrentAimtime = float.Parse(WeaponNode["AimTime"].InnerText, CultureInfo.InvariantCulture);
                EquipReloadTime = float.Parse(WeaponNode["ReloadTime"].InnerText, CultureInfo.InvariantCulture);
                EquipBulletSpeed = float.Parse(WeaponNode["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                EquipMinAngle = float.Parse(WeaponNode["MinAngle"].InnerText, CultureInfo.InvariantCulture);
                EquipMaxAngle = EquipCurrentAngle = float.Parse(WeaponNode["MaxAngle"].InnerText, CultureInfo.InvariantCulture);
                EquipDistance = int.Parse(WeaponNode["Distance"].InnerText);
                EquipDamage = int.Parse(WeaponNode["Damage"].InnerText);
                // Each BasicEffect constructor loads and scans the weapon effect XML again. An
                // index with no match leaves that effect's Index at "0" and its numbers at 0.
                EquipBasicEffect[0] = new BasicEffect(WeaponNode["EffectIndex01"].InnerText);
                EquipBasicEffect[1] = new BasicEffect(WeaponNode["EffectIndex02"].InnerText);
                SellGoldPrice = int.Parse(WeaponNode["SellGoldPrice"].InnerText);
                SellParticlePrice = int.Parse(WeaponNode["SellParticlePrice"].InnerText);
                FireOnSound = WeaponNode["FireOnSoundIndex"].InnerText;
                FireStartSound = WeaponNode["FireStartSoundIndex"].InnerText;
                FireEndSound = WeaponNode["FireOffSoundIndex"].InnerText;

                // Counts matches so the scan can stop once all six keys have been translated. If a
                // key has no entry, the count never reaches 6 and the whole table is scanned.
                int FoundCount = 0;
                for (int i = 0; i < TextNode.Count; i++) {
                    // Each field is compared with its current value. Once a field has been
                    // replaced by Korean text, later entries are compared against that text. If
                    // two fields hold the same key, one entry matches both and counts twice.
                    if (ProductDescription [0] == TextNode [i].InnerXml) {
                        ProductDescription [0] = TextNode [i].Attributes ["Kor"].InnerText;
                        ProductDescription_Eng [0] = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (ProductDescription [1] == TextNode [i].InnerXml) {
                        ProductDescription [1] = TextNode [i].Attributes ["Kor"].InnerText;
                        ProductDescription_Eng [1] = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (ProductDescription [2] == TextNode [i].InnerXml) {
                        ProductDescription [2] = TextNode [i].Attributes ["Kor"].InnerText;
                        ProductDescription_Eng [2] = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (EquipName == TextNode [i].InnerXml) {
                        EquipName = TextNode [i].Attributes ["Kor"].InnerText;
                        EquipName_Eng = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (EquipDescription == TextNode [i].InnerXml) {
                        EquipDescription = TextNode [i].Attributes ["Kor"].InnerText;
                        EquipDescription_Eng = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if(EquipInfoDescription == TextNode[i].InnerXml)
                    {
                        EquipInfoDescription = TextNode[i].Attributes["Kor"].InnerText;
                        EquipInfoDescription_Eng = TextNode[i].Attributes["Eng"].InnerText;
                        FoundCount++;
                    }
                    // After six matches, for example three product lines, name, description and
                    // info description, the remaining entries are skipped.
                    if (FoundCount >= 6) {
                        break;
                    }
                }

                // Stops at the first Weapon with a matching Index, so later duplicates are
                // ignored.
                break;
            }
        }
    }

    /// <summary>
    /// Loads the same stats as the single-argument constructor, then may roll random effects using
    /// the rates stored in the weapon's own XML element. The weapon loop has no break, so every
    /// Weapon element with this Index is processed in turn.
    /// </summary>
    public Equip(string Index, bool DropItem)
    {
        EquipBasicEffect = new BasicEffect[2];
        ProductDescription = new string[3];
        ProductDescription_Eng = new string[3];
        ProductDescription[0] = ProductDescription[1] = ProductDescription[2] = EquipInfoDescription = EquipDescription = EquipName = EquipIndex = ProductDescription[2] = ProductDescription_Eng[0] = ProductDescription_Eng[1] = ProductDescription_Eng[2] = EquipInfoDescription_Eng = EquipDescription_Eng = EquipName_Eng = "0";
        SellParticlePrice = SellGoldPrice = ParticlePrice = GoldPrice = Passive = EquipDamage = EquipDistance = EquipExplosionDistance = EquipUseCount = EquipMagazine = EquipMaxMagazine = 0;
        EquipShield = EquipBulletSpeed = EquipReloadTime = EquipMaxAimtime = EquipCurrentAimtime = EquipMinAimtime = EquipMaxAngle = EquipCurrentAngle = EquipMinAngle = 0;
        FireEndSound = FireStartSound = FireOnSound = string.Empty;
        Effect = new List<WeaponEffect>();
        
        TextAsset XmlText = (TextAsset)Resources.Load("XML/Unit/Ingame_User_Weapon");
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.LoadXml(XmlText.text);
        XmlNodeList WeaponNodes = XmlDoc.GetElementsByTagName("Weapon");
        XmlText = (TextAsset)Resources.Load ("XML/Text/Resource_String_Unit_Item");
        XmlDoc = new XmlDocument();
        XmlDoc.LoadXml (XmlText.text);
        XmlNodeList TextNode = XmlDoc.LastChild.ChildNodes;
        foreach (XmlNode WeaponNode in WeaponNodes)
        {
            if (WeaponNode["Index"].InnerText == Index)
            {
                ProductDescription[0] = WeaponNode["ProductText01"].InnerText;
                ProductDescription[1] = WeaponNode["ProductText02"].InnerText;
                ProductDescription[2] = WeaponNode["ProductText03"].InnerText;
                EquipIndex = WeaponNode["Index"].InnerText;
                EquipName = WeaponNode["WeaponKor"].InnerText;
                EquipDescription = WeaponNode["Description"].InnerText;
                EquipInfoDescription = WeaponNode["InfoDescription"].InnerText;
                EquipMaxMagazine = int.Parse(WeaponNode["RemainAmmo"].InnerText);
                EquipMagazine = int.Parse(WeaponNode["Ammo"].InnerText);
                EquipUseCount = int.Parse(WeaponNode["BunchCount"].InnerText);
                EquipExplosionDistance = int.Parse(WeaponNode["ExplodeRange"].InnerText);
                EquipShield = float.Parse(WeaponNode["Shield"].InnerText, CultureInfo.InvariantCulture);
                EquipMinAimtime = float.Parse(WeaponNode["MinAimTime"].InnerText, CultureInfo.InvariantCulture);
                EquipMaxAimtime = EquipCurrentAimtime = float.Parse(WeaponNode["AimTime"].InnerText, CultureInfo.InvariantCulture);
                EquipReloadTime = float.Parse(WeaponNode["ReloadTime"].InnerText, CultureInfo.InvariantCulture);
                EquipBulletSpeed = float.Parse(WeaponNode["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                EquipMinAngle = float.Parse(WeaponNode["MinAngle"].InnerText, CultureInfo.InvariantCulture);
                EquipMaxAngle = EquipCurrentAngle = float.Parse(WeaponNode["MaxAngle"].InnerText, CultureInfo.InvariantCulture);
                EquipDistance = int.Parse(WeaponNode["Distance"].InnerText);
                EquipDamage = int.Parse(WeaponNode["Damage"].InnerText);
                EquipBasicEffect[0] = new BasicEffect(WeaponNode["EffectIndex01"].InnerText);
                EquipBasicEffect[1] = new BasicEffect(WeaponNode["EffectIndex02"].InnerText);
                SellGoldPrice = int.Parse(WeaponNode["SellGoldPrice"].InnerText);
                SellParticlePrice = int.Parse(WeaponNode["SellParticlePrice"].InnerText);
                FireOnSound = WeaponNode["FireOnSoundIndex"].InnerText;
                FireStartSound = WeaponNode["FireStartSoundIndex"].InnerText;
                FireEndSound = WeaponNode["FireOffSoundIndex"].InnerText;

                int FoundCount = 0;
                for (int i = 0; i < TextNode.Count; i++) {
                    if (ProductDescription [0] == TextNode [i].InnerXml) {
                        ProductDescription [0] = TextNode [i].Attributes ["Kor"].InnerText;
                        ProductDescription_Eng [0] = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (ProductDescription [1] == TextNode [i].InnerXml) {
                        ProductDescription [1] = TextNode [i].Attributes ["Kor"].InnerText;
                        ProductDescription_Eng [1] = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (ProductDescription [2] == TextNode [i].InnerXml) {
                        ProductDescription [2] = TextNode [i].Attributes ["Kor"].InnerText;
                        ProductDescription_Eng [2] = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (EquipName == TextNode [i].InnerXml) {
                        EquipName = TextNode [i].Attributes ["Kor"].InnerText;
                        EquipName_Eng = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (EquipDescription == TextNode [i].InnerXml) {
                        EquipDescription = TextNode [i].Attributes ["Kor"].InnerText;
                        EquipDescription_Eng = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (EquipInfoDescription == TextNode [i].InnerXml) {
                        EquipInfoDescription = TextNode [i].Attributes ["Kor"].InnerText;
                        EquipInfoDescription_Eng = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (FoundCount >= 6) {
                        break;
                    }
                }
                // Random.Range with int bounds excludes the upper bound, so the roll is 0 to 99. A
                // StatusRandomRate of 30 lets rolls 0 to 29 pass, a 30 percent chance; 0 never
                // passes and 100 always does.
                int RandomValue = UnityEngine.Random.Range(0,100);
                if (RandomValue < int.Parse(WeaponNode["StatusRandomRate"].InnerText))
                {
                    // A second roll picks 1 to 5 effects from cumulative percentage bands. With
                    // counts 50, 30, 15 and 5: rolls 0 to 49 give 1, 50 to 79 give 2, 80 to 94
                    // give 3, 95 to 99 give 4. A band of 5 is reached only when the four counts
                    // sum to less than 100.
                    int StatusCount = 5;
                    RandomValue = UnityEngine.Random.Range(0, 100);
                    if(RandomValue < int.Parse(WeaponNode["StatusRandomCount01"].InnerText))
                    {
                        StatusCount = 1;
                    }
                    else if(RandomValue >= int.Parse(WeaponNode["StatusRandomCount01"].InnerText) && RandomValue < int.Parse(WeaponNode["StatusRandomCount01"].InnerText) + int.Parse(WeaponNode["StatusRandomCount02"].InnerText))
                    {
                        StatusCount = 2;
                    }
                    else if(RandomValue >= int.Parse(WeaponNode["StatusRandomCount01"].InnerText) + int.Parse(WeaponNode["StatusRandomCount02"].InnerText) &&  RandomValue < int.Parse(WeaponNode["StatusRandomCount01"].InnerText) + int.Parse(WeaponNode["StatusRandomCount02"].InnerText) + int.Parse(WeaponNode["StatusRandomCount03"].InnerText))
                    {
                        StatusCount = 3;
                    }
                    else if(RandomValue >= int.Parse(WeaponNode["StatusRandomCount01"].InnerText) + int.Parse(WeaponNode["StatusRandomCount02"].InnerText) + int.Parse(WeaponNode["StatusRandomCount03"].InnerText) && RandomValue < int.Parse(WeaponNode["StatusRandomCount01"].InnerText) + int.Parse(WeaponNode["StatusRandomCount02"].InnerText) + int.Parse(WeaponNode["StatusRandomCount03"].InnerText) + int.Parse(WeaponNode["StatusRandomCount04"].InnerText))
                    {
                        StatusCount = 4;
                    }
                    else if(RandomValue >= int.Parse(WeaponNode["StatusRandomCount01"].InnerText) + int.Parse(WeaponNode["StatusRandomCount02"].InnerText) + int.Parse(WeaponNode["StatusRandomCount03"].InnerText) + int.Parse(WeaponNode["StatusRandomCount04"].InnerText))
                    {
                        StatusCount = 5;
                    }

                    // Collects candidate effect indices from StatusRandomIndex01 through
                    // StatusRandomIndex08, stopping at the first "0". The candidates must
                    // therefore sit in the leading slots with no gaps before them.
                    List<int> EffectNumberList = new List<int>();
                    for(int i = 1;i<9;i++)
                    {
                        if((WeaponNode["StatusRandomIndex0" + i.ToString()].InnerText) != "0")
                        {
                            EffectNumberList.Add(int.Parse(WeaponNode["StatusRandomIndex0"+i.ToString()].InnerText));
                        }
                        else
                        {
                            break;
                        }
                    }
                    // Each pick draws uniformly from the candidates with replacement, so the same
                    // effect can appear several times and stack. At least the first candidate slot
                    // must be non-zero, because indexing an empty list throws.
                    for(int i = 0 ; i<StatusCount ; i++)
                    {
                        int EffectNumber = EffectNumberList[UnityEngine.Random.Range(0,EffectNumberList.Count)];
                        string EffectNumberText = EffectNumber.ToString();
                        Effect.Add(new WeaponEffect(EffectNumberText));
                        // Effect was created empty in this constructor, so Effect[i] is the effect
                        // just added. Indices outside 1 to 7 are kept in Effect but change no
                        // stat.
                        switch(Effect[i].EffectIndex)
                        {
                        case "1":
                            // Positive effects add EffectValue percent of the current value,
                            // rounded with Mathf.RoundToInt, which rounds halves to even. With 30
                            // shots and a value of 15: 30 * 15 * 0.01 = 4.5, which rounds to 4,
                            // giving 34.
                            EquipMagazine = EquipMagazine + Mathf.RoundToInt(EquipMagazine * Effect[i].EffectValue * 0.01f);
                            break;
                        case "2":
                            EquipMaxMagazine = EquipMaxMagazine + Mathf.RoundToInt(EquipMaxMagazine * Effect[i].EffectValue * 0.01f);
                            break;
                        case "3":
                            // Effects 3, 4 and 5 lower their stat by EffectValue percent without
                            // rounding. With an aim time of 2.0 and a value of 25, the result is
                            // 2.0 - 0.5 = 1.5.
                            EquipCurrentAimtime = EquipCurrentAimtime - EquipCurrentAimtime * Effect[i].EffectValue * 0.01f;
                            break;
                        case "4":
                            EquipReloadTime = EquipReloadTime - EquipReloadTime * Effect[i].EffectValue * 0.01f;
                            break;
                        case "5":
                            EquipBulletSpeed = EquipBulletSpeed - EquipBulletSpeed * Effect[i].EffectValue * 0.01f;
                            break;
                        case "6":
                            // Repeated effects compound because each one reads the value already
                            // changed. Damage 100 with two rolls of 10 goes 100 to 110, then 110 +
                            // 11 = 121.
                            EquipDamage = EquipDamage + Mathf.RoundToInt(EquipDamage * Effect[i].EffectValue * 0.01f);
                            break;
                        case "7":
                            EquipDistance = EquipDistance + Mathf.RoundToInt(EquipDistance * Effect[i].EffectValue * 0.01f);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a weapon for sale from a product entry. The product's StatusRandom and StatusCount
    /// decide the effect roll instead of the weapon's own XML rates. Prices then grow with the
    /// number of effects rolled. Like the drop constructor, it processes every Weapon element that
    /// matches ProductIndex.
    /// </summary>
    public Equip(SpaceStationItemProduct Temp)
    {
        EquipBasicEffect = new BasicEffect[2];
        ProductDescription = new string[3];
        ProductDescription_Eng = new string[3];
        ProductDescription[0] = ProductDescription[1] = ProductDescription[2] = EquipInfoDescription = EquipDescription = EquipName = EquipIndex = ProductDescription[2] = ProductDescription_Eng[0] = ProductDescription_Eng[1] = ProductDescription_Eng[2] = EquipInfoDescription_Eng = EquipDescription_Eng = EquipName_Eng = "0";
        SellParticlePrice = SellGoldPrice = ParticlePrice = GoldPrice = Passive = EquipDamage = EquipDistance = EquipExplosionDistance = EquipUseCount = EquipMagazine = EquipMaxMagazine = 0;
        EquipShield = EquipBulletSpeed = EquipReloadTime = EquipMaxAimtime = EquipCurrentAimtime = EquipMinAimtime = EquipMaxAngle = EquipCurrentAngle = EquipMinAngle = 0;
        FireEndSound = FireStartSound = FireOnSound = string.Empty;
        Effect = new List<WeaponEffect>();
        
        TextAsset XmlText = (TextAsset)Resources.Load("XML/Unit/Ingame_User_Weapon");
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.LoadXml(XmlText.text);
        XmlNodeList WeaponNodes = XmlDoc.GetElementsByTagName("Weapon");

        foreach (XmlNode WeaponNode in WeaponNodes)
        {
            if (WeaponNode["Index"].InnerText == Temp.ProductIndex)
            {
                ProductDescription[0] = WeaponNode["ProductText01"].InnerText;
                ProductDescription[1] = WeaponNode["ProductText02"].InnerText;
                ProductDescription[2] = WeaponNode["ProductText03"].InnerText;
                EquipIndex = WeaponNode["Index"].InnerText;
                EquipName = WeaponNode["WeaponKor"].InnerText;
                EquipDescription = WeaponNode["Description"].InnerText;
                EquipInfoDescription = WeaponNode["InfoDescription"].InnerText;
                EquipMaxMagazine = int.Parse(WeaponNode["RemainAmmo"].InnerText);
                EquipMagazine = int.Parse(WeaponNode["Ammo"].InnerText);
                EquipUseCount = int.Parse(WeaponNode["BunchCount"].InnerText);
                EquipExplosionDistance = int.Parse(WeaponNode["ExplodeRange"].InnerText);
                EquipShield = float.Parse(WeaponNode["Shield"].InnerText, CultureInfo.InvariantCulture);
                EquipMinAimtime = float.Parse(WeaponNode["MinAimTime"].InnerText, CultureInfo.InvariantCulture);
                EquipMaxAimtime = EquipCurrentAimtime = float.Parse(WeaponNode["AimTime"].InnerText, CultureInfo.InvariantCulture);
                EquipReloadTime = float.Parse(WeaponNode["ReloadTime"].InnerText, CultureInfo.InvariantCulture);
                EquipBulletSpeed = float.Parse(WeaponNode["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                EquipMinAngle = float.Parse(WeaponNode["MinAngle"].InnerText, CultureInfo.InvariantCulture);
                EquipMaxAngle = EquipCurrentAngle = float.Parse(WeaponNode["MaxAngle"].InnerText, CultureInfo.InvariantCulture);
                EquipDistance = int.Parse(WeaponNode["Distance"].InnerText);
                EquipDamage = int.Parse(WeaponNode["Damage"].InnerText);
                EquipBasicEffect[0] = new BasicEffect(WeaponNode["EffectIndex01"].InnerText);
                EquipBasicEffect[1] = new BasicEffect(WeaponNode["EffectIndex02"].InnerText);
                SellGoldPrice = int.Parse(WeaponNode["SellGoldPrice"].InnerText);
                SellParticlePrice = int.Parse(WeaponNode["SellParticlePrice"].InnerText);
                FireOnSound = WeaponNode["FireOnSoundIndex"].InnerText;
                FireStartSound = WeaponNode["FireStartSoundIndex"].InnerText;
                FireEndSound = WeaponNode["FireOffSoundIndex"].InnerText;

                // The string table is loaded only once a weapon matches. LoadXml replaces the
                // whole contents of the same XmlDocument that held the weapon data.
                XmlText = (TextAsset)Resources.Load ("XML/Text/Resource_String_Unit_Item");
                XmlDoc.LoadXml (XmlText.text);
                XmlNodeList TextNode = XmlDoc.LastChild.ChildNodes;
                int FoundCount = 0;
                for (int i = 0; i < TextNode.Count; i++) {
                    if (ProductDescription [0] == TextNode [i].InnerXml) {
                        ProductDescription [0] = TextNode [i].Attributes ["Kor"].InnerText;
                        ProductDescription_Eng [0] = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (ProductDescription [1] == TextNode [i].InnerXml) {
                        ProductDescription [1] = TextNode [i].Attributes ["Kor"].InnerText;
                        ProductDescription_Eng [1] = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (ProductDescription [2] == TextNode [i].InnerXml) {
                        ProductDescription [2] = TextNode [i].Attributes ["Kor"].InnerText;
                        ProductDescription_Eng [2] = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (EquipName == TextNode [i].InnerXml) {
                        EquipName = TextNode [i].Attributes ["Kor"].InnerText;
                        EquipName_Eng = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (EquipDescription == TextNode [i].InnerXml) {
                        EquipDescription = TextNode [i].Attributes ["Kor"].InnerText;
                        EquipDescription_Eng = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (EquipInfoDescription == TextNode [i].InnerXml) {
                        EquipInfoDescription = TextNode [i].Attributes ["Kor"].InnerText;
                        EquipInfoDescription_Eng = TextNode [i].Attributes ["Eng"].InnerText;
                        FoundCount++;
                    }
                    if (FoundCount >= 6) {
                        break;
                    }
                }

                int RandomValue = UnityEngine.Random.Range(0,100);
                // Temp.StatusRandom is the percent chance, out of 0 to 99, that any effects are
                // rolled. When the roll fails, Effect stays empty.
                if (RandomValue < Temp.StatusRandom)
                {
                    // Uses the same cumulative bands as the drop constructor, but reads them from
                    // Temp.StatusCount, which must have at least four entries. The candidate
                    // effect indices still come from the weapon's XML element.
                    int StatusCount = 0;
                    RandomValue = UnityEngine.Random.Range(0, 100);
                    if(RandomValue < Temp.StatusCount[0])
                    {
                        StatusCount = 1;
                    }
                    else if(RandomValue >= Temp.StatusCount[0] && RandomValue < Temp.StatusCount[0] + Temp.StatusCount[1])
                    {
                        StatusCount = 2;
                    }
                    else if(RandomValue >= Temp.StatusCount[0] + Temp.StatusCount[1] &&  RandomValue < Temp.StatusCount[0] + Temp.StatusCount[1] + Temp.StatusCount[2])
                    {
                        StatusCount = 3;
                    }
                    else if(RandomValue >= Temp.StatusCount[0] + Temp.StatusCount[1] + Temp.StatusCount[2] && RandomValue < Temp.StatusCount[0] + Temp.StatusCount[1] + Temp.StatusCount[2] + Temp.StatusCount[3])
                    {
                        StatusCount = 4;
                    }
                    else if(RandomValue >= Temp.StatusCount[0] + Temp.StatusCount[1] + Temp.StatusCount[2] + Temp.StatusCount[3])
                    {
                        StatusCount = 5;
                    }

                    List<int> EffectNumberList = new List<int>();
                    for(int i = 1;i<9;i++)
                    {
                        if((WeaponNode["StatusRandomIndex0" + i.ToString()].InnerText) != "0")
                        {
                            EffectNumberList.Add(int.Parse(WeaponNode["StatusRandomIndex0"+i.ToString()].InnerText));
                        }
                        else
                        {
                            break;
                        }
                    }
                    for( int i = 0 ; i<StatusCount ; i++)
                    {
                        int EffectNumber = EffectNumberList[UnityEngine.Random.Range(0,EffectNumberList.Count)];
                        string EffectNumberText = EffectNumber.ToString();
                        Effect.Add(new WeaponEffect(EffectNumberText));
                        switch(Effect[i].EffectIndex)
                        {
                        case "1":
                            EquipMagazine = EquipMagazine + Mathf.RoundToInt(EquipMagazine * Effect[i].EffectValue * 0.01f);
                            break;
                        case "2":
                            EquipMaxMagazine = EquipMaxMagazine + Mathf.RoundToInt(EquipMaxMagazine * Effect[i].EffectValue * 0.01f);
                            break;
                        case "3":
                            EquipCurrentAimtime = EquipCurrentAimtime - EquipCurrentAimtime * Effect[i].EffectValue * 0.01f;
                            break;
                        case "4":
                            EquipReloadTime = EquipReloadTime - EquipReloadTime * Effect[i].EffectValue * 0.01f;
                            break;
                        case "5":
                            EquipBulletSpeed = EquipBulletSpeed - EquipBulletSpeed * Effect[i].EffectValue * 0.01f;
                            break;
                        case "6":
                            EquipDamage = EquipDamage + Mathf.RoundToInt(EquipDamage * Effect[i].EffectValue * 0.01f);
                            break;
                        case "7":
                            EquipDistance = EquipDistance + Mathf.RoundToInt(EquipDistance * Effect[i].EffectValue * 0.01f);
                            break;
                        }
                    }
                }
                // Each rolled effect adds one price factor to the default price. A default of 1000
                // with a factor of 200 and three effects gives 1600. With no effects the price is
                // just the default.
                GoldPrice = Temp.DefaultGoldPrice + Temp.GoldPriceFactor * Effect.Count;
                ParticlePrice = Temp.DefaultParticlePrice + Temp.ParticlePriceFactor * Effect.Count;
            }
        }
    }
}

/// <summary>
/// One random bonus effect. Its strength is rolled when it is built, so two effects with the same
/// Index can have different EffectValue results.
/// </summary>
public struct WeaponEffect
{
    public string EffectIndex;
    public string EffectName;
    public int EffectValue;

    /// <summary>
    /// An index with no WeaponStatus match leaves EffectIndex and EffectName at "0" and EffectValue
    /// at 0. Such an effect changes no stat in the Equip switch.
    /// </summary>
    public WeaponEffect(string Index)
    {
        EffectName = EffectIndex = "0";
        EffectValue = 0;

        TextAsset XmlText = (TextAsset)Resources.Load("XML/Unit/Ingame_ItemRandomStatus");
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.LoadXml(XmlText.text);
        XmlNodeList StatusNodes = XmlDoc.GetElementsByTagName("WeaponStatus");
        // The loop does not break, so if several WeaponStatus elements share this Index, the last
        // one wins. Each matching element also consumes its own random roll.
        foreach (XmlNode StatusNode in StatusNodes)
        {
            if (StatusNode["Index"].InnerText == Index)
            {
                EffectIndex = StatusNode["Index"].InnerText;
                EffectName = StatusNode["Namekor"].InnerText;
                // The int overload of Random.Range excludes its upper bound, so adding 1 makes
                // MaxStatus reachable. MinStatus 5 and MaxStatus 10 give a value from 5 to 10
                // inclusive.
                EffectValue = UnityEngine.Random.Range(int.Parse(StatusNode["MinStatus"].InnerText), int.Parse(StatusNode["MaxStatus"].InnerText)+1);
            }
        }
    }
}

/// <summary>
/// A fixed weapon effect read from the weapon effect XML, matched by its StatusIndex element.
/// Unlike WeaponEffect, it has no random part.
/// </summary>
public struct BasicEffect
{
    public string Index;
    public float TurnTiming;
    public int Distance;
    public int Value;

    /// <summary>
    /// The parameter hides the Index field, so this.Index names the field. An unmatched index
    /// leaves the field at "0" and the numbers at 0.
    /// </summary>
    public BasicEffect(string Index)
    {
        this.Index = "0";
        Value = Distance = 0;
        TurnTiming = 0;

        TextAsset XmlText = (TextAsset)Resources.Load("XML/Unit/Ingame_User_Weapon_Effect");
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.LoadXml(XmlText.text);
        XmlNodeList EffectNodes = XmlDoc.GetElementsByTagName("WeaponEffect");
        foreach (XmlNode EffectNode in EffectNodes)
        {
            // There is no break, so when several WeaponEffect elements share a StatusIndex, the
            // last one's values are kept.
            if (EffectNode["StatusIndex"].InnerText == Index)
            {
                this.Index = EffectNode["StatusIndex"].InnerText;
                // TurnTiming is parsed with the invariant culture. Distance and Value use
                // int.Parse with the current culture.
                TurnTiming = float.Parse(EffectNode["TurnTiming"].InnerText, CultureInfo.InvariantCulture);
                Distance = int.Parse(EffectNode["Distance"].InnerText);
                Value = int.Parse(EffectNode["Value"].InnerText);
            }
        }
    }
}

/// <summary>
/// Holds one research entry exactly as given to its constructor, with no lookup or checks.
/// </summary>
public struct Researching
{
    public string ResearchIndex;
    public string ResearchName;
    public int RequireWarpCount;
    public int UnitNum;
    public int ListSlotNumber;

    public Researching(string Index , string Name , int WarpCount , int unitnum , int SlotNum)
    {
        ResearchIndex = Index;
        ResearchName = Name;
        RequireWarpCount = WarpCount;
        UnitNum = unitnum;
        ListSlotNumber = SlotNum;
    }
}
