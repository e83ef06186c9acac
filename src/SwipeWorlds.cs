/*
 * Horizontal pager for world pages, each as wide as the root canvas. Pointer drags either move the
 * content sideways or, when the gesture is more vertical and a VerticalScrollable is current, are
 * forwarded to that scrollable. A drag goes relaxed, then dragging on begin drag, then inMotion on
 * end drag. In inMotion a target page is picked from the position plus recent flick speed, and
 * Update eases toward it, returning to relaxed within 1 px. Every state change is broadcast
 * through OnChangeState.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public class SwipeWorlds : MonoBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static event Action<State> OnChangeState;

    [Header("References")]
    public RectTransform rootCanvasRectTransform;

    public float speedFactor = 300;
    public int startPosition = 1;

    public int positionIndex { get; private set; }
    public int positionCount { get; private set; }

    private State _state = State.relaxed;
    private Vector2 _targetPosition;
    private float _beginDragPosition;
    private RectTransform _rectTransform;
    private float _xIntervals = 1080;
    private float _deltax;
    private Vector2 _initiatePotentialDragPosition;
    private bool _isVerticalSwipe;


    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        // Page width becomes the root canvas width, replacing the 1080 default.
        _xIntervals = rootCanvasRectTransform.sizeDelta.x;
    }

    public void UpdatePosition()
    {
        // For example, content width 3240 with page width 1080 and x = -2160 gives count 3 and
        // index 2.
        positionCount = Mathf.RoundToInt(_rectTransform.sizeDelta.x / _xIntervals);
        positionIndex = Mathf.RoundToInt(-_rectTransform.anchoredPosition.x / _xIntervals);
    }

    public enum State
    {
        relaxed, dragging, inMotion,
    }

    void Update()
    {
        UpdatePosition();

        switch (_state)
        {
            case State.relaxed:
                // A mouse release without a drag still goes inMotion, so the content snaps to the
                // nearest page.
                if (Input.GetMouseButtonUp(0))
                    SetState(State.inMotion);
                break;
            case State.dragging:
                // Decays the recorded flick speed, so a drag that stops before release does not
                // flick.
                _deltax = Mathf.Lerp(_deltax, 0, 0.05f);
                break;
            case State.inMotion:
                // Moves 13% of the remaining distance per frame, so the speed depends on frame
                // rate.
                _rectTransform.anchoredPosition = Vector2.Lerp(_rectTransform.anchoredPosition, _targetPosition, 0.13f);
                if (Mathf.Abs(_rectTransform.anchoredPosition.x - _targetPosition.x) < 1f)
                    SetState(State.relaxed);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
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
                // Ending a vertical swipe releases the scrollable and leaves the horizontal target
                // unchanged.
                if (_isVerticalSwipe && VerticalScrollable.currentVerticalScrollable)
                {
                    VerticalScrollable.currentVerticalScrollable.Release();
                }
                else
                {
                    float x = _targetPosition.x;

                    // Position in page units plus a flick bias; at x -1200, deltax 0, the value
                    // -1.11 rounds to page -1, while any sizeable deltax pushes far enough to hit
                    // the one-page clamp.
                    float percentage = _rectTransform.anchoredPosition.x / _xIntervals + _deltax * Time.deltaTime * speedFactor;
                    float rounded = Mathf.Round(percentage);
                    // The target can move at most one page either side of the previous target.
                    float minPos = x / _xIntervals - 1;
                    float maxPos = x / _xIntervals + 1;
                    float newPos = Mathf.Clamp(rounded, minPos, maxPos) * _xIntervals;
                    // Keeps the target inside the content: width 3240 and page 1080 give the range
                    // -2160 to 0.
                    newPos = Mathf.Clamp(newPos, -_rectTransform.sizeDelta.x + _xIntervals, 0);
                    _targetPosition = new Vector2(newPos, _rectTransform.anchoredPosition.y);

                    // The swipe sound plays only when the target page actually changed.
                    if (Mathf.Abs(_targetPosition.x - x) > 0.1f)
                        Audio.Event("ui_swipe_belly");
                }
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // The flick speed is cleared after every state change, after inMotion has used it.
        _deltax = 0;
        OnChangeState?.Invoke(_state);
    }

    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        _initiatePotentialDragPosition = eventData.position;

        // Touching stops the current scrollable's coasting.
        if (VerticalScrollable.currentVerticalScrollable)
        {
            VerticalScrollable.currentVerticalScrollable.Grab();
        }

        // A touch during a snap halts the pager where it is.
        if (_state == State.inMotion)
            SetState(State.relaxed);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // A drag that begins when the pager is not relaxed is ignored.
        if (_state != State.relaxed)
            return;

        Vector2 diff = eventData.position - _initiatePotentialDragPosition;
        // The direction is decided once per gesture from the displacement since pointer down:
        // vertical when |dx| < |dy|.
        _isVerticalSwipe = VerticalScrollable.currentVerticalScrollable && Mathf.Abs(diff.x) < Mathf.Abs(diff.y);
        
        SetState(State.dragging);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Keeps the largest-magnitude horizontal delta, even outside dragging; Update decays it.
        if (Mathf.Abs(eventData.delta.x) > Mathf.Abs(_deltax)) _deltax = eventData.delta.x;

        if (_state != State.dragging) return;

        if (_isVerticalSwipe)
        {
            if (VerticalScrollable.currentVerticalScrollable)
            {
                // Dividing by lossyScale converts the screen-pixel delta into local units.
                VerticalScrollable.currentVerticalScrollable.Move(eventData.delta.y/transform.lossyScale.y);
            }
        }
        else
        {
            _rectTransform.anchoredPosition += Vector2.right * (eventData.delta.x/transform.lossyScale.x);
        }
    }
    
    public void OnEndDrag(PointerEventData eventData)
    {
        SetState(State.inMotion);
    }

    public void ChangeScreen(int direction)
    {
        _isVerticalSwipe = false;
        // A forced flick: direction +1 moves one page toward x = 0 and -1 moves one page away,
        // within bounds.
        _deltax = 100 * direction;
        SetState(State.inMotion);
    }

    public void SwipeTo(LevelInfo levelInfo)
    {
        StartCoroutine(SwipeToCr(levelInfo));
    }

    private System.Collections.IEnumerator SwipeToCr(LevelInfo levelInfo)
    {
        // Page 0 holds world startPosition (1 when custom levels are hidden), so it sits at x = 0.
        _targetPosition = new Vector2(-_xIntervals * (levelInfo.worldNum-startPosition), _rectTransform.anchoredPosition.y);
        // Jumps instantly with no easing; setting _targetPosition too makes later snaps start from
        // this page.
        _rectTransform.anchoredPosition = _targetPosition;

        // After one frame, the VerticalScrollableInView on the now visible page has run an Update
        // and made its scrollable current.
        yield return null;

        VerticalScrollable.currentVerticalScrollable.SetPosition(levelInfo);
    }
}
