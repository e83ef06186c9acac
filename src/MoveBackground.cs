/*
 * Each frame copies the target's anchored x onto this RectTransform and keeps its own y, so the
 * background follows horizontal movement.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour {

	public RectTransform myRectTransform;
	public RectTransform targetRectTransform;
	
	void Update () {
		myRectTransform.anchoredPosition = new Vector2(targetRectTransform.anchoredPosition.x, myRectTransform.anchoredPosition.y);
	}
}
