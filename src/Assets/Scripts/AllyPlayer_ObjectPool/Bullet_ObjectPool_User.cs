/*
 * Keeps pooled User_Bullet instances as children of this object, split into an in-use list and a
 * free list. Start pre-creates Pool_Length inactive bullets. UseBullet hands out the last free
 * bullet, or creates a new one when none are left. EndBullet moves a bullet back to the free list
 * and deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 아군 함선 포탄(User_Bullet) 오브젝트 풀. 씬 오브젝트 "Bullet_Pool_User" 에 붙는다. (Missile_ObjectPool_User 와 같은 구조)
/// </summary>
public class Bullet_ObjectPool_User : MonoBehaviour
{
    public GameObject Bullet_PF;
    public int Pool_Length;

    public List<User_Bullet> Use_Bullet_Pool = new List<User_Bullet>();
    public List<User_Bullet> NotUse_Bullet_Pool = new List<User_Bullet>();
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < Pool_Length; ++i)
        {
            User_Bullet bullet = CreatePoolOBJ();
            NotUse_Bullet_Pool.Add(bullet);
            bullet.gameObject.SetActive(false);
        }
    }

    public User_Bullet CreatePoolOBJ()
    {
        GameObject obj = Instantiate(Bullet_PF, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.parent = transform;

        User_Bullet bullet = obj.GetComponent<User_Bullet>();
        bullet.BOP = this;

        return bullet;
    }

    public User_Bullet UseBullet()
    {
        User_Bullet bullet = null;
        // When the free list is empty the pool grows, so Pool_Length is a starting size, not a
        // limit.
        if (NotUse_Bullet_Pool.Count == 0)
        {
            bullet = CreatePoolOBJ();
            Use_Bullet_Pool.Add(bullet);
        }
        else
        {
            bullet = NotUse_Bullet_Pool[NotUse_Bullet_Pool.Count - 1];
            Use_Bullet_Pool.Add(bullet);
            bullet.gameObject.SetActive(true);
            NotUse_Bullet_Pool.Remove(bullet);
        }

        return bullet;
    }

    public void EndBullet(User_Bullet bullet)
    {
        for (int i = 0; i < Use_Bullet_Pool.Count; ++i)
        {
            // A bullet that is not in the in-use list is ignored, so returning the same bullet
            // twice has no effect.
            if (Use_Bullet_Pool[i] == bullet)
            {
                Use_Bullet_Pool.Remove(bullet);
                NotUse_Bullet_Pool.Add(bullet);
                bullet.gameObject.SetActive(false);
                return;
            }
        }
    }

}
