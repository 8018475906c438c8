using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 함선 무장 슬롯(WeaponSlot01~06)에 붙는 무장 컴포넌트.
/// 슬롯의 무기 인덱스와 같은 무기 타입(weaponType)을 가진 스킬에 자신을 등록하고, 그 스킬의 대상으로 무기를 사용한다.
/// </summary>
public class User_Weapon : MonoBehaviour
{
    public string Weapon_Index;

    public UserShip_Weapon my_Weapon;

    private InShip_Status IS;
    private int skillNum = -1;

    //// 초기화 ////
    public void InitStatus(InShip_LoadDB LDB, InShip_Status IS, User_Ship US, Enemy_Ship ES, List<User_Ship_Weapon_Data> MountedWeaponDataList, float DifficultyLevel)
    {
        this.IS = IS;

        my_Weapon = null;
        skillNum = -1;

        if (Weapon_Index == null || Weapon_Index == string.Empty || Weapon_Index == "0")
        {
            return;
        }

        // 이 무장을 사용하는 스킬 탐색
        for (int i = 0; i < IS._InShip_Skill._SetSkill.Count; i++)
        {
            if (IS._InShip_Skill._SetSkill[i].weaponType == Weapon_Index)
            {
                skillNum = i;
                break;
            }
        }

        if (skillNum < 0)
        {
            return;
        }

        my_Weapon = new InShip_FireWeapon(transform, Weapon_Index, LDB, IS, skillNum, IS.SM, MountedWeaponDataList, DifficultyLevel);

        IS._InShip_Skill._SetSkill[skillNum].WeaponList.Add(this);
    }

    //// 매프레임 호출 ////
    void Update()
    {
        if (my_Weapon == null)
        {
            return;
        }

        if (IS.LM.updateSequence != 1)
        {
            return;
        }

        my_Weapon.Weapon_Attack(IS._InShip_Skill._SetSkill[skillNum].SkillTarget);
    }
}
