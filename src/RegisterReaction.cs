/*
 * Fades a sprite in when registerTrajectory raises OnRegister and out on OnDeregister, on unscaled
 * time. Awake stores the sprite's authored alpha as the fade-in target and starts it transparent.
 * The renderer is disabled while hidden and re-enabled before fading in.
 */
using UnityEngine;
using DG.Tweening;

public class RegisterReaction : MonoBehaviour {

  //***** - SERIALIZED - *****//

  [Header("References")]
  public RegisterTrajectory registerTrajectory;
  public SpriteRenderer spriteRenderer;

  public float fadeTime = .03f;

  //***** - NON-SERIALIZED - *****//

  private float _startAlpha;
  private Color _clearColor;


  //***** - METHODS - *****//

  void Awake () {
    _clearColor = spriteRenderer.color;
    _startAlpha = _clearColor.a;
    _clearColor.a = 0;
    spriteRenderer.color = _clearColor;
  }

  void OnEnable () {
    spriteRenderer.enabled = false;
    registerTrajectory.OnRegister += HandleRegister;
    registerTrajectory.OnDeregister += HandleDeregister;
  }

  void OnDisable () {
    registerTrajectory.OnRegister -= HandleRegister;
    registerTrajectory.OnDeregister -= HandleDeregister;
  }

  void HandleRegister () {
    // Killing the running fade first keeps a late fade-out OnComplete from disabling the sprite
    // after it has reappeared.
    spriteRenderer.DOKill ();
    spriteRenderer.enabled = true;
    spriteRenderer.DOFade (_startAlpha, fadeTime).SetUpdate(true);
  }

  void HandleDeregister () {
    spriteRenderer.DOKill ();
    spriteRenderer.DOFade (0, fadeTime).SetUpdate(true).OnComplete (() => {
      spriteRenderer.enabled = false;
    });
  }

}
