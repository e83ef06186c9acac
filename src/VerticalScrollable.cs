/*
 * Vertical scroll list with momentum, driven from outside: SwipeWorlds calls Grab on pointer down,
 * Move with each vertical drag delta, and Release at the end. Release uses the average of the last
 * pointsToAverageVelocityOver per-frame movements as a coasting speed. Update decays that speed by
 * drag, optionally pulls it toward autoscroll, and springs back past either end. The static
 * currentVerticalScrollable names the instance receiving input. A sound plays each time the
 * accumulated scrolling exceeds scrollToTriggerBlub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class VerticalScrollable : MonoBehaviour
{
    public static VerticalScrollable currentVerticalScrollable;

    private enum State
    {
        relaxed,
        dragging,
        inMotion,
    }

    public float autoscroll;
    public RectTransform viewport;
    [HideInInspector] public RectTransform rectTransform;

    public float drag = 0.95f;
    public int pointsToAverageVelocityOver = 5;

    /// <summary>
    /// Starts in inMotion, so autoscroll and the bounds spring run before any touch.
    /// </summary>
    private State _state = State.inMotion;
    private List<float> deltaYs = new List<float>();
    private float _deltay = 0;
    private bool _didMoveThisFrame;
    public float scrollToTriggerBlub = 100;
    private float _scrollDistanceSinceLastBlub;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    private void Update()
    {
        // Drag 0.95 leaves about 0.36 of the speed after 20 frames.
        _deltay *= drag;
        if (_state == State.inMotion)
        {
            _scrollDistanceSinceLastBlub += _deltay;

            // Autoscroll applies only while the object is on screen horizontally, blending in 1%
            // per frame.
            if (transform.position.x > 0f && transform.position.x < Screen.width && Mathf.Abs(autoscroll) > 0.01f) _deltay = Mathf.Lerp(_deltay, autoscroll, 0.01f);
            rectTransform.anchoredPosition += Vector2.up * _deltay;
            float viewportHeight = viewport.rect.height;
            // Past the top limit, speed is zeroed and the position eases back 10% per frame.
            if (rectTransform.anchoredPosition.y < 0)
            {
                _deltay = 0;
                Vector2 backToZero = new Vector2(rectTransform.anchoredPosition.x, 0);
                rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, backToZero, 0.1f);
            }
            else if (rectTransform.anchoredPosition.y > rectTransform.sizeDelta.y - viewportHeight)
            {
                _deltay = 0;
                // The maximum scroll is content height minus viewport height, at least 0: 2000 and
                // 800 give 1200, and content shorter than the viewport gives 0.
                float height = Mathf.Clamp(rectTransform.sizeDelta.y - viewportHeight, 0, float.PositiveInfinity);
                Vector2 backToZero = new Vector2(rectTransform.anchoredPosition.x, height);
                rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, backToZero, 0.1f);
            }
        }

        if (Mathf.Abs(_scrollDistanceSinceLastBlub) > scrollToTriggerBlub)
        {
            Audio.Event("ui_lvl_scroll");
            _scrollDistanceSinceLastBlub = 0;
        }

        // Frames without Move record 0, so pausing before release lowers the coasting speed: 10,
        // 10, 10, 0, 0 averages to 6.
        if (!_didMoveThisFrame)
        {
            AddMovement(0);
        }

        _didMoveThisFrame = false;
    }

    public void Grab()
    {
        if (_state == State.inMotion)
        {
            SetState(State.relaxed);
        }
    }

    public void Move(float amount)
    {
        if (_state == State.relaxed)
        {
            SetState(State.dragging);
        }

        // _deltay keeps the largest-magnitude drag step; while dragging, Update decays it but does
        // not apply it.
        if (Mathf.Abs(amount) > Mathf.Abs(_deltay))
        {
            _deltay = amount;
        }

        _scrollDistanceSinceLastBlub += amount;
        AddMovement(amount);

        // During a drag the content moves directly with no bounds clamp; the spring back happens
        // after release.
        rectTransform.anchoredPosition += Vector2.up * amount;

        _didMoveThisFrame = true;
    }

    public void Release()
    {
        if (_state == State.dragging)
        {
            SetState(State.inMotion);
        }
    }

    public void SetPosition(LevelInfo levelInfo)
    {
        // The offset is proportional to level position: level 5 of 20 in content 4000 tall gives
        // 1000 before clamping, tweened over 0.5 s.
        float p = levelInfo.levelNum / (float)BlueprintHolder.levelCount[levelInfo.worldNum] * rectTransform.sizeDelta.y;
        p = Mathf.Clamp(p, 0, Mathf.Max(0, rectTransform.sizeDelta.y - viewport.rect.height));
        rectTransform.DOAnchorPosY(p,0.5f);
    }

    private void SetState(State newState)
    {
        _state = newState;

        switch (_state)
        {
            case State.relaxed:
                _deltay = 0;
                break;
            case State.dragging:
                break;
            case State.inMotion:
                // The averaged recent movement becomes the coasting speed, and the history starts
                // fresh.
                _deltay = deltaYs.Average();
                deltaYs.Clear();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void AddMovement(float amount)
    {
        deltaYs.Add(amount);
        if (deltaYs.Count > pointsToAverageVelocityOver)
        {
            deltaYs.RemoveAt(0);
        }
    }

    public void SetCurrent()
    {
        currentVerticalScrollable = this;
    }

    public void SetNotCurrent()
    {
        // This only clears the static when it still points here, so another instance made current
        // meanwhile stays current.
        if (this == currentVerticalScrollable)
        {
            currentVerticalScrollable = null;
        }
    }
}
