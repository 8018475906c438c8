/*
 * Eases this transform toward one of six preset camera heights and pitches chosen by a slider. The
 * yaw is fixed at 225 degrees and the x and z position are left unchanged.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{
    public UISlider slider;
    Transform mTramsform;
    Vector3 target_position;
    Quaternion target_rotation;
    int Integer_value;

    void Awake()
    {
        mTramsform = transform;
    }

    void Update()
    {
        // The cast truncates, so 0.85 gives 8 (height 22, pitch 45). Odd results such as 5 match
        // no case, and the previous target stays in place.
        Integer_value = (int)(slider.value * 10);

        switch (Integer_value)
        {
            case 10:
                target_position = new Vector3(mTramsform.position.x, 27, mTramsform.position.z);
                target_rotation = Quaternion.Euler(55, 225, 0);
                break;
            case 8:
                target_position = new Vector3(mTramsform.position.x, 22, mTramsform.position.z);
                target_rotation = Quaternion.Euler(45, 225, 0);
                break;
            case 6:
                target_position = new Vector3(mTramsform.position.x, 17, mTramsform.position.z);
                target_rotation = Quaternion.Euler(35, 225, 0);
                break;
            case 4:
                target_position = new Vector3(mTramsform.position.x, 12, mTramsform.position.z);
                target_rotation = Quaternion.Euler(25, 225, 0);
                break;

            case 2:
                target_position = new Vector3(mTramsform.position.x, 7, mTramsform.position.z);
                target_rotation = Quaternion.Euler(15, 225, 0);
                break;

            case 0:
                target_position = new Vector3(mTramsform.position.x, 2, mTramsform.position.z);
                target_rotation = Quaternion.Euler(5, 225, 0);
                break;
        }

        // Rotation only moves while the position is more than 0.1 units away, so it stops easing
        // once the position arrives. Each frame covers deltaTime * 10 of the remaining gap, about
        // a sixth at 60 frames per second.
        if (Vector3.Distance(mTramsform.position, target_position) >= 0.1f)
        {
            mTramsform.position = Vector3.Lerp(mTramsform.position, target_position, Time.deltaTime * 10);
            mTramsform.rotation = Quaternion.Lerp(mTramsform.rotation, target_rotation, Time.deltaTime * 10);
        }
    }
}
