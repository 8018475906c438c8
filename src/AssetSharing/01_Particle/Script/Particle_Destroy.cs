using UnityEngine;

public class Particle_Destroy : MonoBehaviour
{
    public float Destroy_Time;
    // Use this for initialization
    void Start()
    {
        // Removes this object Destroy_Time seconds after Start; a value of zero removes it at the
        // end of the current frame.
        Destroy(gameObject, Destroy_Time);
    }
}
