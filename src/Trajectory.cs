/*
 * Predicts the bubble's jump as a parabola and draws it with a LineRenderer. Render samples
 * points, circle-casts each segment against ground layers and a register-only layer, and stops at
 * the first ground hit or at the length cap. The hit decides the shot type, the danger flag and
 * the shadow marker position. SetPrecision sets the cap and precision that Render checks, so it
 * runs first each drag frame. StopRender hides the line and can freeze the curve for
 * GetExpectedYPosition. RegisterTrajectory components touched by the path are registered on first
 * contact and deregistered once no longer touched.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class Trajectory : MonoBehaviour
{
    public static Trajectory instance;
    
    public int vertexCount;
    /// <summary>
    /// Time step between sampled points on the curve.
    /// </summary>
    public float timeScale;
    public float maxLength;
    public LayerMask groundLayerUp;
    public LayerMask groundLayerDown;
    public LayerMask registerOnlyLayer;
    public float minimumLegalLengthWhileAttached;
    
    public float minimumShot = 0.1f;
    public static Action<float> OnSetPrecision;
    private LineRenderer _lineRenderer;
    [HideInInspector] public Vector3[] positions;
    private float _gravity;
    private float _actualMaxLength;
    public float maximumEndWidth;
    public float minimumEndWidth;
    private Material _material;
    private float _currentPrecision;
    private bool _didMaxHeight;
    
    public Transform shadowBirdie;
    public Color activeColor;
    public Color inactiveColor;
    
    // Prediction variables
    private float _x0, _x1, _y0, _y1, _y2;
    /// <summary>
    /// Frozen copies of the curve parameters, saved by StopRender(true) and read by
    /// GetExpectedYPosition.
    /// </summary>
    private float _x0Locked, _x1Locked, _y0Locked, _y1Locked, _y2Locked;

    /// <summary>
    /// Components registered now, compared against those the latest path touched (the next list) by
    /// UpdateRegisterTrajectory.
    /// </summary>
    private List<RegisterTrajectory> _currentRegisterTrajectories = new List<RegisterTrajectory>();
    private List<RegisterTrajectory> _renderRegisterTrajectories = new List<RegisterTrajectory>();
    
    private void Awake()
    {
        instance = this;
        _lineRenderer = GetComponent<LineRenderer>();
        positions = new Vector3[vertexCount];
        for (int i = 0; i < vertexCount; i++)
        {
            positions[i] = Vector3.zero;
        }

        _lineRenderer.SetPositions(positions);
        _lineRenderer.positionCount = vertexCount;
        _lineRenderer.sortingOrder = 10;
        _material = _lineRenderer.sharedMaterial;
    }

    private void Start()
    {
        StopRender();
    }

    private void Update()
    {
        // Stores half of gravity times the bubble's gravity scale, so y0 + y1 t + y2 t² matches
        // ½gt². For example, -9.81 with scale 2 gives -9.81.
        _gravity = Physics2D.gravity.y * Bubble.instance.currentGravityScale/2;
    }

    private void OnEnable()
    {
        shadowBirdie.position = 100 * Vector2.one;
    }

    public void StopRender(bool lockParameters = false)
    {
        _currentPrecision = 0;
        _lineRenderer.positionCount = 0;
        // The shadow shrinks over half a second and is then moved off; Render's StopAllCoroutines
        // cancels this.
        StartCoroutine(AnimateShadowCr());

        // With the touched list empty, the update deregisters every registered component.
        _renderRegisterTrajectories.Clear();
        UpdateRegisterTrajectory();
        
        _didMaxHeight = false;
        
        if (lockParameters)
        {
            _x0Locked = _x0;
            _y2Locked = _y2;
            _x1Locked = _x1;
            _y0Locked = _y0;
            _y1Locked = _y1;
        }
    }

    public PredictedShotInfo Render(Vector2 startPosition, Vector2 impulse)
    {
        // Cancels the shadow shrink from StopRender so the shadow stays visible while aiming.
        StopAllCoroutines();
        _renderRegisterTrajectories.Clear();

        PredictedShotInfo shotInfo = new PredictedShotInfo { shotType = ShotType.normal, isDangerous = false };

        shadowBirdie.localScale = Vector3.one;
        float distance = 0;
        _x0 = startPosition.x;
        // Initial velocity is impulse divided by rigidbody mass.
        _x1 = impulse.x / Bubble.instance.rb.mass;
        _y0 = startPosition.y;
        _y1 = impulse.y/ Bubble.instance.rb.mass;
        _y2 = _gravity;

        shadowBirdie.position = 100 * Vector2.one;
        int i;
        for (i = 0; i < vertexCount; i++)
        {
            var t = i * timeScale;
            // For example, t 0.1, x1 5, y1 10 and y2 -4.9 give (x0 + 0.5, y0 + 0.951).
            positions[i] = new Vector2(_x0 + _x1 * t, _y0 + _y1 * t + _y2 * t * t);

            if (i > 0)
            {
                var lastDisplayed = positions[i] - positions[i - 1];
                float distanceStep = lastDisplayed.magnitude;

                // Add this distance step to all accumulated distances
                distance += distanceStep;
                
                // Rising segments test groundLayerUp and the rest test groundLayerDown, so a
                // surface can count in only one direction of travel.
                LayerMask currentGroundLayer = lastDisplayed.y > 0 ? groundLayerUp : groundLayerDown;

                // Get any legal walls and bubbles on the way we are jumping
                RaycastHit2D wallHit = Physics2D.CircleCast(
                    positions[i-1], 
                    Bubble.instance.actualRadius,
                    lastDisplayed, 
                    distanceStep, 
                    currentGroundLayer);

                // Check maximum height
                if (!_didMaxHeight && i > 2 && positions[i].y < positions[i - 1].y && positions[i-1].y > positions[i-2].y)
                {
                    Audio.Event("traj_max_height");
                    _didMaxHeight = true;
                }
                
                // Check register only layer
                RaycastHit2D registerTrajectoryHit = Physics2D.CircleCast(
                    positions[i-1], 
                    Bubble.instance.actualRadius,
                    lastDisplayed, 
                    distanceStep, 
                    registerOnlyLayer);
                
                // Register-only hits are recorded without ending the path.
                if (registerTrajectoryHit)
                {
                    RegisterTrajectory registerTrajectory = registerTrajectoryHit.collider.GetComponent<RegisterTrajectory>();
                    if (registerTrajectory)
                        AddRegisterTrajectory(registerTrajectory);
                }
                
                // The path ends at the first ground hit or once total length passes the cap. With
                // a cap of 0, the first segment ends it.
                if (distance > _actualMaxLength || wallHit)
                {
                    var slope = lastDisplayed / distanceStep;

                    // If we hit something (like a bubble we could bounce on), we estimate the position
                    if (wallHit)
                    {
                        // The hit counts only if the length to impact is within the cap. For
                        // example, 4.8 before the segment plus a 0.3 hit against a cap of 5 is
                        // treated as a cut-off instead.
                        if (distance - distanceStep + wallHit.distance < _actualMaxLength)
                        {
                            // REGISTERING TRAJECTORY
                            shotInfo.registerTrajectory = wallHit.collider.GetComponent<RegisterTrajectory>();
                            if (shotInfo.registerTrajectory)
                                AddRegisterTrajectory(shotInfo.registerTrajectory);

                            // IS DANGERESE
                            if (LayerMask.LayerToName(wallHit.collider.gameObject.layer).StartsWith("Deadly"))
                                shotInfo.isDangerous = true;
                            
                            // SHOT TYPE
                            float wristCos = Vector2.Dot(wallHit.normal, Bubble.instance.attachNormal);
                            bool rejumpable = shotInfo.registerTrajectory && shotInfo.registerTrajectory.isRejumpable;
                            bool goingInside = false;
                            // Hitting a surface facing like the current one within 0.5 units
                            // horizontally, while attached sideways (|x| over 0.5), pushes the end
                            // point three units on and marks the shot not legal.
                            if (!rejumpable && ShotManager.instance.normalJumps > 0 && wristCos > 0.9f && Mathf.Abs(positions[i].x - _x0) < 0.5f)
                            {
                                if (Mathf.Abs(Bubble.instance.attachNormal.x) > 0.5f)
                                {
                                    positions[i] += slope * 3;
                                    shotInfo.shotType = ShotType.notLegal;
                                    goingInside = true;
                                }
                            }

                            if (!goingInside)
                            {
                                // A first-segment hit nearer than minimumLegalLengthWhileAttached,
                                // while attached to a transform, is too short to be legal.
                                if (!rejumpable && i == 1 && wallHit.distance < minimumLegalLengthWhileAttached 
                                                           && Bubble.instance.attachedToTransform)
                                {
                                    positions[1] += slope * 3;
                                    shotInfo.shotType = ShotType.notLegal;
                                }
                                
                                else
                                {
                                    // The contact point is the segment start plus the hit distance
                                    // along the segment; the shadow and the last point go there.
                                    shadowBirdie.position = wallHit.distance * slope + positions[i - 1];
                                    positions[i] = shadowBirdie.position;
                                }
                            }

                        }
                        else
                        {
                            // Pulls the point back by the overshoot so the line ends exactly at
                            // the cap.
                            positions[i] = positions[i] - slope * (distance - _actualMaxLength);
                        }
                    }
                    // if we don't, we simply cut it off at a max length
                    else
                    {
                        positions[i] = positions[i] - slope * (distance - _actualMaxLength);
                    }

                    // Leaves i on the last used point, which is why the drawn count is i + 1.
                    break;
                }
            }
        }
            
        UpdateRegisterTrajectory();
            
        // Moves the first point one unit toward the second.
        positions[0] += (positions[1] - positions[0]).normalized; // this makes it look like it's bubble's surface and not his centre

        // A path longer than 20 units is dangerous whatever it hits.
        if (distance > 20)
            shotInfo.isDangerous = true;
        
        // Precision below minimumShot makes the shot not legal.
        if (_currentPrecision < minimumShot)
            shotInfo.shotType = ShotType.notLegal;
        
        if (shotInfo.shotType == ShotType.normal)
        {
            if (ShotManager.instance.normalJumps > 0)
                _material.color = activeColor;
            else
                _material.color = inactiveColor;
            // If the loop never breaks, i equals vertexCount, so Min keeps the count in range.
            _lineRenderer.positionCount = Mathf.Min(i + 1, vertexCount);
            _lineRenderer.SetPositions(positions);
            return shotInfo;
        }
        else
        {
            _material.color = inactiveColor;
            _lineRenderer.positionCount = Mathf.Min(i + 1, vertexCount);
            _lineRenderer.SetPositions(positions);
            // A shot that is not legal hides the shadow by moving it far away.
            shadowBirdie.position = 100 * Vector3.one;
            return shotInfo;
        }
    }

    public void SetPrecision(float precision)
    {
        _currentPrecision = precision;
        _lineRenderer.endWidth = minimumEndWidth;

        // Low precision resets the cap to 0. Otherwise it eases 10% toward maxLength per call: 0,
        // 0.1, then 0.19 of maxLength.
        if (precision < minimumShot)
            _actualMaxLength = 0;
        else _actualMaxLength = Mathf.Lerp(_actualMaxLength, maxLength, 0.1f);

        OnSetPrecision?.Invoke(precision);
    }

    /// <summary>
    /// Solves x = x0 + x1 t for t, then evaluates the locked parabola. For example, x0 0, x1 5, y0
    /// 0, y1 10, y2 -5 and x 5 give t 1 and y 5.
    /// </summary>
    public float GetExpectedYPosition(float x)
    {
        float t = (x - _x0Locked) / _x1Locked;
        return _y0Locked + _y1Locked * t + _y2Locked * t * t;
    }
    
    #region Helper Functions

    private void AddRegisterTrajectory(RegisterTrajectory rt)
    {
        if (!_renderRegisterTrajectories.Contains(rt))
            _renderRegisterTrajectories.Add(rt);
    }

    /// <summary>
    /// First deregisters components the latest path no longer touches, looping backwards so
    /// RemoveAt skips none. Then it registers the newly touched ones.
    /// </summary>
    private void UpdateRegisterTrajectory()
    {
        for (int i = _currentRegisterTrajectories.Count - 1; i >= 0; i--)
        {
            if (!_renderRegisterTrajectories.Contains(_currentRegisterTrajectories[i]))
            {
                _currentRegisterTrajectories[i].Deregister();
                _currentRegisterTrajectories.RemoveAt(i);
            }
        }

        for (int i = 0; i < _renderRegisterTrajectories.Count; i++)
        {
            if (!_currentRegisterTrajectories.Contains(_renderRegisterTrajectories[i]))
            {
                _renderRegisterTrajectories[i].Register();
                _currentRegisterTrajectories.Add(_renderRegisterTrajectories[i]);
            }
        }
    }

    #endregion

    private IEnumerator AnimateShadowCr()
    {
        float timer = 0;
        while (timer < 0.5f)
        {
            // Shrinks the shadow to zero over 0.5 seconds of scaled time.
            shadowBirdie.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, timer / 0.5f);
            yield return null;
            timer += Time.deltaTime;
        }

        shadowBirdie.position = 100 * Vector2.one;
    }
}
