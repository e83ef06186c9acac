/*
 * Moves an object along the edges of ground colliders, turning at walls and wrapping around outer
 * corners. Awake subscribes to the parent SBlock's ready and reset events. HandleSectionReady
 * picks a start direction by probing the four axes for nearby ground, then FixedUpdate steps the
 * object and casts rays ahead and toward the surface to decide when to turn. At an outer corner,
 * GoToRotationCr rotates movingChild over cornerDuration; meanwhile _isLerping pauses movement,
 * disableOnCorner is switched off, and OnCorner fires.
 */
using System;
using System.Collections;
using UnityEngine;

public class TravelAlongEdges : MonoBehaviour
{
    public float speed;
    public float distanceToWall = 0.01f;
    public float lookAhead = 0.5f;
    public LayerMask groundLayer;
    public bool travelsClockwise;
    public TimeScaleResponse timeScaleResponse;
    public event Action OnCorner;
    public Transform movingChild;
    private Vector2 _direction = Vector2.down;

    public float cornerDuration;
    public MonoBehaviour disableOnCorner;
    /// <summary>
    /// Set once ground has been hit ahead or beside. An outer corner is only taken while it is set,
    /// so the object does not wrap around in open air before it first touches ground.
    /// </summary>
    bool _hasHitFirstWall;
    bool _isLerping;

    /// <summary>
    /// Gates FixedUpdate. It is false from OnEnable until the section is ready.
    /// </summary>
    bool _simulate;

    SBlock _sblock;
    Vector3 _startPosition;
    Vector2 _startDirection;
    /// <summary>
    /// Reset to 0 after each corner rotation; FixedUpdate skips the turn checks until 0.1 seconds
    /// have passed.
    /// </summary>
    float _timeSinceRotate;

    void Awake()
    {
        _sblock = GetComponentInParent<SBlock>();
        
        _sblock.OnSectionReady += HandleSectionReady;
        _sblock.OnSectionReset += HandleSectionReset;
    }

    private void OnEnable()
    {
        _simulate = false;
        // Recorded on every enable and restored on section reset.
        _startPosition = transform.position;
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void HandleSectionReady()
    {
        StopAllCoroutines();
        
        _simulate = true;
        _hasHitFirstWall = false;
        _isLerping = false;
        // A corner rotation stopped above would leave it off.
        disableOnCorner.enabled = true;
        _startDirection = Vector2.zero;
        
        // Rays of length 1 are tried in the order right, left, up, down. The first one that hits
        // ground gives the start direction, so travel first heads into that surface. If none hits,
        // the direction stays zero.
        if (Physics2D.Raycast(transform.position, Vector2.right, 1f, groundLayer))
            _startDirection = Vector2.right;
        else if (Physics2D.Raycast(transform.position, Vector2.left, 1f, groundLayer))
            _startDirection = Vector2.left;
        else if (Physics2D.Raycast(transform.position, Vector2.up, 1f, groundLayer))
            _startDirection = Vector2.up;
        else if (Physics2D.Raycast(transform.position, Vector2.down, 1f, groundLayer))
            _startDirection = Vector2.down;

        _direction = _startDirection.normalized;
        
        if (movingChild)
        {
            // movingChild's up points away from the travel direction, and its first child is
            // turned 90 degrees one way or the other, depending on travelsClockwise.
            movingChild.rotation = Quaternion.LookRotation(Vector3.forward, -_direction);
            movingChild.GetChild(0).localEulerAngles = new Vector3(0f, 0f, travelsClockwise ? -90 : 90);
            
        }
        
        // Calling FixedUpdate here takes the first step at once.
        FixedUpdate();
    }

    void HandleSectionReset()
    {
        StopAllCoroutines();
        // Rotation is set upright before HandleSectionReady probes again from the restored start
        // position.
        transform.rotation = Quaternion.LookRotation(Vector3.forward, Vector2.up);
        transform.position = _startPosition;
        HandleSectionReady();
    }

    private void FixedUpdate()
    {
        if (_isLerping || !_simulate)
            return;
        
        _timeSinceRotate += Time.deltaTime;
        
        // The step length is speed times ShotTimeManager's delta time for this timeScaleResponse.
        var speedVal = speed * ShotTimeManager.instance.GetDeltaTime(timeScaleResponse);
        transform.Translate(_direction * speedVal);
        
        if (_timeSinceRotate < 0.1f)
            return;

        // A wall within lookAhead is an inner corner: the direction turns 90 degrees and the
        // object moves lookAhead along it. With travelsClockwise, moving down (0,-1) becomes right
        // (1,0).
        var hit = Physics2D.Raycast(transform.position, _direction, lookAhead, groundLayer);
        if (hit)
        {
            Vector2 normal = new Vector2(Mathf.Round(hit.normal.x), Mathf.Round(hit.normal.y));
            movingChild.rotation = Quaternion.LookRotation(Vector3.forward, -_direction);

            _direction = Quaternion.AngleAxis(travelsClockwise ? 90 : -90, Vector3.forward) * _direction;
            transform.position += (Vector3)_direction * lookAhead;
            _hasHitFirstWall = true;
        }

        // This 0.5-long ray points at the surface being ridden, which is the travel direction
        // rotated the other way. With travelsClockwise, moving right probes down.
        hit = Physics2D.Raycast(transform.position, Quaternion.AngleAxis(travelsClockwise ? -90 : 90, Vector3.forward) * _direction, 0.5f, groundLayer);

        if (!hit)
        {
            // No surface beside means an outer corner. Travel turns toward the missing surface,
            // and the old direction becomes movingChild's new up. For example, riding right along
            // a floor that ends turns the object down, with right as its new up.
            if (_hasHitFirstWall)
            {
                SetDirection(Quaternion.AngleAxis(travelsClockwise ? -90 : 90, Vector3.forward) * _direction, _direction);
                _hasHitFirstWall = false;
            }
        }
        else
        {
            // The push-out direction is the dominant axis of the hit normal; for example, a normal
            // of (0.1, 0.9) gives (0,1). The object is placed distanceToWall along it from the hit
            // point, keeping a fixed gap from the surface.
            Vector2 outPos = Mathf.Abs(hit.normal.x) > Mathf.Abs(hit.normal.y)? 
                Vector2Int.right * (int)Mathf.Sign(hit.normal.x) : Vector2Int.up * (int)Mathf.Sign(hit.normal.y);
            
            transform.position = hit.point + outPos * distanceToWall;
            _hasHitFirstWall = true;
        }
    }
    
    /// <summary>
    /// Ignored while a corner rotation runs. Otherwise it sets the new direction at once and
    /// restarts the rotation coroutine.
    /// </summary>
    void SetDirection(Vector2 dir, Vector2 nor)
    {
        if (_isLerping)
            return;
        
        _direction = dir;
        StopAllCoroutines();
        StartCoroutine(GoToRotationCr(nor));
    }

    IEnumerator GoToRotationCr(Vector3 newUp)
    {
        if (OnCorner != null) OnCorner();

        Quaternion newRot = Quaternion.LookRotation(Vector3.forward, newUp);
        _isLerping = true;
        disableOnCorner.enabled = false;
        if (movingChild)
        {
            Quaternion startRot = movingChild.rotation;
            
            // One step per physics update. With cornerDuration 0.2 and a fixedDeltaTime of 0.02,
            // that is 10 steps before the final exact snap.
            for (float t = 0; t < cornerDuration; t += Time.fixedDeltaTime)
            {
                movingChild.rotation = Quaternion.Lerp(startRot, newRot, t / cornerDuration);
                yield return new WaitForFixedUpdate();
            }
        }
        movingChild.rotation = newRot;

        disableOnCorner.enabled = true;
        _timeSinceRotate = 0f;
        _isLerping = false;
    }

    void OnDrawGizmos()
    {
    }
}
