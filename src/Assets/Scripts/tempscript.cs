using UnityEngine;

public class tempscript : MonoBehaviour {
	private Vector3 lastposition, currentposition;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		currentposition = transform.position;
		float n = Vector3.Distance(lastposition, currentposition);
		lastposition = currentposition;
		// This logs speed in units per second, and the first frame measures from the origin.
		float m=Mathf.Abs(n)/Time.deltaTime;
		Debug.Log(m);
	}
}
