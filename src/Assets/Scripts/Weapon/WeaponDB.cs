/*
 * Builds the user and enemy weapon lists from two XML tables in Unity Resources, one
 * User_Ship_Weapon_Data per UserVesselWeapon or EnemyVesselWeapon element, in document order;
 * enemy weapons use the same data class. Each table switches to its infinity variant when
 * Game_Data exists and InfinityModeCheck is true. loadEnd is set once both lists are built.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class WeaponDB   
{
    public List<User_Ship_Weapon_Data> UserWeaponDataList;      //사용자함선 무기 리스트
    public List<User_Ship_Weapon_Data> EnemyWeaponDataList;      //적함선 무기 리스트

    public XmlNodeList elem_UserWeapon;
    public XmlNodeList elem_EnemyWeapon;

    public bool loadEnd = false;

    public WeaponDB()
    {
        //무기 리스트 초기화
        TextAsset TempText = Resources.Load("XML/Ship/Inship_User_Vessel_Weapon") as TextAsset;
        if (XmlSaveLoad.Game_Data != null && XmlSaveLoad.InfinityModeCheck == true)
            TempText = Resources.Load("XML/Infinity/Infinite_Inship_User_Vessel_Weapon") as TextAsset;

        XmlDocument xml = new XmlDocument();
        xml.LoadXml(TempText.text);

        elem_UserWeapon = xml.GetElementsByTagName("UserVesselWeapon");

        UserWeaponDataList = new List<User_Ship_Weapon_Data>();
        foreach (XmlNode elem in elem_UserWeapon)
        {
            UserWeaponDataList.Add(new User_Ship_Weapon_Data(elem));
        }

        //무기 리스트 초기화
        TempText = Resources.Load("XML/Ship/Inship_Enemy_Vessel_Weapon") as TextAsset;
        if (XmlSaveLoad.Game_Data != null && XmlSaveLoad.InfinityModeCheck == true)
            TempText = Resources.Load("XML/Infinity/Infinite_Inship_Enemy_Vessel_Weapon") as TextAsset;

        xml = new XmlDocument();
        xml.LoadXml(TempText.text);

        elem_EnemyWeapon = xml.GetElementsByTagName("EnemyVesselWeapon");

        EnemyWeaponDataList = new List<User_Ship_Weapon_Data>();
        foreach (XmlNode elem in elem_EnemyWeapon)
        {
            EnemyWeaponDataList.Add(new User_Ship_Weapon_Data(elem));
        }

        // Only the enemy weapon asset, held by TempText at this point, is passed to UnloadAsset;
        // the user weapon TextAsset is not unloaded here.
        loadEnd = true;
        Resources.UnloadAsset(TempText);
    }
}
