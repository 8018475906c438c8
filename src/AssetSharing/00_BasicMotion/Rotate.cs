using UnityEngine;

public class Rotate : MonoBehaviour
{

    // 매 프레임 한 번 호출된다
    void Update()
    {
        transform.Rotate(Vector3.forward, Time.deltaTime * 360);
    }
}
