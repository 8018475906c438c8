/*
 * Enemy laser weapon built like Enemy_Colossus_Laser. Stats come from the normal or infinity XML
 * weapon table, and WeaponAttack, called each frame until it returns true, waits Aimtime and then
 * fires pulses of BulletSpeed seconds, each allowing one raycast hit on a unit from GameMng's PU
 * list. Unlike that weapon, the fire-on sound plays once per burst, a lethal hit ends the burst at
 * once, no off sound plays, and the timer is reset to 0 rather than below zero.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
class Enemy_Kappa_Laser : Enemy_Weapon
{
    GameMng IngameMng;
    Ingame_LaserScript LS;
    bool Attack_Check = false;
    bool SoundCheck = false;
    /// <summary>
    /// Copies the fields of the Weapon node whose Index matches from the table chosen by
    /// InfinityModeCheck. Damage scales as base + round(base * IncreaseDamageFactor * PlayDistance
    /// * DifficultFactor): 20 with factor 0.05, distance 4 and difficulty 1.5 becomes 20 + 6 = 26.
    /// </summary>
    public Enemy_Kappa_Laser(string Index, Transform T)
    {
        IngameMng = Camera.main.GetComponent<GameMng>();
        // LS is looked up under T, so the laser script must sit on T or one of its children.
        LS = T.GetComponentInChildren<Ingame_LaserScript>();
        AttackObj = LS.transform;
        if (!XmlSaveLoad.InfinityModeCheck)
        {
            TextAsset txtAsset = (TextAsset)Resources.Load("XML/Enemy/Ingame_Enemy_Weapon");
            XmlDocument XMLDoc = new XmlDocument();
            XMLDoc.LoadXml(txtAsset.text);
            XmlNodeList nodelist = XMLDoc.GetElementsByTagName("Weapon");
            foreach (XmlNode node in nodelist)
            {
                if (node["Index"].InnerText == Index)
                {
                    this.Index = node["Index"].InnerText;
                    Magazine = int.Parse(node["WeaponBullet"].InnerText);
                    Aimtime = float.Parse(node["AimTime"].InnerText, CultureInfo.InvariantCulture);
                    BulletSpeed = float.Parse(node["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                    MaxAngle = Angle = int.Parse(node["Angle"].InnerText);
                    TurnAngle = int.Parse(node["TurnAngle"].InnerText);
                    Distance = int.Parse(node["Distance"].InnerText);
                    Damage = int.Parse(node["Damage"].InnerText) + Mathf.RoundToInt(int.Parse(node["Damage"].InnerText) * float.Parse(node["IncreaseDamageFactor"].InnerText, CultureInfo.InvariantCulture) * XmlSaveLoad.Game_Data.PlayDistance * XmlSaveLoad.Game_Data.DifficultFactor);
                    StatusEffect[0] = int.Parse(node["IncreaseBreakType01"].InnerText);
                    StatusEffect[1] = int.Parse(node["IncreaseBreakType02"].InnerText);
                    StatusEffect[2] = int.Parse(node["IncreaseBreakType03"].InnerText);
                    FireOnSoundIndex = node["FireOnSoundIndex"].InnerText;
                    FireStartSoundIndex = node["FireStartSoundIndex"].InnerText;
                    FireOffSoundIndex = node["FireOffSoundIndex"].InnerText;
                    break;
                }
            }
        }

        else
        {
            TextAsset txtAsset = (TextAsset)Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Weapon");
            XmlDocument XMLDoc = new XmlDocument();
            XMLDoc.LoadXml(txtAsset.text);
            XmlNodeList nodelist = XMLDoc.GetElementsByTagName("Weapon");
            foreach (XmlNode node in nodelist)
            {
                if (node["Index"].InnerText == Index)
                {
                    this.Index = node["Index"].InnerText;
                    Magazine = int.Parse(node["WeaponBullet"].InnerText);
                    Aimtime = float.Parse(node["AimTime"].InnerText, CultureInfo.InvariantCulture);
                    BulletSpeed = float.Parse(node["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                    MaxAngle = Angle = int.Parse(node["Angle"].InnerText);
                    TurnAngle = int.Parse(node["TurnAngle"].InnerText);
                    Distance = int.Parse(node["Distance"].InnerText);
                    Damage = int.Parse(node["Damage"].InnerText) + Mathf.RoundToInt(int.Parse(node["Damage"].InnerText) * float.Parse(node["IncreaseDamageFactor"].InnerText, CultureInfo.InvariantCulture) * XmlSaveLoad.Game_Data.PlayDistance * XmlSaveLoad.Game_Data.DifficultFactor);
                    StatusEffect[0] = int.Parse(node["IncreaseBreakType01"].InnerText);
                    StatusEffect[1] = int.Parse(node["IncreaseBreakType02"].InnerText);
                    StatusEffect[2] = int.Parse(node["IncreaseBreakType03"].InnerText);
                    FireOnSoundIndex = node["FireOnSoundIndex"].InnerText;
                    FireStartSoundIndex = node["FireStartSoundIndex"].InnerText;
                    FireOffSoundIndex = node["FireOffSoundIndex"].InnerText;
                    break;
                }
            }
        }
    }


        /***************************** NormalAttack ******************************/

    public override bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP)
    {
        // This block runs only while the timer is negative. The end of a burst resets the timer to
        // 0, so later bursts skip this block and their aim delay starts counting at once.
        if (WeaponTimer < 0)
        {
            AttackStop = false;
            LS.Distance = Distance;
            WeaponTimer = 0;
        }
        WeaponTimer += Time.deltaTime;

        // Pulse n opens at Aimtime + BulletSpeed * n and may hit only during its first half.
        // Aimtime 0.5 and BulletSpeed 1 give hit windows of 0.5 to 1.0 s, 1.5 to 2.0 s, and so on.
        if (WeaponTimer >= Aimtime + BulletSpeed * CurrentFireBullet)
        {
            // SoundCheck makes the fire-on sound play once, at the first pulse of a burst, and is
            // cleared when the burst ends. The AudioSource and the sound status are fetched on
            // first use and kept.
            if(!SoundCheck)
            {
                if(SoundPlay == null)
                {
                    SoundPlay = anim.gameObject.GetComponent<AudioSource>();
                    FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
                    Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
                }
                else
                {
                    Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
                }
                SoundCheck = true;
            }

            if (WeaponTimer <= Aimtime + BulletSpeed * CurrentFireBullet + BulletSpeed * 0.5f)
            {
                LS.laserOn = true;
                RaycastHit hit;

                // Attack_Check limits each pulse to one hit, even a dodged one, and is cleared
                // when the window closes.
                if (!Attack_Check)
                {
                    if (Physics.Raycast(LS.transform.position, LS.transform.forward, out hit, Distance))
                    {
                        for (int i = 0; i < IngameMng.PU.Count; i++)
                        {
                            if (IngameMng.PU[i].gameObject == hit.transform.gameObject)
                            {
                                Attack_Check = true;
                                // The int roll runs from 1 to 100, so a dodge total of 35 dodges
                                // on 34 of 100 rolls; the break leaves the unit loop.
                                int DodgeCheck = Random.Range(1, 101);
                                if (DodgeCheck < IngameMng.PU[i].DefaultDodge + IngameMng.PU[i].DodgeBuff)
                                {
                                    IngameMng.PU[i].UnitUI.GetComponent<HUDText>().Add("Dodge!", Color.red, 0);
                                    break;
                                }
                                // A hit that will kill an unshielded unit ragdolls it and sets
                                // AttackStop, so the check below ends the burst in this same call.
                                // The hit still adds to Damage and to the status values
                                // afterwards.
                                if (IngameMng.PU[i].CurrentShield == 0 && IngameMng.PU[i].CurrentHealth <= Damage)
                                {
                                    IngameMng.PU[i].CurrentHealth -= Damage;
                                    Component[] comps = IngameMng.PU[i].GetComponentsInChildren(typeof(Rigidbody));
                                    foreach (Component comp in comps)
                                    {
                                        (comp as Rigidbody).isKinematic = false;
                                    }
                                    IngameMng.PU[i].GetComponent<Collider>().enabled = false;
                                    IngameMng.PU[i].GetComponent<Animator>().enabled = false;
                                    IngameMng.PU[i].GetComponentsInChildren(typeof(Rigidbody))[1].GetComponent<Rigidbody>().AddForce(Vector3.Normalize(IngameMng.PU[i].transform.position - anim.transform.position) * 50, ForceMode.VelocityChange);
                                    AttackStop = true;
                                }
                                // Damage goes to ShieldDamage while any shield remains, otherwise
                                // to Damage; the status buildup is added either way.
                                if (IngameMng.PU[i].CurrentShield != 0)
                                {
                                    IngameMng.PU[i].ShieldDamage += Damage;
                                }
                                else
                                    IngameMng.PU[i].Damage += Damage;

                                IngameMng.PU[i].PanicStatus += StatusEffect[0];
                                IngameMng.PU[i].FractureStatus += StatusEffect[1];
                                IngameMng.PU[i].BleedStatus += StatusEffect[2];
                            }

                        }
                    }
                }
            }

            else
            {
                Attack_Check = false;
                CurrentFireBullet += 1;
            }
        }

        // Magazine / BulletSpeed is a float division, so Magazine 3 and BulletSpeed 1 allow 3
        // pulses. Clearing SoundCheck lets the next burst play the fire-on sound again.
        if (CurrentFireBullet >= Magazine / BulletSpeed || AttackStop)
        {
            SoundCheck = false;
            Ingame_Sound_Manager.Audio_Off(anim.gameObject);
            LS.laserOn = AttackStop =  false;
            WeaponTimer = 0;
            CurrentFireBullet = 0;
            return true;
        }
        return false;

    }
}
