/*
 * Draws a three-point trail behind the bubble. Point 0 is at the bubble, point 2 is this object
 * chasing it, and point 1 is either their midpoint or a fixed bend left where the bubble hit a
 * wall or corner. Static events on Bubble and ShotManager drive everything; they are subscribed in
 * Awake and removed in OnDestroy. HandleMove runs after each bubble move, while shot start,
 * bounce, end of flight and hide-away collapse all points onto the bubble. Regaining shots flashes
 * the line white and back to its original color.
 */
using UnityEngine;
using DG.Tweening;

public class BubbleTrail : MonoBehaviour {

  //***** - SERIALIZED - *****//

  public float lerpSpeed;
  public float bendLerpSpeed;
  public float slideLerpSpeed;
  /// <summary>
  /// Distance the tail target and the bend point are pushed into the wall, opposite attachNormal.
  /// </summary>
  public float stickToWallness;
  /// <summary>
  /// The same kind of offset, applied only to the head point while attached.
  /// </summary>
  public float frontStickToWallness;
  public float blinkTime;
  public Transform target;

  [Header("References")]
  public ParticleSystem childParticleSystem;
  public LineRenderer trailOutline;

  //***** - NON-SERIALIZED - *****//

  private LineRenderer _lineRenderer;
  private Vector3[] _positions;
  private Vector3 _targetPosition;
  private bool _hasBend;
  /// <summary>
  /// Fixed while _hasBend is set, and cleared once the tail comes within 0.1 of it.
  /// </summary>
  private Vector2 _bendPosition;
  private Color _orgColor;

  //***** - METHODS - *****//

  void Awake () {
    _lineRenderer = GetComponent<LineRenderer> ();
    _positions = new Vector3[3];
    _orgColor = _lineRenderer.startColor;
    Bubble.OnStartShot += HandleStartShot;
    Bubble.OnHitWall += HandleHitWall;
    Bubble.OnEndAir += HandleEndAir;
    Bubble.OnAfterMove += HandleMove;
    Bubble.OnBounce += HandleBounce;
    Bubble.OnHideAway += ResetMe;
    Bubble.OnCorner += HandleCorner;
    ShotManager.OnRegainShots += HandleRegainShots;
  }

  void OnDestroy () {
    Bubble.OnStartShot -= HandleStartShot;
    Bubble.OnHitWall -= HandleHitWall;
    Bubble.OnEndAir -= HandleEndAir;
    Bubble.OnAfterMove -= HandleMove;
    Bubble.OnBounce -= HandleBounce;
    Bubble.OnHideAway -= ResetMe;
    Bubble.OnCorner -= HandleCorner;
    ShotManager.OnRegainShots -= HandleRegainShots;
  }

  void HandleStartShot (Vector2 hit) {
    ResetMe ();
  }

  void HandleHitWall () {
    DoBend ();
  }

  void HandleBounce (Vector2 normal) {
    ResetMe ();
  }

  void HandleCorner () {
    DoBend ();
  }

  void HandleEndAir () {
    ResetMe ();
  }

  void HandleRegainShots () {
    // SetUpdate(false) runs the flash on scaled game time.
    _lineRenderer.DOColor (new Color2 (Color.white, Color.white), new Color2 (_orgColor, _orgColor), blinkTime).SetUpdate (false);
  }

  void ResetMe () {
    _hasBend = false;
    transform.position = target.transform.position;
    _positions [0] = target.transform.position;
    _positions [1] = target.transform.position;
    _positions [2] = target.transform.position;
    _lineRenderer.SetPositions (_positions);
    trailOutline.SetPositions (_positions);
  }

  void DoBend () {
    _hasBend = true;
    // Uses the target from the last HandleMove, so the bend marks where the tail was heading when
    // the wall or corner was reached.
    _bendPosition = _targetPosition - (Vector3)Bubble.instance.attachNormal * stickToWallness;
  }

  void HandleMove () {
    if (_hasBend) {
      _targetPosition = _bendPosition;
    } else {
      _targetPosition = Bubble.instance.attachedToTransform ? target.transform.position - (Vector3)Bubble.instance.attachNormal * stickToWallness : target.transform.position;
    }
    Vector3 toTarget = _targetPosition - transform.position;
    var magn = toTarget.magnitude;
    var dir = toTarget / magn;
    // Once the tail is within 0.1 of the bend point the bend is dropped, and the next move follows
    // the bubble again.
    if (magn < 0.1f) {
      _hasBend = false;
    }
    // Gaps over 6 units, or slippery surfaces, snap the tail straight to its target instead of
    // easing.
    if (magn > 6f || Bubble.instance.isSlippery) {
      transform.position = _targetPosition;
    } else {
      // Each call moves a fraction speed*timeScale of the remaining gap, e.g. speed 0.2 at time
      // scale 0.5 closes 10%. Non-sticky blocks swap in bendLerpSpeed or slideLerpSpeed.
      var speed = lerpSpeed;
      if (Bubble.instance.attachedToTransform && Bubble.instance.attachedToSBlock && !Bubble.instance.attachedToSBlock.isSticky) {
        if (_hasBend) {
          speed = bendLerpSpeed;
        } else {
          speed = slideLerpSpeed;
        }
      }
      transform.position = Vector2.Lerp (transform.position, _targetPosition, speed * ShotTimeManager.instance.currentTimeScale);
    }
    if (Bubble.instance.attachedToTransform) {
      _positions [0] = target.position - (Vector3)Bubble.instance.attachNormal * frontStickToWallness;
    } else {
      _positions [0] = target.position;
    }
    if (_hasBend) {
      _positions [1] = _bendPosition;
    } else {
      // Without a bend the middle point is the midpoint, so the line stays straight.
      _positions [1] = (target.position + transform.position) / 2;
    }
    _positions [2] = transform.position;
    _lineRenderer.SetPositions (_positions);
    trailOutline.SetPositions (_positions);
    // The child system follows the tail target and emits 2 particles per second only while
    // attached.
    childParticleSystem.transform.position = _targetPosition;
    ParticleSystem.EmissionModule em = childParticleSystem.emission;
    em.rateOverTime = Bubble.instance.attachedToTransform ? 2f : 0;
  }

}
