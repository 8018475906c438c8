/*
 * Draws a laser beam with a LineRenderer from laserStart toward a raycast end point, and animates
 * it. While laserOn is true, the far end grows from the start toward the end point. Once laserOn
 * goes false, the near end slides out to the end point; then the line is hidden and the counters
 * reset. hit and hit_check expose the latest raycast result to other scripts.
 */
using UnityEngine;




public class Ingame_LaserScript : MonoBehaviour 
{
	
	public ParticleSystem laserTipParticle;
	public GameObject laserTip;
	
	public Transform laserStart;
	public bool laserOn;
	public float laserSpeed;

	bool End;
	float laserDist;
	float laserCounter01;
	float laserCounter02;

	Vector3 fwd;
	Vector3 pointB;
	
	public RaycastHit hit;
	public bool hit_check;
	
	/// <summary>
	/// Both masks drop Unity's Ignore Raycast layer 2 and layer 12. The mask for a root on layer 10
	/// also drops layer 10, and the one for layer 8 drops layer 8, so the ray skips the shooter's
	/// own layer.
	/// </summary>
	LayerMask Enemylm = ~((1 << 2) | (1 << 10) | (1 << 12));
	LayerMask Userlm = ~((1 << 2) | (1 << 8) | (1 << 12));
	
	
	
	LineRenderer line;
	
	public int Distance;
	
	
	Vector3 pointLine01;
	Vector3 pointLine02;

	float temp01;
	float temp02;

	void Start()
	{
		line = this.gameObject.GetComponent<LineRenderer>();
		line.enabled = false;
	}
	
	void Update()
	{
		// The tip follows the end point computed on the previous frame.
		laserTip.transform.position = pointLine01;
		
		fwd = transform.TransformDirection(Vector3.forward);
		
		if(laserOn)
		{
			//각 끝 벡터들을 지정해준다.
			//충돌체크 및 타입에 따라 충돌체크를 지정해준다.
			laserCounter02 = 0;
			
			// Mathf.Lerp clamps its t to 0..1, so with laserSpeed 2 the beam reaches full length
			// after 50 frames and then stays there.
			laserCounter01 += 0.01f*laserSpeed;
			
			laserTipParticle.Play();
			
			if(transform.root.gameObject.layer == 10)
			{
				if (Physics.Raycast (transform.position, fwd, out hit, Distance, Enemylm))
				{
					pointB = hit.point;
					hit_check = true;
				}
				
				else
				{
					hit_check = false;
					pointB = transform.position + transform.forward * Distance;
				}
			}
			else if (transform.root.gameObject.layer == 8)
			{
				if (Physics.Raycast (transform.position, fwd, out hit, Distance, Userlm))
				{
					pointB = hit.point;
					hit_check = true;
				}
				
				else
				{
					hit_check = false;
					pointB = transform.position + transform.forward * Distance;
				}
			}
			
			
			// If the root is on any layer other than 10 or 8, pointB keeps its value from an
			// earlier frame.
			laserDist = Vector3.Distance(laserStart.position, pointB);
			
			line.SetPosition(0, laserStart.position);
			
			line.enabled = true;
			
			
			laserCounter02 = 0;
			
			temp01 = Mathf.Lerp(0,laserDist,laserCounter01);
			Vector3 laserStartPos = laserStart.position;
			

			
			pointLine01 = temp01 * Vector3.Normalize(pointB-laserStartPos) + laserStartPos;

			line.SetPosition(1, pointLine01);
			
		}
		
		else
		{
			End = true;
		}
		
		
		
		if(End)
		{
			// Retraction moves at the same rate per frame. When it reaches 1, the line is hidden,
			// the grow counter is cleared and the tip is put back at laserStart.
			laserCounter02 += 0.01f*laserSpeed;
			
			temp02 = Mathf.Lerp(0,laserDist,laserCounter02);
			Vector3 laserStartPos = laserStart.position;

			pointLine02 = temp02 * Vector3.Normalize(pointB-laserStartPos) + laserStartPos;

			line.SetPosition(0, pointLine02);
			
			if(laserCounter02>=1)
			{
				End = false;
				
				line.enabled = false;
				
				laserCounter01 = 0;
				
				laserTipParticle.Stop();

				pointLine01 = new Vector3(laserStart.transform.position.x, laserStart.transform.position.y, laserStart.transform.position.z);
			}
		}
	}
}
