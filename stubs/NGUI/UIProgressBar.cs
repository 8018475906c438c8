// Small working replacement of the NGUI UI kit, written from the game's calls: UIProgressBar and its subclasses
// UISlider and UIScrollBar (the game reads one "Scroll Bar" object as either): a value in 0..1, snapped to
// numberOfSteps, that fires onChange with UIProgressBar.current set to the bar.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	static public UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public int numberOfSteps = 0;

	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set { Set(value, true); }
	}

	protected void Set (float val, bool notify)
	{
		val = Mathf.Clamp01(val);
		if (mValue == val) return;

		float before = this.value;
		mValue = val;
		if (notify && before != this.value && enabled && gameObject.activeInHierarchy) Notify();
	}

	// Runs onChange with UIProgressBar.current set to this bar (NGUI fires it once at Start, then on each change).
	protected void Notify ()
	{
		if (current != null || !EventDelegate.IsValid(onChange)) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}

	protected virtual void Start ()
	{
		Notify();
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}
