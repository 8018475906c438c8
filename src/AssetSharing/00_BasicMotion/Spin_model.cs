using UnityEngine;

public class Spin_model : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Spins 30 degrees per second about the local z axis, independent of frame rate.
        transform.Rotate(Vector3.forward, Time.deltaTime * 30);
    }
}
