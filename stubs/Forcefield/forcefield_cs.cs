// Small working replacement of the force-field shield asset (forcefield_cs, a shield surface that ripples where it
// is hit), written from the game's calls: TriggerSetting(point) starts a ripple at the hit point, which fades out
// over rippleTime seconds.
using UnityEngine;

public class forcefield_cs : MonoBehaviour
{
	public float rippleTime = 1f;

	// The last hit point (world space) and the ripple's strength there, 1 at the hit down to 0.
	public Vector3 hitPosition;
	public float hitStrength = 0f;

	public void TriggerSetting (Vector3 position)
	{
		hitPosition = position;
		hitStrength = 1f;
	}

	void Update ()
	{
		if (hitStrength > 0f)
			hitStrength = Mathf.Max(0f, hitStrength - Time.deltaTime / rippleTime);
	}
}
