/*
 * On each mouse press, marks the linked scrollable current if the press lands inside rectTransform
 * as seen through cam, and not current otherwise.
 */
using UnityEngine;

public class VerticalScrollableCurrentClick : MonoBehaviour
{
	public VerticalScrollable verticalScrollable;
	public RectTransform rectTransform;
	public Camera cam;

	private void Update()
	{
		if (Input.GetMouseButtonDown(0) && RectTransformUtility.RectangleContainsScreenPoint(rectTransform, Input.mousePosition, cam))
		{
			verticalScrollable.SetCurrent();
		}
		else if (Input.GetMouseButtonDown(0))
		{
			verticalScrollable.SetNotCurrent();
		}
	}
}
