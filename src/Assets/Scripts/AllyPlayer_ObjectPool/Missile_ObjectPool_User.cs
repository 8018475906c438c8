/*
 * Keeps reusable missile instances as children of this object, split into an in-use list and an
 * idle list. Start fills the idle list with Pool_Length inactive missiles. UseMissile hands out
 * the last idle missile or, when none is left, creates a new one. EndMissile moves a missile back
 * to idle and deactivates it. Each missile gets MOP set to this pool so it can hand itself back.
 */
using UnityEngine;
using System.Collections.Generic;

public class Missile_ObjectPool_User : MonoBehaviour
{
    public GameObject Missile_PF;
    public int Pool_Length;

    public List<User_Missile> Use_Missile_Pool = new List<User_Missile>();
    public List<User_Missile> NotUse_Missile_Pool = new List<User_Missile>();
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < Pool_Length; ++i)
        {
            User_Missile missile = CreatePoolOBJ();
            NotUse_Missile_Pool.Add(missile);
            missile.gameObject.SetActive(false);
        }
    }

    public User_Missile CreatePoolOBJ()
    {
        GameObject obj = Instantiate(Missile_PF, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.parent = transform;

        User_Missile missile = obj.GetComponent<User_Missile>();
        missile.MOP = this;

        return missile;
    }

    public User_Missile UseMissile()
    {
        User_Missile missile = null;
        if (NotUse_Missile_Pool.Count == 0)
        {
            // A missile made here is neither activated nor deactivated, so it keeps the prefab
            // instance's state; only Start switches new missiles off.
            missile = CreatePoolOBJ();
            Use_Missile_Pool.Add(missile);
        }
        else
        {
            // Taking from the end leaves the rest of the idle list in order.
            missile = NotUse_Missile_Pool[NotUse_Missile_Pool.Count - 1];
            Use_Missile_Pool.Add(missile);
            missile.gameObject.SetActive(true);
            NotUse_Missile_Pool.Remove(missile);
        }

        return missile;
    }

    public void EndMissile(User_Missile missile)
    {
        // A missile that is not in the in-use list is ignored, so returning the same missile twice
        // does not add it to the idle list twice.
        for (int i = 0; i < Use_Missile_Pool.Count; ++i)
        {
            if (Use_Missile_Pool[i] == missile)
            {
                Use_Missile_Pool.Remove(missile);
                NotUse_Missile_Pool.Add(missile);
                missile.gameObject.SetActive(false);
                return;
            }
        }
    }

}
