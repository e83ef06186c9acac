/*
 * Turns a wheel of tiles by drag, arrow keys or SwipeToTile, then lets it coast and spring until
 * the current tile sits near zero angle. A relaxed/dragging/inMotion state machine decides what
 * moves the wheel: drag events rotate it directly, while Update integrates _letGoVelocity during
 * inMotion. Every angle comes from ScrollWheelTile.current, so Update is idle until some tile is
 * current.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollWheelSwiper : MonoBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler 
{
	enum State
	{
		relaxed,
		dragging,
		inMotion
	}
	
	public float drag;
	public float forceTowardsTiles;
	public float relaxThresholdAngle;
	public float relaxThresholdSpeed;
	public float activateThresholdAngle;
	public float activateThresholdSpeed;
	public float speedForSwitch;
	public float speedForDoubleSwitch;

	[Header("References")]
	public ScrollWheelTilePlacer tilePlacer;
	public RectTransform rectTransform;
	
	private State _state;
	private float _beginDragPosition;
	private Vector2 _initiatePotentialDragPosition;
	private float _letGoVelocity;
	public float speedFactor = 0.1f;
	
	private void Update()
	{
		if (!ScrollWheelTile.current) return;

		// Maps eulerAngles.z from 0..360 to -180..180, e.g. 350 becomes -10; placement is that
		// angle in half-spacings, so with angleBetween 60 it is -0.33.
		var angle = ScrollWheelTile.current.transform.eulerAngles.z;
		if (angle > 180f) angle = angle % 360 - 360;
		else if (angle < -180f) angle = angle % 360 + 360;
		var placement = angle / (tilePlacer.angleBetween / 2f);

		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			rectTransform.eulerAngles -= Vector3.forward * placement;
			if (_state == State.relaxed) SetState(State.inMotion);
			_letGoVelocity = speedForSwitch;
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			rectTransform.eulerAngles -= Vector3.forward * placement;
			if (_state == State.relaxed) SetState(State.inMotion);
			_letGoVelocity = -speedForSwitch;
		}

		switch (_state)
		{
			case State.relaxed:
				if (Input.GetMouseButtonUp(0))
				{
					SetState(State.inMotion);
				}
				break;

			case State.dragging:
				break;

			case State.inMotion:
				var forceTowardsCenter = forceTowardsTiles * angle / (tilePlacer.angleBetween / 2f);
				_letGoVelocity += forceTowardsCenter * Time.deltaTime;
				// Mathf.Clamp01 of |placement| + 1 is always 1, so after the spring term adds its
				// pull the velocity is simply scaled by drag each frame.
				_letGoVelocity *= drag * Mathf.Clamp01(Mathf.Abs(placement) + 1);
				rectTransform.eulerAngles -= Vector3.forward * _letGoVelocity * Time.deltaTime;
				if (Mathf.Abs(_letGoVelocity) < activateThresholdSpeed && Mathf.Abs(angle) < activateThresholdAngle)
				{
					ScrollWheelTile.current.Activate(true);
				}
				if (Mathf.Abs(_letGoVelocity) < relaxThresholdSpeed && Mathf.Abs(angle) < relaxThresholdAngle)
				{
					SetState(State.relaxed);
				}
				break;

			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// The first switch only rejects unknown states. Entering relaxed activates and entering
	/// dragging deactivates ScrollWheelTile.current, so a current tile must already exist.
	/// </summary>
	private void SetState(State newState)
	{
		switch (_state)
		{
			case State.relaxed:
				break;

			case State.dragging:
				break;

			case State.inMotion:
				break;

			default:
				throw new ArgumentOutOfRangeException();
		}
		
		_state = newState;
		
		switch (_state)
		{
			case State.relaxed:
				ScrollWheelTile.current.Activate(true);
				break;

			case State.dragging:
				ScrollWheelTile.current.Activate(false);
				_beginDragPosition = rectTransform.anchoredPosition.x;
				break;

			case State.inMotion:
				break;

			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// Pointer down clears the coasting speed and ends motion by relaxing, which reactivates the
	/// current tile.
	/// </summary>
	public void OnInitializePotentialDrag(PointerEventData eventData)
	{
	    _initiatePotentialDragPosition = eventData.position;
	    _letGoVelocity = 0;
        if (_state == State.inMotion) SetState(State.relaxed);
	}
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		if (_state == State.relaxed) SetState(State.dragging);
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (_state != State.dragging) return;
		// Turns speedFactor degrees per pixel: at 0.1 a 20-pixel move turns 2 degrees, recorded as
		// about 120 degrees per second at 60 fps.
		rectTransform.eulerAngles -= Vector3.forward * (speedFactor * eventData.delta.x);

		// Velocity
		_velocities.Add(speedFactor * eventData.delta.x / Time.deltaTime);
		if (_velocities.Count > 5) _velocities.RemoveAt(0);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		_letGoVelocity = 0;
		// Release speed is the mean of the stored samples, at most five; clearing readies the list
		// for the next drag.
		for (var i = 0; i < _velocities.Count; i++) _letGoVelocity += _velocities[i];
		_letGoVelocity = _letGoVelocity / _velocities.Count;
		_velocities.Clear();
		SetState(State.inMotion);
	}

	public void SwipeToTile(int placement)
	{	
		// Skipped mid-drag or for zero; otherwise coasts at -speedForSwitch times placement, e.g.
		// 2 gives -2 × speedForSwitch, with the tile deactivated until it settles.
		if (_state == State.dragging || placement == 0) return;
		var angle = ScrollWheelTile.current.transform.eulerAngles.z;
		if (angle > 180f) angle = angle % 360 - 360;
		else if (angle < -180f) angle = angle % 360 + 360;
		var placementNow = angle / (tilePlacer.angleBetween / 2f);

		rectTransform.eulerAngles -= Vector3.forward * placementNow;
		SetState(State.inMotion);
		_letGoVelocity = -speedForSwitch * placement;
		ScrollWheelTile.current.Activate(false);
	}

	private List<float> _velocities = new List<float>();
}
