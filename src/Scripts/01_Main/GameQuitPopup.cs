using UnityEngine;

public class GameQuitPopup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void QuitGame(GameObject Obj)
	{
		Application.Quit();
	}
	
	public void QuitCancel(GameObject Obj)
	{
		// Closes the popup two levels above this component.
		transform.parent.parent.gameObject.SetActive(false);
	}
}
