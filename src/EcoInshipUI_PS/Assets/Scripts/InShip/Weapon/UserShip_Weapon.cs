/// <summary>
/// 함선 무장 기본 클래스. 무기 데이터(User_Ship_Weapon_Data)와 실제 무장(InShip_FireWeapon)이 공유하는 수치.
/// </summary>
public class UserShip_Weapon
{
    //// 무기 수치 ////
    public string Weapon_Index { get; set; }                //무기 인덱스
    public float Weapon_Aimtime { get; set; }               //조준 시간
    public float Bullet_to_Bullet_Speed { get; set; }       //발사 간격
    public float Weapon_Time { get; set; }                  //연사 횟수
    public float Weapon_Damage { get; set; }                //대미지
    public float Weapon_IncreaseDamgeFactor { get; set; }   //난이도 대미지 증가 배율
    public float Weapon_View_Distance { get; set; }         //사거리
    public float Weapon_HAngle { get; set; }                //최대 각도
    public float Weapon_Angle_Speed { get; set; }           //발사체 각속도
    public float Bullet_Speed { get; set; }                 //발사체 속도
    public float Guide_Time { get; set; }                   //유도 시간
    public float Destroy_Time { get; set; }                 //발사체 파괴 시간
    public float DestroyPower { get; set; }                 //보호막 파괴력
    public float BreakeType01 { get; set; }
    public float BreakeType02 { get; set; }
    public float BreakeType03 { get; set; }

    //// 무기 사운드 ////
    public int FireOnSoundIndex { get; set; }
    public int HitNormalSoundIndex { get; set; }
    public int HitCrackSoundIndex { get; set; }
    public int HitShieldSoundIndex { get; set; }
    public int MissileIdleSoundIndex { get; set; }

    //// 무기강화 ////
    public float Weapon_Aimtime_Upgrade { get; set; }
    public float Weapon_Time_Upgrade { get; set; }
    public float Weapon_Damage_Upgrade { get; set; }
    public float Weapon_View_Distance_Upgrade { get; set; }

    //// 무기버프 ////
    public float Weapon_Aimtime_Buff { get; set; }
    public float Bullet_to_Bullet_Speed_Buff { get; set; }
    public float Weapon_Time_Buff { get; set; }
    public float Weapon_Damage_Buff { get; set; }
    public float Weapon_View_Distance_Buff { get; set; }

    //// 한 번의 연사가 끝났는지 ////
    public bool Weapon_EndCheck { get; set; }

    public UserShip_Weapon()
    {
    }

    //// 공격 ////
    public virtual void Weapon_Attack(InShip_Status target_IS)
    {
    }
}
