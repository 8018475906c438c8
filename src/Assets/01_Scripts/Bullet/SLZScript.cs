/*
 * Counts ActiveTime down only while the game manager is Ready, and hands this object back to
 * IngameBulletPool once the value drops below zero.
 */
using UnityEngine;

public class SLZScript : MonoBehaviour 
{
	private IngameBulletPool IBP;
    private GameMng IngameMng;
    
    public float ActiveTime;
    
	void Awake()
	{
		IBP = transform.parent.GetComponent<IngameBulletPool>();
		IngameMng = Camera.main.GetComponent<GameMng>();
	}

	void Update ()
	{
        if (IngameMng.Ready)
        {
	        if (ActiveTime >= 0)
			{
				ActiveTime -= Time.deltaTime;
			}
			else
			{
				IBP.SLZ_EndUse(this);
			}
        }
	}
}
