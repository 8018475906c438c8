// Small working replacement of the NGUI UI kit, written from the game's calls: UIButtonMessage, the component
// through which every button reaches the game's handlers. A click sends functionName to the target (or to the
// button's own object when no target is set) with the clicked button's GameObject as the argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	// A property (not a serialized field) so an unset target stays null and means "this object", as in NGUI.
	GameObject mTarget;
	public GameObject target
	{
		get { return mTarget; }
		set { mTarget = value; }
	}

	public string functionName = "";
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	// What a click on the button does (UICamera sends OnClick to the object under the pointer): only an active
	// button whose collider (when it has one) is enabled can be hit. Returns whether the button took the click.
	public bool Click ()
	{
		if (!gameObject.activeInHierarchy) return false;
		foreach (Collider col in GetComponents<Collider>())
			if (!col.enabled) return false;
		if (!enabled || trigger != Trigger.OnClick) return false;
		OnClick();
		return true;
	}

	void OnHover (bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
	}

	void OnPress (bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnDoubleClick ()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	void Send ()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (mTarget == null) mTarget = gameObject;

		if (includeChildren)
		{
			Transform[] transforms = mTarget.GetComponentsInChildren<Transform>();
			for (int i = 0, imax = transforms.Length; i < imax; ++i)
				transforms[i].gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			mTarget.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
