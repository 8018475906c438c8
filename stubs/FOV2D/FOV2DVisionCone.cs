// Small working replacement of the FOV2D asset (field-of-view cone), written from the game's calls, in the game's
// modified form: the cone's eyes are public (fovAngle, fovMaxDistance) and UpdateArea() rebuilds the cone on demand.
// The eyes cast rays over fovAngle degrees around the object's forward (up to fovMaxDistance, stopped by colliders
// of cullingMask); the cone is the fan mesh through the hit points, in the object's MeshFilter.
using System.Collections.Generic;
using UnityEngine;

public class FOV2DEyes : MonoBehaviour
{
	public int quality = 4;
	public int fovAngle = 90;
	public float fovMaxDistance = 15;
	public LayerMask cullingMask;

	// The end point of each ray, left to right.
	public List<Vector3> hits = new List<Vector3>();

	public void CastRays ()
	{
		int numRays = fovAngle * quality;
		float currentAngle = fovAngle / -2f;
		hits.Clear();

		for (int i = 0; i < numRays; i++)
		{
			Vector3 direction = Quaternion.AngleAxis(currentAngle, transform.up) * transform.forward;
			RaycastHit hit;
			if (Physics.Raycast(transform.position, direction, out hit, fovMaxDistance, cullingMask))
				hits.Add(hit.point);
			else
				hits.Add(transform.position + direction * fovMaxDistance);
			currentAngle += 1f / quality;
		}
	}
}

[RequireComponent(typeof(FOV2DEyes))]
[RequireComponent(typeof(MeshFilter))]
public class FOV2DVisionCone : MonoBehaviour
{
	FOV2DEyes mEyes;
	Mesh mesh;

	// The eyes on this object (the game's copy makes them public).
	public FOV2DEyes eyes
	{
		get
		{
			if (mEyes == null) mEyes = GetComponent<FOV2DEyes>();
			return mEyes;
		}
	}

	public void UpdateArea ()
	{
		eyes.CastRays();
		UpdateMesh();
	}

	void UpdateMesh ()
	{
		if (mesh == null) mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();

		List<Vector3> hits = eyes.hits;
		if (hits.Count < 2) return;

		Vector3[] vertices = new Vector3[hits.Count + 1];
		Vector2[] uv = new Vector2[vertices.Length];
		int[] triangles = new int[(hits.Count - 1) * 3];

		vertices[0] = Vector3.zero;
		for (int i = 1; i <= hits.Count; i++)
			vertices[i] = transform.InverseTransformPoint(hits[i - 1]);
		for (int i = 0; i < uv.Length; i++)
			uv[i] = new Vector2(vertices[i].x, vertices[i].z);
		for (int i = 0, v = 1; i < triangles.Length; i += 3, v++)
		{
			triangles[i] = 0;
			triangles[i + 1] = v;
			triangles[i + 2] = v + 1;
		}

		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uv;
		mesh.RecalculateNormals();
	}
}
