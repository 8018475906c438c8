using UnityEngine;

/// <summary>
/// 미션 오브젝트의 일부 충돌체(MissionCollider)에 붙어 적 총알의 피해를 미션 오브젝트 체력으로 넘긴다
/// </summary>
public class MissionObjectHP : MonoBehaviour
{
    IngameMissionObject MissionObject;

    void Awake()
    {
        MissionObject = GetComponentInParent<IngameMissionObject>();
    }

    public void DamageActive(int Damage)
    {
        MissionObject.DamageActive(Damage);
    }
}
