/*
 * Draws a two-point LineRenderer beam from the object's current position to EndPos while laserOn
 * is set, and turns laserOn off once Time.time passes localTime. Callers set EndPos, localTime and
 * laserOn.
 */
using UnityEngine;

/// <summary>
/// 함선 무장/드론의 레이저 빔. laserOn 이고 localTime 이전인 동안 StartPos(자신의 위치) 에서 EndPos 까지 LineRenderer 를 그린다.
/// </summary>
public class LaserScript : MonoBehaviour
{
    public bool laserOn;
    public Transform target;
    public float localTime;
    public Vector3 StartPos;
    public Vector3 EndPos;

    private LineRenderer line;

    void Awake()
    {
        line = GetComponent<LineRenderer>();
        if (line != null)
        {
            line.enabled = false;
        }
    }

    void Update()
    {
        // localTime is an absolute Time.time deadline, not a duration.
        if (laserOn && localTime < Time.time)
        {
            laserOn = false;
        }

        if (laserOn)
        {
            StartPos = transform.position;
            if (line != null)
            {
                line.enabled = true;
                line.SetPosition(0, StartPos);
                line.SetPosition(1, EndPos);
            }
        }
        else
        {
            if (line != null && line.enabled)
            {
                line.enabled = false;
            }
        }
    }
}
