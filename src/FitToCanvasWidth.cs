/*
 * Once at Start, copies the x of the enclosing Canvas's sizeDelta onto this RectTransform's
 * sizeDelta and keeps its own y.
 */
using UnityEngine;

public class FitToCanvasWidth : MonoBehaviour
{
	RectTransform _rectTransform;
	RectTransform _rootRectTransform;
	
	void Awake()
	{
		_rectTransform = GetComponent<RectTransform>();
	}

	void Start()
	{
		_rootRectTransform = GetComponentInParent<Canvas>().GetComponent<RectTransform> ();
		_rectTransform.sizeDelta = new Vector2(_rootRectTransform.sizeDelta.x, _rectTransform.sizeDelta.y);
	}
}
