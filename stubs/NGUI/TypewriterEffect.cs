// Small working replacement of the NGUI UI kit, written from the game's calls: TypewriterEffect, in the game's
// modified form. The callers give it the text to type in the public mText; the label then shows it one character
// at a time (charsPerSecond). EndCheck becomes true once the whole text shows; setting SkipCheck shows the rest at
// once. A new mText starts typing again from the first character.
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	// The text to type (set by the game's dialogue code).
	public string mText = "";
	// True once mText is fully shown.
	public bool EndCheck = false;
	// Set to show the rest of mText at once; cleared when done.
	public bool SkipCheck = false;

	UILabel mLabel;
	string mTyping = "";
	int mOffset = 0;
	float mNextChar = 0f;

	void Update ()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		string full = mText ?? "";
		float time = Time.unscaledTime;

		if (full != mTyping)
		{
			mTyping = full;
			mOffset = 0;
			mNextChar = time;
			EndCheck = false;
			mLabel.text = "";
		}

		int shown = mOffset;

		if (SkipCheck)
		{
			SkipCheck = false;
			mOffset = full.Length;
		}

		float delay = 1f / Mathf.Max(1, charsPerSecond);
		while (mOffset < full.Length && mNextChar <= time)
		{
			++mOffset;
			mNextChar += delay;
		}

		if (mOffset != shown) mLabel.text = full.Substring(0, mOffset);
		if (mOffset >= full.Length) EndCheck = true;
	}
}
