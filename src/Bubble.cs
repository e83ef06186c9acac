/*
 * Drives the player bubble, a singleton: it flies under physics, snaps to a predicted trajectory,
 * sticks to surfaces, crawls along them, wraps around corners, bounces, swims and dies.
 * FixedUpdate picks the mode: detached means free Rigidbody2D motion, attached means Move steers
 * the bubble by a point kept in the surface's local space. Collisions and raycasts route through
 * HitWall and AttachSilent, which set the attachment state that Move reads; UnAttach, Fall and
 * JumpSilent clear it. Static events report each transition to other systems. Awake hides the
 * bubble, so nothing runs until Spawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bubble : MonoBehaviour
{
    private readonly bool DEBUG;

    public static Bubble instance;

    public LayerMask bubbleLayer, groundLayer, waterLayer, upLayer;
    public float audioJumpSpeedFactor, gotHitSpeed;
    public int gotHitFrameDelay;
    public float audioSlideSpeedFactor;
    public TimeScaleResponse timeScaleResponse;
    public int positionHistoryCount;

    [Header("Prefabs")]
    public GameObject jumpJuice, landJuice, bounceJuice;

    /// <summary>
    /// Its radius, scaled by lossyScale.x in Awake, gives actualRadius, which the cast lengths and
    /// snap offsets use.
    /// </summary>
    private CircleCollider2D _circleCollider;
    /// <summary>
    /// Position in the attached transform's local space, so the bubble rides along when that
    /// surface moves or rotates.
    /// </summary>
    private Vector2 _localPositionOnAttach;
    private Vector2 _attachNormal;
    private float _timeOfUnattach;
    /// <summary>
    /// Holds -1, 0 or 1; it is multiplied with speeds and ray directions.
    /// </summary>
    private int _runDirection;
    private float _slideSpeed;
    private float _runSpeed;
    /// <summary>
    /// Lets HitWall act once per frame, even when several contacts or the wall raycast arrive
    /// together; LateUpdate clears it.
    /// </summary>
    private bool _didAttachOrBounceThisFrame;
    private Water _isInWater;
    private float _lastTimeInWater;
    /// <summary>
    /// While false and detached, FixedUpdate snaps the bubble onto the Trajectory path; Jump clears
    /// it, and most other events set it.
    /// </summary>
    private bool _isOffCourse;
    private bool _isJumping;
    private float _airTime;
    private AnimateBubble _animateBubble;

    public float gravityScale = 1f;
    public float shakeAmountOnHit = 0.01f;
    public float shakeAmountOnJump = 0.01f;
    public float slideSpeed = 2f;
    public float slideLerpUp = 5f;
    public float slideLerpDown = 10f;
    public float runSpeed = 2f;
    public float runLerp = 10f;
    public float overEdgeThreshold = 1f;
    public float upAffectedCyoteTime = 0.5f;
    public float winForce = 10f;
    public bool doCourseCorrection = true;
    public float swimCooldown = 0.5f;
    public float enterWaterDrag = 0.5f;

    /// <summary>
    /// Holds recent positions for peak detection; LateUpdate keeps at most positionHistoryCount + 1
    /// entries.
    /// </summary>
    private List<Vector2> _positionHistory = new List<Vector2>();

    public static event Action OnHitWall, OnAttach, OnEndAir, OnCorner, OnStickSpecial;
    public static event Action<Vector2> OnStartShot;
    public static event Action OnAfterMove, OnPreDie, OnDie, OnPostDie, OnSpawn, OnHideAway, OnFall, OnUnattach;
    public static event Action<Vector2> OnBounce, OnLookTowards;

    public Rigidbody2D rb { get; private set; }
    public float actualRadius { get; private set; }
    public bool isDead { get; private set; }
    public bool isWinning { get; private set; }
    public bool isHidden { get; private set; }
    public int totalShots { get; private set; }
    public Vector2 velocityBeforeCollision { get; private set; }
    public Transform attachedToTransform { get; private set; }
    public SBlock attachedToSBlock { get; private set; }

    public Vector2 attachNormal
    {
        get { return _attachNormal; }
        // Also snaps the normal to the dominant axis, e.g. (0.3, -0.9) gives |x| < |y| and so (0,
        // -1); AttachSilent overwrites that rounding right after it sets this.
        private set
        {
            _attachNormal = value;
            roundedAttachNormal = Mathf.Abs(_attachNormal.x) > Mathf.Abs(_attachNormal.y)
                ? Vector2Int.right * (int)Mathf.Sign(_attachNormal.x)
                : Vector2Int.up * (int)Mathf.Sign(_attachNormal.y);
        }
    }

    public Vector2Int roundedAttachNormal { get; private set; }
    public Vector2Int roundedBounceNormal { get; private set; }
    public bool isSlippery { get; private set; }
    public float currentGravityScale { get; private set; }

    private void Awake()
    {
        instance = this;
        _animateBubble = GetComponent<AnimateBubble>();
        rb = GetComponent<Rigidbody2D>();
        _circleCollider = GetComponent<CircleCollider2D>();
        // Uses only the x scale, so non-uniform scaling is not reflected in the radius.
        actualRadius = _circleCollider.radius * transform.lossyScale.x;
        currentGravityScale = gravityScale;
        HideAway();
    }

    private void Update()
    {
        if (isDead || isWinning || isHidden) return;

        // Air time counts only during a shot, using the time-scale-aware delta; Move compares it
        // to swimCooldown.
        if (_isJumping)
            _airTime += ShotTimeManager.instance.GetDeltaTime(timeScaleResponse);

        if (!attachedToTransform)
            Audio.Rtpc("rtpc_bub_velocity", rb.velocity.magnitude * audioJumpSpeedFactor);
    }

    private void LateUpdate()
    {
        _didAttachOrBounceThisFrame = false;

        // Removes the oldest entry before adding, so the list stays bounded without growing past
        // positionHistoryCount + 1.
        if (_positionHistory.Count > positionHistoryCount)
            _positionHistory.RemoveAt(0);
        _positionHistory.Add(transform.position);

        if (!isWinning && _positionHistory.Count > 2)
        {
            // A local maximum in height: e.g. y values 1.0, 1.2, 1.1 for the last three frames
            // mean the previous frame was the peak.
            if (_positionHistory[_positionHistory.Count - 1].y < _positionHistory[_positionHistory.Count - 2].y &&
                _positionHistory[_positionHistory.Count - 2].y > _positionHistory[_positionHistory.Count - 3].y)
            {
                Audio.Event("bub_max_height");
            }
        }
    }

    private void FixedUpdate()
    {
        // OnAfterMove still fires while inactive, so listeners keep updating every physics step.
        if (isDead || isWinning || isHidden)
        {
            if (OnAfterMove != null) OnAfterMove();
            return;
        }

        if (attachedToTransform)
            velocityBeforeCollision = Vector2.Lerp(velocityBeforeCollision,
                new Vector2(_runDirection * _runSpeed, _slideSpeed), 0.1f);
        else
            velocityBeforeCollision = rb.velocity;

        if (_isJumping)
            _runDirection = (int)Mathf.Sign(velocityBeforeCollision.x);

        if (doCourseCorrection && !attachedToTransform && !_isOffCourse)
        {
            Vector2 expectedPosition = transform.position;
            expectedPosition.y = Trajectory.instance.GetExpectedYPosition(expectedPosition.x);
            // Snaps only when the trajectory gives a value within 1 unit; otherwise the bubble
            // goes off course and stays there until the next Jump.
            if (!float.IsNaN(expectedPosition.y) && Mathf.Abs(expectedPosition.y - transform.position.y) < 1f)
                transform.position = expectedPosition;
            else
                _isOffCourse = true;
        }

        if (!attachedToTransform && _isOffCourse && !_isJumping)
        {
            // After drifting off the predicted path, contacts may not come from
            // OnCollisionEnter2D, so a 1-unit ray opposite the run direction finds the wall
            // instead; SuperBounce surfaces are left to collision handling.
            RaycastHit2D wallHit = Physics2D.Raycast(transform.position, -Vector2.right * _runDirection, 1f, groundLayer);
            if (wallHit)
            {
                SuperBounce superBounce = wallHit.collider.GetComponent<SuperBounce>();
                if (!superBounce)
                    HitWall(wallHit.collider, wallHit.point, wallHit.normal);
            }
        }

        Move();

        if (OnAfterMove != null) OnAfterMove();
    }

    private void Move()
    {
        bool isSticky = attachedToSBlock && attachedToSBlock.isSticky;
        isSlippery = attachedToSBlock && attachedToSBlock.isSlippery;

        Collider2D water = Physics2D.OverlapPoint(transform.position, waterLayer);
        if (water)
        {
            // Runs only on the first frame in water: it damps velocity by enterWaterDrag, cancels
            // gravity, adds heavy drag and restores jumps.
            if (!_isInWater)
            {
                ParticleManager.instance.Emit(4, transform.position, Color.blue);
                rb.velocity *= enterWaterDrag;
                currentGravityScale = 0f;
                rb.gravityScale = currentGravityScale;
                rb.drag = 5f;
                ShotManager.instance.ResetJumps();
            }

            _isInWater = water.GetComponent<Water>();
            _isOffCourse = true;
            _lastTimeInWater = Time.time;

            // While swimming, jumps refill only after the current shot has lasted longer than
            // swimCooldown, so a shot can't be refilled at once.
            if (_airTime > swimCooldown)
                ShotManager.instance.ResetJumps();

            if (!attachedToTransform)
                rb.AddForce(_isInWater.GetCurrent() * Time.deltaTime);
            // Returning here skips all surface crawling while the centre is in water.
            return;
        }

        // Runs on the first frame after leaving water and restores normal gravity and zero drag.
        if (_isInWater)
        {
            ParticleManager.instance.Emit(4, transform.position, Color.blue);
            ShotManager.instance.ResetJumps();
            _isOffCourse = true;
            _isInWater = null;
            currentGravityScale = gravityScale;
            rb.gravityScale = currentGravityScale;
            rb.drag = 0f;
        }
        else if (Physics2D.OverlapCircle(transform.position, actualRadius, waterLayer))
        {
            ShotManager.instance.ResetJumps();
        }

        if (attachedToTransform && !isSticky)
        {
            float slideDifference = slideSpeed - _slideSpeed;
            if (!isSlippery)
            {
                // Rising toward the target (difference > 0, e.g. slideSpeed 2 and _slideSpeed -3
                // give 5) uses slideLerpDown; overshooting uses slideLerpUp.
                _slideSpeed = Mathf.Lerp(_slideSpeed, slideSpeed,
                    slideDifference > 0f ? slideLerpDown * Time.deltaTime : slideLerpUp * Time.deltaTime);
                _runSpeed = Mathf.Lerp(_runSpeed, runSpeed, runLerp * Time.deltaTime);
            }
            else
            {
                // On slippery surfaces slide speed isn't eased toward slideSpeed; it builds up by
                // gravity like free fall.
                _slideSpeed = _slideSpeed + currentGravityScale * Physics2D.gravity.y * Time.deltaTime;
            }

            // Normals over 60 degrees from vertical count as walls; others count as floor or
            // ceiling.
            if (Mathf.Abs(Vector2.Dot(attachNormal, Vector2.up)) < 0.5f)
            {
                _runSpeed = 0f;
                // World down in the attached transform's local space, so sliding stays vertical on
                // rotated parents.
                Vector2 localDown = -attachedToTransform.InverseTransformDirection(Vector2.up);

                RaycastHit2D wallHit = Physics2D.Raycast(transform.position, -attachNormal, 1f, groundLayer);
                if (!wallHit)
                {
                    // The wall ended under the bubble, so it drops with its current slide speed.
                    Fall();
                    return;
                }

                if (wallHit.transform != attachedToTransform)
                    AttachSilent(wallHit.collider, wallHit.point, wallHit.normal);

                // Faces away from the wall, so on reaching a floor or ceiling the bubble runs away
                // from it.
                _runDirection = (int)Mathf.Sign(attachNormal.x);

                // Looks ahead in the slide direction about 1.5 frames of travel beyond the radius
                // to catch the next surface before overlapping it.
                RaycastHit2D cornerHit = Physics2D.Raycast(transform.position, Vector2.up * _slideSpeed,
                    actualRadius + Math.Abs(_slideSpeed) * Time.deltaTime * 1.5f, groundLayer);
                if (cornerHit)
                {
                    AttachSilent(cornerHit.collider, cornerHit.point, cornerHit.normal);
                    if (OnCorner != null) OnCorner();
                    if (isSlippery)
                        _runSpeed = Math.Abs(_slideSpeed);
                }

                _localPositionOnAttach -= localDown * ShotTimeManager.instance.GetDeltaTime(timeScaleResponse) * _slideSpeed;
                Audio.Rtpc("rtpc_slide_velocity", Mathf.Abs(_slideSpeed * audioSlideSpeedFactor));
            }
            else
            {
                _slideSpeed = 0f;

                // The circle cast checks that the floor or ceiling still lies under the whole
                // bubble, not just its centre.
                RaycastHit2D groundHit = Physics2D.CircleCast(transform.position, actualRadius, -attachNormal, 1f, groundLayer);
                if (!groundHit)
                {
                    // Arriving much faster or slower than runSpeed (difference above
                    // overEdgeThreshold) launches off the edge; otherwise the bubble wraps around
                    // it.
                    if (Mathf.Abs(_runSpeed - runSpeed) > overEdgeThreshold)
                    {
                        // Velocity is zeroed in JumpSilent, so an impulse of velocity times mass
                        // gives exactly that velocity: direction 1, speed 3, mass 2 give (6, 0),
                        // so (3, 0).
                        JumpSilent(new Vector2(_runDirection * _runSpeed, 0f) * rb.mass);
                        _isOffCourse = true;
                    }
                    else
                    {
                        if (isSlippery)
                            _slideSpeed = -Math.Abs(runSpeed);
                        // Makes the bubble cling to the edge's side face, which the wall branch
                        // handles next step.
                        attachNormal = Vector2.right * _runDirection;
                        if (OnCorner != null) OnCorner();
                    }
                    return;
                }

                if (groundHit.transform != attachedToTransform)
                    AttachSilent(groundHit.collider, groundHit.point, groundHit.normal);

                RaycastHit2D frontHit = Physics2D.Raycast(transform.position, Vector2.right * _runDirection,
                    actualRadius + _runSpeed * Time.deltaTime * 1.5f, groundLayer);
                if (frontHit)
                {
                    // On a ceiling, a wall in front is climbed onto, moving downward on slippery
                    // blocks.
                    if (attachNormal.y < 0f)
                    {
                        if (isSlippery)
                            _slideSpeed = -Math.Abs(_runSpeed);
                        AttachSilent(frontHit.collider, frontHit.point, frontHit.normal);
                        if (OnCorner != null) OnCorner();
                    }
                    else if (isSlippery)
                    {
                        AttachSilent(frontHit.collider, frontHit.point, frontHit.normal);
                        // Slippery floors turn run speed into upward slide on the wall ahead.
                        _slideSpeed = _runSpeed;
                    }
                    else
                    {
                        Audio.Switch("switch_surface", "wall");
                        Audio.Event("bub_hit_object");
                        SBlock block = frontHit.collider.GetComponent<SBlock>();
                        if (block)
                            block.MarkBubbleKiss();
                        // Other walls turn the bubble around instead of letting it climb.
                        _runDirection *= -1;
                    }
                    return;
                }

                _localPositionOnAttach += (Vector2)attachedToTransform.InverseTransformDirection(Vector2.right) * _runDirection *
                                          ShotTimeManager.instance.GetDeltaTime(timeScaleResponse) * _runSpeed;
                Audio.Rtpc("rtpc_slide_velocity", Mathf.Abs(_runSpeed * audioSlideSpeedFactor));
            }

            // Moves via the rigidbody to the surface-relative point, so the bubble follows moving
            // surfaces.
            rb.MovePosition(attachedToTransform.TransformPoint(_localPositionOnAttach));
        }
        else if (attachedToTransform && isSticky)
        {
            // Sticky surfaces hold the bubble at its attach point with no crawling.
            rb.MovePosition(attachedToTransform.TransformPoint(_localPositionOnAttach));
        }
    }

    /// <summary>
    /// Returns false only when dead; otherwise it counts the shot and starts air time.
    /// </summary>
    public bool Jump(Vector2 hit)
    {
        if (isDead) return false;

        _isJumping = true;
        _airTime = 0f;
        totalShots++;
        JumpSilent(hit);
        // Cleared after JumpSilent so course correction follows the new trajectory.
        _isOffCourse = false;

        BubbleParticles.instance.Emit(5, transform.position,
            Quaternion.LookRotation(Vector3.forward, -hit).eulerAngles, -1f, 0.5f);
        SimplePool.Spawn(jumpJuice, transform.position, Quaternion.LookRotation(Vector3.forward, hit), false);

        if (OnStartShot != null) OnStartShot(hit);

        Audio.Event("i_drag_launch");
        Audio.Event("bub_fly_loop_start");
        return true;
    }

    private void JumpSilent(Vector2 hit)
    {
        // The surface left behind gets the opposite impulse as recoil when it has a Rigidbody2D.
        UnAttach(-hit);
        rb.gravityScale = currentGravityScale;
        // Zeroing first makes the impulse set the velocity instead of adding to the current one.
        rb.velocity = Vector2.zero;
        rb.AddForce(hit, ForceMode2D.Impulse);
    }

    public bool SetInAirVelocityY(float yVel)
    {
        if (isDead) return false;

        BubbleParticles.instance.Emit(10, transform.position);
        // Only the vertical part is replaced; horizontal motion is kept, and the path no longer
        // matches the prediction.
        Vector2 velocity = rb.velocity;
        velocity.y = yVel;
        rb.velocity = velocity;
        _isOffCourse = true;
        return true;
    }

    public void Kill()
    {
        StartCoroutine(Die());
    }

    private IEnumerator Die()
    {
        // Repeat calls during a death do nothing, since isDead is set at once.
        if (isDead) yield break;

        isDead = true;
        SoftReset();
        if (OnPreDie != null) OnPreDie();

        // Waits a frame, so OnPreDie listeners act before the bubble is hidden.
        yield return null;

        float velMag = velocityBeforeCollision.magnitude;
        BubbleParticles.instance.Emit(20, transform.position,
            Quaternion.LookRotation(Vector3.forward, velocityBeforeCollision).eulerAngles, velMag, 0.5f);
        HideAway();
        if (OnDie != null) OnDie();

        // Real-time wait, so OnPostDie timing ignores any time scaling.
        yield return new WaitForSecondsRealtime(1f);

        if (OnPostDie != null) OnPostDie();

        yield return null;
    }

    public void Pickup(PowerItem powerItem)
    {
        // Only the stored scale changes; the body picks it up at the next JumpSilent or Fall.
        currentGravityScale = powerItem.gravityScale;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("StickySpecial"))
        {
            SoftReset();
            transform.position = col.transform.position;
            // Set after SoftReset, which would otherwise restore the default gravity; the body
            // stays at zero gravity until the next shot applies it.
            currentGravityScale = col.GetComponent<StickySpecial>().gravity;
            if (OnStickSpecial != null) OnStickSpecial();
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (isDead || isWinning) return;

        if (DEBUG)
            Debug.Log("Spitkiss hit something: " + col.gameObject.name, col.gameObject);

        if (col.collider.tag.StartsWith("Deadly"))
        {
            _isOffCourse = true;
            Audio.Event("bub_burst");
            StartCoroutine(Die());
            return;
        }

        Bouncy bouncy = col.gameObject.GetComponent<Bouncy>();
        // Bouncy objects act only when the contact normal lies within their accepted angle of
        // their direction; other hits fall through to normal handling.
        if (bouncy && Vector2.Angle(col.contacts[0].normal, bouncy.direction) < bouncy.inAngleFromDirection)
        {
            _isOffCourse = true;
            bouncy.TriggerBouncy();
            return;
        }

        RegisterTrajectory registerTrajectory = col.collider.GetComponent<RegisterTrajectory>();
        bool isRejumpable = registerTrajectory && registerTrajectory.isRejumpable;
        // Ignores contacts within 0.05 s of leaving a surface, so the bubble doesn't reattach to
        // what it just left, unless that surface allows rejumping.
        if (!isRejumpable && Time.time - _timeOfUnattach < 0.05) return;

        if (col.contacts.Length == 0) return;

        bool hitsOneWayFromFront = false;
        if (col.gameObject.CompareTag("One-way Ground"))
        {
            Vector2 groundUp = col.transform.up;
            // Counts only when moving against the ground's up axis, i.e. landing from its front
            // side.
            hitsOneWayFromFront = Vector2.Dot(velocityBeforeCollision, groundUp) < 0f;
        }

        if (col.gameObject.CompareTag("Ground") || col.gameObject.tag.StartsWith("Deadly") || hitsOneWayFromFront)
            HitWall(col.collider, col.contacts[0].point, col.contacts[0].normal);
    }

    private void HitWall(Collider2D col, Vector2 contactPoint, Vector2 contactNormal)
    {
        if (_didAttachOrBounceThisFrame) return;
        _didAttachOrBounceThisFrame = true;

        bool wasAttached = attachedToTransform;

        SuperBounce superBounce = col.GetComponent<SuperBounce>();
        if (superBounce)
        {
            if (DEBUG)
                Debug.Log("contact: " + contactPoint + " normal: " + contactNormal);

            // Snaps the normal to an axis, so bounces are exact mirror images: velocity (3, -4)
            // off normal (0, 1) becomes (3, 4).
            roundedBounceNormal = Mathf.Abs(contactNormal.x) > Mathf.Abs(contactNormal.y)
                ? Vector2Int.right * (int)Mathf.Sign(contactNormal.x)
                : Vector2Int.up * (int)Mathf.Sign(contactNormal.y);

            superBounce.Trigger();
            ParticleManager.instance.Emit(1, contactPoint);
            SimplePool.Spawn(bounceJuice, contactPoint, Quaternion.LookRotation(Vector3.forward, contactNormal), false);

            rb.velocity = Vector2.Reflect(velocityBeforeCollision, roundedBounceNormal);
            // Placed one radius off the surface, so the reflected bubble doesn't start inside the
            // collider.
            transform.position = contactPoint + (Vector2)roundedBounceNormal * actualRadius;
            _isOffCourse = true;

            Audio.Switch("switch_surface", "bounce");
            Audio.Event("bub_hit_object");

            if (OnBounce != null) OnBounce(roundedBounceNormal);
            return;
        }

        AttachSilent(col, contactPoint, contactNormal);
        SimplePool.Spawn(landJuice, contactPoint, Quaternion.LookRotation(Vector3.forward, contactNormal), false);
        // Stops physics motion and gravity, because Move now positions the bubble by hand.
        SoftReset();

        Audio.Switch("switch_surface", "wall");
        Audio.Event("bub_hit_object");
        Audio.Event("bub_slide_start");
        Audio.Event("bub_fly_loop_stop");

        if (OnHitWall != null) OnHitWall();

        // A re-attach while crawling does not count as a landing.
        if (!wasAttached)
            EndAir();
    }

    private void EndAir()
    {
        if (DEBUG)
            Debug.Log("EndAir");

        _isJumping = false;
        _isOffCourse = true;
        if (OnEndAir != null) OnEndAir();
    }

    private void AttachSilent(Collider2D col, Vector2 contactPoint, Vector2 contactNormal)
    {
        if (DEBUG)
            Debug.LogFormat(col.gameObject, "Spitkiss attached to something: {0} at point {1} and normal {2}",
                col.gameObject.name, contactPoint, contactNormal);

        // Speeds are captured only when landing from the air; moving from one surface to another
        // keeps the crawl speeds.
        if (!attachedToTransform)
        {
            _slideSpeed = Vector2.Dot(velocityBeforeCollision, Vector2.up);
            _runSpeed = Mathf.Abs(Vector2.Dot(velocityBeforeCollision, Vector2.right));
        }

        attachedToTransform = col.transform;
        attachNormal = contactNormal;

        Vector2 offset = (Vector2)transform.position - contactPoint;
        // Rounds the offset from contact to centre, not the contact normal: centre (1, 2.5) and
        // contact (1, 2) give (0, 0.5) and so up.
        roundedAttachNormal = Mathf.Abs(offset.x) > Mathf.Abs(offset.y)
            ? Vector2Int.right * (int)Mathf.Sign(offset.x)
            : Vector2Int.up * (int)Mathf.Sign(offset.y);

        // Keeps the bubble 0.05 beyond its radius from the contact along that axis.
        transform.position = contactPoint + (Vector2)roundedAttachNormal * (actualRadius + 0.05f);
        _localPositionOnAttach = attachedToTransform.InverseTransformPoint(transform.position);

        // The SBlock may sit on the collider's parent instead of the collider itself.
        attachedToSBlock = attachedToTransform.GetComponent<SBlock>();
        if (!attachedToSBlock && attachedToTransform.parent)
            attachedToSBlock = attachedToTransform.parent.GetComponent<SBlock>();
        if (attachedToSBlock)
            attachedToSBlock.MarkBubbleAttach(true);

        if (OnAttach != null) OnAttach();
    }

    private void UnAttach(Vector2 hitAttachBlock)
    {
        // Calls while detached do nothing, so HideAway and Win can call it freely.
        if (!attachedToTransform) return;

        if (attachedToSBlock)
            attachedToSBlock.MarkBubbleAttach(false);

        Rigidbody2D attachedBody = attachedToTransform.GetComponent<Rigidbody2D>();
        if (attachedBody)
            attachedBody.AddForce(hitAttachBlock, ForceMode2D.Impulse);

        attachedToTransform = null;
        attachedToSBlock = null;
        // Read by OnCollisionEnter2D's short reattach filter.
        _timeOfUnattach = Time.time;

        if (OnUnattach != null) OnUnattach();

        Audio.Event("bub_slide_stop");
    }

    private void Fall()
    {
        UnAttach(Vector2.zero);
        _isOffCourse = true;
        // Keeps the slide speed as vertical velocity, so the fall continues the slide smoothly.
        rb.velocity = _slideSpeed * Vector2.up;
        rb.gravityScale = currentGravityScale;
        Audio.Event("bub_slide_fall_off");
        if (OnFall != null) OnFall();
    }

    public void Spawn(Vector2 position)
    {
        HardReset();
        _animateBubble.Fade(true);
        transform.position = position;
        isHidden = false;
        ParticleManager.instance.Emit(5, transform.position);
        Audio.Event("bub_spawn");

        // The level is reset in the play scene or else in the builder scene.
        if (InSceneLevel.instance)
            InSceneLevel.instance.levelGenerator.currentSection.ResetSection();
        else if (InSceneBuilder.instance)
            InSceneBuilder.instance.levelGenerator.currentSection.ResetSection();

        if (OnSpawn != null) OnSpawn();
    }

    private void SoftReset()
    {
        Audio.Rtpc("rtpc_bub_velocity", 0f);
        rb.angularVelocity = 0f;
        rb.velocity = Vector2.zero;
        rb.gravityScale = 0f;
        // In water gravity stays zero, so a reset doesn't undo swimming.
        if (!_isInWater)
            currentGravityScale = gravityScale;
    }

    private void HardReset()
    {
        isWinning = false;
        attachedToTransform = null;
        attachedToSBlock = null;
        totalShots = 0;
        _runDirection = 0;
        isDead = false;
        // True means no course correction until the next Jump.
        _isOffCourse = true;
        SoftReset();
    }

    public void Win(Vector2 position)
    {
        Audio.Event("bub_suck_begin");
        if (attachedToTransform)
            UnAttach(Vector2.zero);
        _animateBubble.Fade(false);
        StartCoroutine(AnimateWin(position));
    }

    private IEnumerator AnimateWin(Vector2 position)
    {
        // Setting this at once stops Update and FixedUpdate movement logic.
        isWinning = true;
        _isOffCourse = true;
        yield return null;
        SoftReset();
        // Scaled-time wait, unlike the death delay.
        yield return new WaitForSeconds(0.1f);
        BubbleParticles.instance.Emit(10, transform.position);
        HideAway();
    }

    public void HideAway()
    {
        UnAttach(Vector2.zero);
        SoftReset();
        // Moves the bubble 100 units right, out of play; isHidden then stops per-frame logic.
        transform.position = transform.position + Vector3.right * 100f;
        isHidden = true;
        if (OnHideAway != null) OnHideAway();
    }
}
