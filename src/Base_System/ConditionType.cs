using UnityEngine;

// MissionControl.MissionType (미션 조건의 세번째 글자) 값.
public class ConditionType
{
    public const int Destruction = 0;   // 적 전멸
    public const int Escort = 1;        // 호위 (쉴드 힐존)
    public const int Protection = 2;    // 보호 (아군 NPC)
    public const int Escape = 4;        // 탈출 (10501 지점)
    public const int Defense = 5;       // 방어 (데미지존)
    public const int Encounter = 6;     // 조우 (적 전멸)
}
