using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 보스 연속 스테이지 사이에 점수, 처치 수, 획득 아이템을 넘겨주는 오브젝트 ("BossSceneDataSave")
/// GameMng.Result가 SaveCheck를 켜고 이름을 "DataSave"로 바꾸면 다음 씬까지 남고, 다음 씬의 GameMng.Start가 읽은 뒤 삭제한다
/// </summary>
public class BossSceneSaveData : MonoBehaviour
{
    public int Score;
    public int KillEnemy;
    public List<Equip> DropItem = new List<Equip>();
    public bool SaveCheck;

    void Update()
    {
        if (SaveCheck)
        {
            DontDestroyOnLoad(gameObject);
            enabled = false;
        }
    }
}
