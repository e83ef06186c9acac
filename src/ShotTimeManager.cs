/*
 * Switches global time between regular, slow and stopped, changing Time.timeScale and
 * Time.fixedDeltaTime together. A swipe start enters slow motion if normal jumps remain and the
 * bubble is not hidden; otherwise Update keeps retrying while jumps remain. Ending the swipe, or
 * the bubble dying while slowed, returns to regular time. Once StartStopTime stops time, the swipe
 * and death handlers leave it stopped until StartStopTime(false). GetDeltaTime hands out a delta
 * that follows, ignores or runs opposite to the current scale.
 */
using System;
using UnityEngine;

/**
 * Slomo System: 
 *  - Handles putting the game in slomo if there are still normal shots left by the end of the bird's turn
 */
public class ShotTimeManager : MonoBehaviour
{
    public static ShotTimeManager instance;
    public static event Action OnEnterSlomo;
    
    public float slowTimeScale;
    
    private TimeScale _currentTimeScale;

    public float currentTimeScale { get; private set; }
    /// <summary>
    /// The scale not currently in force: the normal scale while slowed, and slowTimeScale
    /// otherwise.
    /// </summary>
    public float currentReverseTimeScale { get; private set; }

    private float _normalTimeScale;
    private float _normalFixedStep;

    private bool _lookForJumps;

    #region Unity Callbacks

    private void Awake()
    {
        instance = this;
        // The scale and fixed step present at Awake become the values that regular time restores.
        _normalTimeScale = Time.timeScale;
        _normalFixedStep = Time.fixedDeltaTime;
        
        currentTimeScale = _normalTimeScale;
        currentReverseTimeScale = slowTimeScale;
    }

    private void OnEnable()
    {
        ShotManager.OnStartSwipe += CheckForSlomo;
        ShotManager.OnEndSwipe += HandleEndDrag;
        Bubble.OnDie += HandleDie;
    }
        
    private void OnDisable()
    {
        ShotManager.OnStartSwipe -= CheckForSlomo;
        ShotManager.OnEndSwipe -= HandleEndDrag;
        Bubble.OnDie -= HandleDie;
        // Disabling also leaves slow motion, so global time does not stay slowed.
        HandleDie();
    }

    private void Update()
    {
        if (_lookForJumps && ShotManager.instance.normalJumps > 0)
        {
            CheckForSlomo();
        }
    }

    #endregion

    private void CheckForSlomo()
    {
        if (_currentTimeScale == TimeScale.stop)
            return;

        if (ShotManager.instance.normalJumps > 0 && !Bubble.instance.isHidden)
        {
            // Only go into slomo if we have normal shots and we're not finding a teleporter
            SetTimeScale(TimeScale.slow);
            _lookForJumps = false;
        }
        else
            // Wait and keep trying to see if you get a normal jump or if he gets hidden
            _lookForJumps = true;
    }

    private void HandleDie()
    {
        if (_currentTimeScale == TimeScale.stop)
            return;

        if (_currentTimeScale == TimeScale.slow)
        {
            SetTimeScale(TimeScale.regular);
            // After a death in slow motion, Update polls again and re-enters slow motion once a
            // normal jump is available and the bubble is visible.
            _lookForJumps = true;
        }
    }

    private void HandleEndDrag()
    {
        if (_currentTimeScale == TimeScale.stop)
            return;

        SetTimeScale(TimeScale.regular); 
        _lookForJumps = false;
    }

    private void SetTimeScale(TimeScale newTimeScale)
    {
        switch (newTimeScale)
        {
            case TimeScale.regular:
                Audio.Event("lvl_slomo_stop");
                Time.timeScale = _normalTimeScale;
                Time.fixedDeltaTime = _normalFixedStep;

                currentTimeScale = Time.timeScale;
                currentReverseTimeScale = slowTimeScale;
                break;
            case TimeScale.slow:
                Audio.Event("lvl_slomo_start");
                Time.timeScale = slowTimeScale;
                // Scales the physics step by the same factor, so physics runs as many steps per
                // real second. For example, 0.02 times 0.25 gives 0.005.
                Time.fixedDeltaTime *= slowTimeScale;

                currentTimeScale = Time.timeScale;
                currentReverseTimeScale = _normalTimeScale;
                OnEnterSlomo?.Invoke();
                break;
            case TimeScale.stop:
                Time.timeScale = 0;
                Time.fixedDeltaTime = 0;
                
                currentTimeScale = Time.timeScale;
                currentReverseTimeScale = slowTimeScale;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(newTimeScale), newTimeScale, null);
        }

        _currentTimeScale = newTimeScale;
    }

    public enum TimeScale { regular, slow, stop }

    public void StartStopTime(bool doStop)
    {
        SetTimeScale(doStop ? TimeScale.stop : TimeScale.regular);    
    }

    public float GetDeltaTime(TimeScaleResponse response)
    {
        if (_currentTimeScale == TimeScale.stop)
            return 0f;

        switch (response)
        {
            case TimeScaleResponse.regular:
                return Time.deltaTime;
            case TimeScaleResponse.none:
                return Time.unscaledDeltaTime;
            case TimeScaleResponse.reverse:
                // speeding up with reverse time scale
                return instance.currentReverseTimeScale * Time.unscaledDeltaTime;
        }

        return 0f;
    }
}
