/*
 * Sets up a pistol for an enemy from the weapon table and runs its timed burst of shots through
 * the shared bullet pool. The constructor resolves the muzzle effects, copies the matching Weapon
 * row into inherited fields and offsets AttackObj by half the firing arc. WeaponAttack is called
 * repeatedly. It opens a burst when WeaponTimer is negative, releases one bullet per call when its
 * scheduled time arrives, and resets and returns true when the burst ends or AttackStop is set.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

class Enemy_Pistol : Enemy_Weapon
{
    public Enemy_Pistol(string Index, Transform T)
    {
        this.AttackObj = T.FindChild("Attack_Object");
        Muzzle = T.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Pistol_01").GetComponentsInChildren<ParticleSystem>();

        TextAsset textasset = null;

        // The table file depends on infinity mode. Any Weapon element lacking one of the children
        // read below makes the indexer return null and the parse throw.
        if (XmlSaveLoad.InfinityModeCheck == false)
            textasset = Resources.Load("XML/Enemy/Ingame_Enemy_Weapon") as TextAsset;
        else
            textasset = Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Weapon") as TextAsset;

        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(textasset.text);
        XmlNodeList xmlnodelist = xmldoc.GetElementsByTagName("Weapon");

        // The loop stops at the first matching Index; if none matches, the fields stay as they
        // were.
        foreach (XmlNode xmlnode in xmlnodelist)
        {
            if (xmlnode["Index"].InnerText == Index)
            {
                this.Index = xmlnode["Index"].InnerText;
                Magazine = int.Parse(xmlnode["WeaponBullet"].InnerText);
                Aimtime = float.Parse(xmlnode["AimTime"].InnerText, CultureInfo.InvariantCulture);
                BulletSpeed = float.Parse(xmlnode["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                Angle = MaxAngle = int.Parse(xmlnode["Angle"].InnerText);
                // TurnSpeed is read from TriggerTurnAngle, which the other weapon constructors
                // here do not read.
                TurnSpeed = int.Parse(xmlnode["TriggerTurnAngle"].InnerText);
                Distance = int.Parse(xmlnode["Distance"].InnerText);
                // DifficultFactor is applied twice here: base 10, IncreaseDamageFactor 0.1,
                // PlayDistance 5 and DifficultFactor 2 give 10 + round(20) = 30.
                Damage = int.Parse(xmlnode["Damage"].InnerText) + Mathf.RoundToInt(int.Parse(xmlnode["Damage"].InnerText) * float.Parse(xmlnode["IncreaseDamageFactor"].InnerText, CultureInfo.InvariantCulture) * XmlSaveLoad.Game_Data.PlayDistance * XmlSaveLoad.Game_Data.DifficultFactor * XmlSaveLoad.Game_Data.DifficultFactor);
                StatusEffect[0] = int.Parse(xmlnode["IncreaseBreakType01"].InnerText);
                StatusEffect[1] = int.Parse(xmlnode["IncreaseBreakType02"].InnerText);
                StatusEffect[2] = int.Parse(xmlnode["IncreaseBreakType03"].InnerText);

                FireOnSoundIndex = xmlnode["FireOnSoundIndex"].InnerText;
                FireStartSoundIndex = xmlnode["FireStartSoundIndex"].InnerText;
                FireOffSoundIndex = xmlnode["FireOffSoundIndex"].InnerText;

                break;
            }
        }

        // Bullets get a yaw from 0 up to Angle, so turning the base by -Angle/2 centres the
        // spread; Angle 20 gives -10 to +9 degrees.
        AttackObj.transform.rotation *= Quaternion.Euler(0, -Angle / 2 , 0);
    }

    public override bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP)
    {
        // The timer is negative only before a burst, since the reset at the end sets it to -10.
        if (WeaponTimer < 0)
        {
            AttackStop = false;
            anim.SetBool("Attack", true);
            // The upper bound is exclusive: Magazine 6 gives 3 to 5 shots, while Magazine 0 or 1
            // gives 0 and ends the burst immediately.
            FireBullet = Random.Range(Mathf.RoundToInt(Magazine * 0.5f), Magazine);
            WeaponTimer = 0;
            AimScript.IsAiming = true;
        }

        CurrentBaseState = anim.GetCurrentAnimatorStateInfo(0);

        WeaponTimer += Time.deltaTime;

        // The schedule is Aimtime for the first shot, then BulletSpeed seconds between shots, with
        // at most one shot per call. For example, Aimtime 0.5 and BulletSpeed 0.3 fire at 0.5, 0.8
        // and 1.1.
        if (CurrentFireBullet < FireBullet && WeaponTimer >= Aimtime + (BulletSpeed * CurrentFireBullet))
        {
            // The unit's AudioSource and the fire sound entry are fetched once and cached in
            // inherited fields.
            if(SoundPlay == null)
            {
                SoundPlay = anim.gameObject.GetComponent<AudioSource>();
                FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
                Ingame_Sound_Manager.Audio_Play(SoundPlay,FireOnSoundStatus);
            }
            else
            {
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
            
            // The tween runs only while a burst is firing and is turned off in the end block.
            if (CurrentFireBullet == 0)
                AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().enabled = true;

            for (int i = 0; i < Muzzle.Length; i++)
            {
                Muzzle[i].Play();
            }

            int ranAngle = Random.Range(0, Angle);
            int ranMinAngle = Random.Range(2, 6);

            // Each shot takes a bullet from the pool and places it at the first muzzle, which must
            // exist.
            EnemyBullet_Script Bullet = IBP.Enemy_UseBullet();

            Bullet.transform.position = Muzzle[0].transform.position;
            Bullet.StartPosition = Bullet.transform.position;

            Bullet.transform.rotation = AttackObj.rotation * Quaternion.Euler(ranMinAngle, ranAngle, 0.0f);
            Bullet.Panic = StatusEffect[0];
            Bullet.Fracture = StatusEffect[1];
            Bullet.Bleed = StatusEffect[2];
            Bullet.Damage = Damage;
            Bullet.Distance = Distance;
            Bullet.MotherObj = anim.transform.root.gameObject;

            CurrentFireBullet++;
        }

        if (CurrentFireBullet >= FireBullet || AttackStop)
        {
            AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().enabled = false;

            // IsAiming is cleared only if the animator already reached the pistol aim state.
            if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Pistol_Aim"))
                AimScript.IsAiming = false;

            anim.SetBool("Attack", false);
            anim.SetTrigger("TurnEndTrigger");
            AttackStop = false;
            WeaponTimer = -10;
            FireBullet = CurrentFireBullet = 0;
            return true;
        }
        return false;
    }
}
