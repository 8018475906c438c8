/*
 * Spawns a burst of debris when the object starts: randomly chosen prefabs appear at this object's
 * position, each with a random scale, tilt and spin, and fly off in a random direction with
 * gravity turned off. They are parented to this object and also kept in a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EFF_Destroy : MonoBehaviour {
	public GameObject[] prapOBJ;
	public bool isPresure = false;
	private List<GameObject> objs = new List<GameObject>();
	private float presureTimer = 1;
	
	// Use this for initialization
	void Start () {
		isPresure = true;
		presureTimer += Time.time;

		// Integer Random.Range excludes its upper bound, so between 2 and 6 pieces are spawned.
		int i = Random.Range(2, 7);

		for(int j = 0; j < i; j++)
		{
			// prapOBJ must hold at least one prefab, because Random.Range(0, 0) gives 0 and
			// indexing an empty array fails.
			int k = Random.Range(0, prapOBJ.Length);

			GameObject temp = Instantiate(prapOBJ[k] as GameObject, transform.position, transform.rotation * Quaternion.Euler(new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10)))) as GameObject;
			temp.transform.localScale = Vector3.one * Random.Range(1f, 1.5f);
			temp.transform.parent = transform;
			objs.Add(temp);
			// Each prefab needs a Rigidbody, or this and the next two lines fail.
			temp.GetComponent<Rigidbody>().useGravity = false;
			temp.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-70f, 70f), Random.Range(-70f, 70f), Random.Range(-70f, 70f));
			temp.GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(-10f, 10f));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
