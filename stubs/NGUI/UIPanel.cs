// Small working replacement of the NGUI UI kit, written from the game's calls: UIPanel keeps the alpha of its widgets.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] protected float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
