// Small working replacement of the NGUI UI kit, written from the game's calls: UIScrollView.
// Nothing is laid out or drawn outside Unity, so the content has no bounds to clip or move: the scroll view keeps
// its scroll bars, and UpdatePosition / UpdateScrollbars bring the content offset and the bars' values together.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	// How far the content is scrolled (0..1 on each axis), what the scroll bars show.
	Vector2 mDragAmount = Vector2.zero;

	// Moves the content to where the scroll bars point.
	public void UpdatePosition ()
	{
		if (horizontalScrollBar != null) mDragAmount.x = horizontalScrollBar.value;
		if (verticalScrollBar != null) mDragAmount.y = verticalScrollBar.value;
	}

	// Sets the scroll bars to where the content is.
	public void UpdateScrollbars (bool recalculateBounds)
	{
		if (horizontalScrollBar != null) horizontalScrollBar.value = mDragAmount.x;
		if (verticalScrollBar != null) verticalScrollBar.value = mDragAmount.y;
	}
}
