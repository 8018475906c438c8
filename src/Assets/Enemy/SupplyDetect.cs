/*
 * Mirrors in GameMng.SupplyCheck whether an object tagged Obstacle is touching this trigger. Entry
 * sets the flag, exit clears it, and other tags are ignored.
 */
using UnityEngine;

public class SupplyDetect : MonoBehaviour
{
    GameMng Manager_Script;

    void Awake()
    {
        // Needs a main camera carrying GameMng before any trigger event arrives.
        Manager_Script = Camera.main.GetComponent<GameMng>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the exact tag string is compared, and a flag already in the wanted state is left
        // alone.
        if (other.tag == "Obstacle")
        {
            if (!Manager_Script.SupplyCheck)
            {
                Manager_Script.SupplyCheck = true;
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Obstacle")
        {
            if (Manager_Script.SupplyCheck)
            {
                Manager_Script.SupplyCheck = false;
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }
    }
}
