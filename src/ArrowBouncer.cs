/*
 * Loops a UI arrow forever: it slides 10 units against its own right direction over 0.3 s, then
 * returns over 0.2 s to the anchored position it had at Start.
 */
using DG.Tweening;
using UnityEngine;

public class ArrowBouncer : MonoBehaviour
{
	Sequence _sequence;
	RectTransform _rectTransform;
	
	void Awake()
	{
		_rectTransform = GetComponent<RectTransform>();
	}

	void Start()
	{
		_sequence = DOTween.Sequence();
		_sequence.Append(_rectTransform.DOAnchorPos(_rectTransform.anchoredPosition - (Vector2) _rectTransform.right * 10, .3f));
		_sequence.Append(_rectTransform.DOAnchorPos(_rectTransform.anchoredPosition, .2f));
		_sequence.SetLoops(-1);
		_sequence.Play();
	}
}
