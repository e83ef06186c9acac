/*
 * Vertical pager for stats content. A drag counts as vertical only when a vertical scrollable is
 * current and the drag leans more vertical than horizontal. Vertical drags move the content
 * directly; releasing computes a snapped target at most one page from the last.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class StatsScroll : MonoBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
	
	public enum State
	{
		relaxed,
		dragging,
		inMotion
	}
	[Header("References")]
	public RectTransform content;
	public RectTransform viewport;

	public int startPosition;

	private State _state;
	private Vector2 _initiatePotentialDragPosition;
	private bool _isVerticalSwipe;
	private Vector2 _targetPosition;
	public float yIntervals = 1080;
	public float speedFactor = 300;
	private float _deltay;

	private void SetState(State newState)
	{
		_state = newState;
		switch (_state)
		{
			case State.relaxed:
				break;

			case State.dragging:
				break;

			case State.inMotion:
				if (_isVerticalSwipe)
				{
					var currentY = _targetPosition.y;
					// Pages plus a flick term, rounded, kept within one page of the previous
					// target, then clamped to the content height. With yIntervals 1080, y -1500,
					// previous target 0 and _deltay -0.05 at dt 0.016 and speedFactor 300: -1.389
					// - 0.24 rounds to -2 and clamps to -1, giving -1080 when the content is that
					// tall.
					var newY = Mathf.Clamp(Mathf.Round((content.anchoredPosition.y / yIntervals) + (_deltay *Time.deltaTime * speedFactor)), currentY/yIntervals - 1, currentY/yIntervals+1) * yIntervals;
					newY = Mathf.Clamp(newY, -content.sizeDelta.y, 0);
					// x stays where it is and y takes the new step.
					_targetPosition = new Vector2(content.anchoredPosition.x, newY);
				}

				break;

			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	public void OnInitializePotentialDrag(PointerEventData eventData)
	{
	    _initiatePotentialDragPosition = eventData.position;
        // Pressing during motion stops it.
        if (_state == State.inMotion) SetState(State.relaxed);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (_state == State.relaxed)
		{
			var delta = eventData.position - _initiatePotentialDragPosition;
			_isVerticalSwipe = VerticalScrollable.currentVerticalScrollable && Mathf.Abs(delta.x) < Mathf.Abs(delta.y);
			SetState(State.dragging);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		// _deltay keeps the largest-magnitude y delta seen and serves as the flick for the next
		// snap.
		if(Mathf.Abs(eventData.delta.y) > Mathf.Abs(_deltay)) _deltay = eventData.delta.y;
		if (_state != State.dragging || !_isVerticalSwipe) return;
		// Moves y on a vertical swipe; dividing by lossyScale turns screen pixels into local units.
		content.anchoredPosition += Vector2.up * eventData.delta.y / transform.lossyScale.y;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		SetState(State.inMotion);
	}
}
