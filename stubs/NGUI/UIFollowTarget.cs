// Small working replacement of the NGUI UI kit, written from the game's calls: UIFollowTarget keeps a UI element
// over a world object. With both cameras set, the target's place in the game camera's view is put at the same place
// in the UI camera's view (children hidden while the target is out of view); without them the element simply
// takes the target's position.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
	// Properties (not serialized fields) so unset links stay null, as in NGUI.
	Transform mTarget;
	Camera mGameCamera;
	Camera mUICamera;

	public Transform target
	{
		get { return mTarget; }
		set { mTarget = value; }
	}

	public Camera gameCamera
	{
		get { return mGameCamera; }
		set { mGameCamera = value; }
	}

	public Camera uiCamera
	{
		get { return mUICamera; }
		set { mUICamera = value; }
	}

	public bool disableIfInvisible = true;

	bool mIsVisible = true;

	void SetVisible (bool val)
	{
		mIsVisible = val;
		for (int i = 0, imax = transform.childCount; i < imax; ++i)
			transform.GetChild(i).gameObject.SetActive(val);
	}

	void Update ()
	{
		if (mTarget == null) return;

		if (mGameCamera == null || mUICamera == null)
		{
			transform.position = mTarget.position;
			return;
		}

		Vector3 pos = mGameCamera.WorldToViewportPoint(mTarget.position);
		bool isVisible = (mGameCamera.orthographic || pos.z > 0f) &&
			(!disableIfInvisible || (pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f));

		if (mIsVisible != isVisible) SetVisible(isVisible);

		if (isVisible)
		{
			transform.position = mUICamera.ViewportToWorldPoint(pos);
			pos = transform.localPosition;
			pos.x = Mathf.FloorToInt(pos.x);
			pos.y = Mathf.FloorToInt(pos.y);
			pos.z = 0f;
			transform.localPosition = pos;
		}
	}
}
