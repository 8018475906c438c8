using UnityEngine;

public class ParticaleAnimator : MonoBehaviour {
    double lastTime;
    ParticleSystem particle;
    
    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }
    
    // Use this for initialization
    void Start () {
        lastTime = Time.realtimeSinceStartup ;
    }
    
    // Update is called once per frame
    void Update () {
        // Real time is used, so the particles keep playing while Time.timeScale is zero. Simulate
        // steps the children too, without restarting.
        float delta = Time.realtimeSinceStartup - (float)lastTime;
        particle.Simulate (delta ,true , false);
        lastTime = Time.realtimeSinceStartup ;
    }
}
