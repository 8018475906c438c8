// Small working replacement of the NGUI HUD Text add-on, written from the game's calls: Add(text, color, stay)
// shows a floating entry (a child UILabel) that stays for `stay` seconds, then rises and fades out and is removed.
// Numbers added within a second of each other with the same sign are summed into one entry, as HUD Text does.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	public int fontSize = 20;

	// HUD Text's default curves, as straight segments: offset (0s, 0) -> (3s, 40), alpha (1s, 1) -> (3s, 0),
	// scale (0s, 0) -> (0.25s, 1); an entry is removed 3 s after its stay.
	const float totalEnd = 3f;

	class Entry
	{
		public float time;
		public float stay = 0f;
		public float offset = 0f;
		public float val = 0f;
		public UILabel label;
		public float movementStart { get { return time + stay; } }
	}

	List<Entry> mList = new List<Entry>();
	int counter = 0;

	public bool isVisible { get { return mList.Count != 0; } }

	static float Segment (float t, float t0, float v0, float t1, float v1)
	{
		if (t <= t0) return v0;
		if (t >= t1) return v1;
		return v0 + (v1 - v0) * (t - t0) / (t1 - t0);
	}

	Entry Create ()
	{
		GameObject go = new GameObject((counter++).ToString());
		go.layer = gameObject.layer;
		go.transform.SetParent(transform, false);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		Entry ne = new Entry();
		ne.time = Time.unscaledTime;
		ne.label = go.AddComponent<UILabel>();
		ne.label.fontSize = fontSize;
		mList.Add(ne);
		return ne;
	}

	public void Add (object obj, Color c, float stayDuration)
	{
		if (!enabled) return;

		float time = Time.unscaledTime;
		bool isNumeric = false;
		float val = 0f;

		if (obj is float) { isNumeric = true; val = (float)obj; }
		else if (obj is int) { isNumeric = true; val = (int)obj; }

		if (isNumeric)
		{
			if (val == 0f) return;

			for (int i = mList.Count; i > 0; )
			{
				Entry ent = mList[--i];
				if (ent.time + 1f < time) continue;

				if (ent.val != 0f)
				{
					if (ent.val < 0f && val < 0f)
					{
						ent.val += val;
						ent.label.text = Mathf.RoundToInt(ent.val).ToString();
						return;
					}
					else if (ent.val > 0f && val > 0f)
					{
						ent.val += val;
						ent.label.text = "+" + Mathf.RoundToInt(ent.val);
						return;
					}
				}
			}
		}

		Entry ne = Create();
		ne.stay = stayDuration;
		ne.label.color = c;
		ne.val = val;

		if (isNumeric) ne.label.text = (val < 0f ? Mathf.RoundToInt(ne.val).ToString() : "+" + Mathf.RoundToInt(ne.val));
		else ne.label.text = obj.ToString();
	}

	void Delete (Entry ent)
	{
		mList.Remove(ent);
		if (ent.label != null) Destroy(ent.label.gameObject);
	}

	void OnDisable ()
	{
		for (int i = mList.Count; i > 0; ) Delete(mList[--i]);
	}

	void Update ()
	{
		float time = Time.unscaledTime;

		for (int i = mList.Count; i > 0; )
		{
			Entry ent = mList[--i];
			float currentTime = time - ent.movementStart;
			ent.offset = Segment(currentTime, 0f, 0f, 3f, 40f);
			ent.label.alpha = Segment(currentTime, 1f, 1f, 3f, 0f);
			float s = Segment(time - ent.time, 0f, 0f, 0.25f, 1f);
			if (s < 0.001f) s = 0.001f;
			ent.label.transform.localScale = new Vector3(s, s, s);
			if (currentTime > totalEnd) Delete(ent);
		}

		// Entries stack upward, the newest at the bottom.
		float offset = 0f;
		for (int i = mList.Count; i > 0; )
		{
			Entry ent = mList[--i];
			offset = Mathf.Max(offset, ent.offset);
			ent.label.transform.localPosition = new Vector3(0f, offset, 0f);
			offset += Mathf.Round(ent.label.transform.localScale.y * ent.label.fontSize);
		}
	}
}
