/*
 * Horizontal pager between menu pages that also routes vertical drags to the current
 * VerticalScrollable. Drags move either the pages or the scrollable; on release SetState picks a
 * snapped page and Update eases toward it. Every frame it publishes x divided by the page width as
 * transitionPosition to the tile placer, and tile presses jump to their page.
 */
using System;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using UnityEngine.EventSystems;

public class SwipeMenus : MonoBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public enum State
	{
		relaxed,
		dragging,
		inMotion
	}
	
	public static event Action<State> OnChangeState;
	
	[Header("References")]
	public ScrollWheelTilePlacer scrollWheelTilePlacer;
	public RectTransform rootCanvasRectTransform;

	private State _state;
	private Vector2 _targetPosition;
	private float _beginDragPosition;
	public float xIntervals = 1080;
	public float speedFactor = 300;
	public float transitionPosition { get; private set; }
	public int startPosition = 1;
	private RectTransform _rectTransform;
	private float _deltax;
	private Vector2 _initiatePotentialDragPosition;
	private bool _isVerticalSwipe;

	private void Awake()
	{
		// Page width equals the canvas width; starting at page startPosition puts x at
		// -startPosition × width, e.g. 1 gives -1080 on a 1080-wide canvas.
		xIntervals = rootCanvasRectTransform.sizeDelta.x;
		_rectTransform = GetComponent<RectTransform>();
		_targetPosition = new Vector2(-startPosition * xIntervals, _rectTransform.anchoredPosition.y);
		_rectTransform.anchoredPosition = _targetPosition;
		ScrollWheelTile.OnPress += HandleTilePress;
	}

	private void OnDestroy()
	{
		ScrollWheelTile.OnPress -= HandleTilePress;
	}

	private void HandleTilePress(int placement)
	{
		// SetState computes a snap target first; assigning x afterwards overrides it, e.g.
		// placement -2 targets -2 × width, which is transition -2.
		SetState(State.inMotion);
		_targetPosition.x = xIntervals * placement;
	}

	private void Update()
	{
		switch (_state)
		{
			case State.relaxed:
				if (Input.GetMouseButtonUp(0))
				{
					SetState(State.inMotion);
				}
				
				break;

			case State.dragging:
				// Fades the flick by 5% per frame, so a pause before release weakens it.
				_deltax = Mathf.Lerp(_deltax, 0, 0.05f);
				break;

			case State.inMotion:
				// Closes 13% of the gap each frame and relaxes within one unit of the target.
				_rectTransform.anchoredPosition = 
					Vector2.Lerp(_rectTransform.anchoredPosition, _targetPosition, 0.13f);
				if (Mathf.Abs(_rectTransform.anchoredPosition.x - _targetPosition.x) < 1)
				{
					SetState(State.relaxed);
				}
				break;

			default:
				throw new ArgumentOutOfRangeException();
		}

		// E.g. x -1620 with width 1080 gives -1.5, halfway between the tiles placed at -1 and -2.
		transitionPosition = _rectTransform.anchoredPosition.x / xIntervals;
		scrollWheelTilePlacer.SetTransition(transitionPosition);
	}

	private void SetState(State newState)
	{
		_state = newState;
		switch (_state)
		{
			case State.relaxed:
				break;

			case State.dragging:
				_beginDragPosition = _rectTransform.anchoredPosition.x;
				break;

			case State.inMotion:
				if (_isVerticalSwipe && VerticalScrollable.currentVerticalScrollable)
				{
					VerticalScrollable.currentVerticalScrollable.Release();
				}
				else
				{
					var previousTarget = _targetPosition.x;
					// Page plus flick, rounded, kept within one page of the previous target, then
					// clamped to the content width. With width 1080, previous -1080, x -1300,
					// _deltax -30, dt 0.016 and speedFactor 300: -1.204 - 144 rounds to -145 and
					// clamps to -2, giving -2160 if the width allows.
					var newX = Mathf.Clamp(
						Mathf.Round((_rectTransform.anchoredPosition.x / xIntervals) + (_deltax *Time.deltaTime * speedFactor)), 
						previousTarget/xIntervals - 1, 
						previousTarget/xIntervals+1) 
					           * xIntervals;
					newX = Mathf.Clamp(newX, -_rectTransform.sizeDelta.x, 0);
					_targetPosition = new Vector2(newX, _rectTransform.anchoredPosition.y);
					if (Mathf.Abs(_targetPosition.x - previousTarget) > 0.1f) Audio.Event("ui_swipe_belly");
				}
				break;

			default:
				throw new ArgumentOutOfRangeException();
		}

		// Every state change clears the flick and notifies OnChangeState listeners.
		_deltax = 0;
		OnChangeState?.Invoke(_state);
	}

	public void OnInitializePotentialDrag(PointerEventData eventData)
	{
		_initiatePotentialDragPosition = eventData.position;
		// Pressing grabs the current vertical scrollable and stops any page motion.
		if(VerticalScrollable.currentVerticalScrollable)
			VerticalScrollable.currentVerticalScrollable.Grab();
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
		if(Mathf.Abs(eventData.delta.x) > Mathf.Abs(_deltax)) _deltax = eventData.delta.x;
		if (_state == State.dragging)
		{
			if (_isVerticalSwipe)
			{
				// Scroll vertical view
				if(VerticalScrollable.currentVerticalScrollable)
					VerticalScrollable.currentVerticalScrollable.Move(eventData.delta.y/transform.lossyScale.y);
			}
			else
			{
				// Scroll left/right
				_rectTransform.anchoredPosition += Vector2.right * eventData.delta.x / transform.lossyScale.x;
			}
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		SetState(State.inMotion);
	}
}
