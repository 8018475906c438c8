using UnityEngine;

// InShip_LevelManager.updateSequence (int) 에 쓰는 상수.
// 1 = 전투 진행, 2 = 전투 종료. PAUSE 는 레벨매니저가 대기할 때 쓰는 10,
// INSHIP_TUTORIAL_UPDATE_END 는 레벨매니저가 쓰지 않는 값이다.
public class LevelManager
{
    public class e_UpdateSequense
    {
        public const int INSHIP_UPDATE = 1;
        public const int INSHIP_END = 2;
        public const int INSHIP_TUTORIAL_UPDATE_END = 5;
        public const int PAUSE = 10;
    }
}
