/*
 * Toggles slow motion on each call: it flips slowCheck, sets nowTimeScale to 1 or slowScale, and
 * recolors the sprite with entry 3 (off) or 7 (on) of the root's InShip_LoadDB color table.
 */
using UnityEngine;

public class InShip_SlowMotion : MonoBehaviour {

	public bool slowCheck;
	public float nowTimeScale;
	public float slowScale = 0.4f;

	public UISprite ui_SlowMotion;

	void Start () {
	
	}

	void Update () {
	}

	public void SlowMotion()
	{
		if (this.ui_SlowMotion == null)
		{
			this.ui_SlowMotion = this.gameObject.GetComponent<UISprite>();
		}

		if (slowCheck)
		{
			slowCheck = false;
			nowTimeScale = 1;
			ui_SlowMotion.color = transform.root.GetComponent<InShip_LoadDB>().Function_ColorSetting[3];
		}
		else
		{
			slowCheck = true;
			nowTimeScale = slowScale;
			ui_SlowMotion.color = transform.root.GetComponent<InShip_LoadDB>().Function_ColorSetting[7];
		}
	}
}
