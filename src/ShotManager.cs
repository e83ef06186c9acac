/*
 * Turns a touch drag or gamepad stick input into an aimed jump for the bubble. Each frame, Update
 * sorts the input into a swipe start, continuation or end. While the drag continues, it asks
 * Trajectory to draw a predicted path and keeps the returned shot info. On release it jumps only
 * if that prediction is a normal shot and a normal jump remains. Jump counts refill on the
 * bubble's OnSpawn, OnBounce, OnHitWall and OnStickSpecial events. Static events report swipe
 * progress and shot-count changes to other systems.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * Prediction System: 
 * 
 * - Handles all the logic to control Bubble
 * - Keeps track of normals and jumps to allow for predictions of trajectory
 * 
 */

public class ShotManager : MonoBehaviour
{
    public static ShotManager instance;
    
    [Header("References")] public TouchInputHandler touchInputHandler;
    [Header("Assets")] public SceneSO mySceneSO;
    /// <summary>
    /// The maximum distance you can drag your finger. We can't let it be big because then it affects the perceived 
    /// starting point (where you put your finger).
    /// </summary>
    public float maxDistance = 0.5f;
    /// <summary>
    /// True from an accepted swipe start until EndSwipe; while it is set, no new swipe can start.
    /// </summary>
    [HideInInspector] public bool isShooting;
    public float magnitude;
    [Tooltip("Minimum shot in fraction of screen height")]
    public float precisionFactor;
        
    /// <summary>
    /// -1 means not yet decided, 1 flips the drag direction and 0 keeps it. The value is stored in
    /// PlayerPrefs.
    /// </summary>
    public int invert;
    public float doubleJumpVelocity;
    public int totalNormalJumps;
    public int totalDoubleJumps;
    public float audioDragSpeedFactor;
    /// <summary>
    /// Size of the buffer of recent aim directions. On release the oldest buffered direction is the
    /// one used.
    /// </summary>
    public int ignoreRenderFrames;

    public Vector2 inputStartPosition { get; private set; }
    public Vector2 currentDirection { get; private set; }
    public int normalJumps { get; private set; }
    public int doubleJumps { get; private set; }
        
    private PredictedShotInfo _shotInfo;
    private bool _controllerMode;
    private Vector2 _controllerInput;
    private Vector2 _currentDirectionNormalized;
    private float _currentMagnitude;
    private Vector2 _lastFramePosition;
    private float _dragSpeed;
    private List<Vector2> _renderedDirections = new List<Vector2>();
    /// <summary>
    /// Inches per pixel, the reciprocal of the screen DPI, set in Awake.
    /// </summary>
    private float _ipd;

    public static event Action OnStartSwipe;
    public static event Action OnCancelSwipe;
    public static event Action OnEndSwipe;
    public static event Action OnWrongTap;
    public static event Action OnRegainShots;
    public static event Action OnUseAllShots;

    private void Awake()
    {
        _ipd = Screen.dpi;
        // A DPI outside 25 to 1000, including the 0 that Screen.dpi reports when unknown, is
        // replaced with 150. Inverted, 150 dpi gives about 0.0067 inches per pixel.
        if (_ipd < 25f || _ipd > 1000f) _ipd = 150f;
        _ipd = 1 / _ipd;
        
        Debug.Log("DPI is " + 1/_ipd);
        instance = this;
    }

    private void OnEnable()
    {
        ResetJumps();

        Bubble.OnSpawn += ResetJumps;
        Bubble.OnBounce += HandleBounce;
        Bubble.OnHitWall += HandleBirdieEndTurn;
        Bubble.OnStickSpecial += HandleBirdieEndTurn;

        // Read again on each enable. The default of -1 lets the first drag decide the direction.
        invert = PlayerPrefs.GetInt("invert", -1);
    }

    private void OnDisable()
    {
        Bubble.OnSpawn -= ResetJumps;
        Bubble.OnBounce -= HandleBounce;
        Bubble.OnHitWall -= HandleBirdieEndTurn;
        Bubble.OnStickSpecial -= HandleBirdieEndTurn;
    }

    private void Update()
    {
        _controllerInput = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));

        // Controller mode turns on once the stick passes 0.1, and turns off on the next touch
        // down.
        if (!_controllerMode && _controllerInput.magnitude > 0.1)
            _controllerMode = true;
        else if (_controllerMode && touchInputHandler.touchState == TouchInputHandler.TouchState.down)
            _controllerMode = false;
        
        // Since && binds tighter than ||, each flag is either the touch case or the controller
        // case. A held stick reports a start every frame, but the isShooting check below accepts
        // only the first.
        bool startedSwipe = !_controllerMode && 
            touchInputHandler.touchState == TouchInputHandler.TouchState.down || 
            _controllerMode && _controllerInput.magnitude > 0.1f;
        bool isSwiping = !_controllerMode && 
            touchInputHandler.touchState == TouchInputHandler.TouchState.touching || 
            _controllerMode && _controllerInput.magnitude > 0.1f && !Input.GetButton("Fire1");
        // A controller swipe ends on Fire1 or when the stick falls under 0.1. The second case is
        // treated as a cancel further down.
        bool endedSwipe = !_controllerMode && 
            touchInputHandler.touchState == TouchInputHandler.TouchState.up || 
            _controllerMode && (Input.GetButton("Fire1") || _controllerInput.magnitude < 0.1f);

        
        // A swipe starts only when the active scene's SceneSO is this manager's and no shot is
        // already in progress.
        if (startedSwipe && !isShooting && SceneBehaviour.current.mySceneSO == mySceneSO)
        {
            OnStartSwipe?.Invoke();   
            // In controller mode the direction comes from the stick, so the start position is not
            // used for aiming.
            inputStartPosition = _controllerMode ? -1000 * Vector2.one : touchInputHandler.touchPosition;
            _lastFramePosition = Vector2.zero;
            
            UpdateInteraction();

            isShooting = true;
            Audio.Event("i_drag_begin");

            // Starts as not legal, so a release before any path is drawn cannot jump.
            _shotInfo = new PredictedShotInfo {shotType = ShotType.notLegal};
        }

        if (isSwiping && isShooting)
        {
            UpdateInteraction();
            if (_currentMagnitude > 0)
            {
                // Precision is drag length over precisionFactor times the screen width, clamped to
                // 0..1. For example, a 54 px drag with factor 0.1 on a 1080 px wide screen gives
                // 0.5.
                Trajectory.instance.SetPrecision(Mathf.Clamp01(_currentMagnitude / (precisionFactor * Screen.width)));
                _shotInfo = Trajectory.instance.Render(Bubble.instance.transform.position, _currentDirectionNormalized * magnitude);

                // Keeps only the last ignoreRenderFrames directions. With 3, the release uses the
                // direction from two rendered frames before the last.
                _renderedDirections.Add(_currentDirectionNormalized);
                if (_renderedDirections.Count > ignoreRenderFrames) 
                    _renderedDirections.RemoveAt(0);
 
            }
            else
            {
                Trajectory.instance.StopRender();
            }
        }
        else if (endedSwipe && isShooting)
        {
            // Redraws with the buffered direction so the shot info checked below matches the
            // direction the jump will use.
            if (_renderedDirections.Count > 0)
            {
                _currentDirectionNormalized = _renderedDirections[0];
                _renderedDirections.Clear();
                _shotInfo = Trajectory.instance.Render(Bubble.instance.transform.position, _currentDirectionNormalized * magnitude);
            }
            // Runs before the jump: it clears isShooting and raises OnEndSwipe, which
            // ShotTimeManager uses to return to regular time.
            EndSwipe();
            bool successfulJump = false;

            // Letting the stick go slack in controller mode counts as a cancel, and no jump is
            // made.
            if (_controllerMode && _controllerInput.magnitude < 0.1f)
            {
                // Cancel
            }
            else if (_shotInfo.shotType == ShotType.normal && normalJumps > 0)
            {
                successfulJump = Bubble.instance.Jump(_currentDirectionNormalized * magnitude);
                normalJumps--;
                if (normalJumps == 0)
                    OnUseAllShots?.Invoke();
            }

            // A successful jump makes Trajectory lock its curve parameters for
            // GetExpectedYPosition.
            Trajectory.instance.StopRender(successfulJump);
            if (!successfulJump)
            {
                Audio.Event("i_drag_release");
                OnCancelSwipe?.Invoke();
            }
        }
    }

    /// <summary>
    /// The drag vector is the finger position minus the start position, or the stick input times
    /// 1000. This sets the direction, the magnitude and the drag-speed audio parameter.
    /// </summary>
    private void UpdateInteraction()
    {
        if (!_controllerMode)
            currentDirection = touchInputHandler.touchPosition - inputStartPosition;
        else
            currentDirection = _controllerInput * 1000;

        _currentMagnitude = currentDirection.magnitude;

        // This little block figures out if you are at the top left or bottom right in order to detect shot direction
        if (invert == -1 && _currentMagnitude > 0)
        {
            // The first non-zero drag settles inversion: a drag with both x and y negative sets 1,
            // anything else sets 0, and the result is saved.
            invert = currentDirection.x < 0 && currentDirection.y < 0 ? 1 : 0;
            PlayerPrefs.SetInt("invert", invert);
        }
        if (invert == 1)
            currentDirection *= -1; 

        _currentDirectionNormalized = currentDirection / _currentMagnitude;
            
        // A drag longer than maxDistance inches pulls the start position along, so the finger
        // stays that far from it. At 150 dpi and 0.5 inches, that is 75 px. The sign undoes the
        // inversion already applied to the direction.
        if (_currentMagnitude * _ipd > maxDistance) 
            inputStartPosition =
                touchInputHandler.touchPosition - _currentDirectionNormalized * maxDistance / _ipd * (invert == 1 ? -1 : 1);

        // The change in drag vector since the last frame drives the drag audio parameter, which is
        // set to 0 while the bubble is hidden.
        _dragSpeed = (currentDirection - _lastFramePosition).magnitude;
        if (Bubble.instance.isHidden)
            Audio.Rtpc("rtpc_drag_velocity", 0);
        else
            Audio.Rtpc("rtpc_drag_velocity", _dragSpeed * audioDragSpeedFactor);
                
        _lastFramePosition = currentDirection;
    }

    private void HandleBounce(Vector2 normal)
    {
        ResetJumps();
    }

    /// <summary>
    /// Refills both jump counts. OnRegainShots fires only if some normal jumps had been used.
    /// </summary>
    public void ResetJumps()
    {
        bool gainJumps = normalJumps < totalNormalJumps;

        doubleJumps = totalDoubleJumps;
        normalJumps = totalNormalJumps;

        if (gainJumps)
            OnRegainShots?.Invoke();
    }

    public void EndSwipe()
    {
        Audio.Rtpc("rtpc_drag_velocity", 0);
        OnEndSwipe?.Invoke();
        isShooting = false;
    }

    private void HandleBirdieEndTurn()
    {
        ResetJumps();
    }
}
