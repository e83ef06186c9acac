/*
 * Moves a thumb image along the current shot direction, mirrored when invert is 1, and eases its
 * scale toward touchScale while a shot is in progress. When no shot is in progress it relaxes to
 * an idle state. While enabled it listens to ShotManager.OnWrongTap and blinks in response.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Thumb : MonoBehaviour {
    public float blinkTime;
    public bool hideWhenNotShooting;
    public float touchScale;

    Image _image;

    public float followAmount = 1.0f;

    void Awake () {
        _image = GetComponent<Image> ();
    }

    void OnEnable () {
        ShotManager.OnWrongTap += Animate;
    }
    
    /// <summary>
    /// Unsubscribing from the static event stops a disabled thumb from being called.
    /// </summary>
    void OnDisable () {
        ShotManager.OnWrongTap -= Animate;
    }

    void Update () {
        if (ShotManager.instance.isShooting) {
            transform.localPosition = ShotManager.instance.currentDirection * followAmount * (ShotManager.instance.invert == 1 ? -1 : 1);

            transform.localScale = Vector3.Lerp (transform.localScale, Vector3.one * touchScale, 0.1f);
        } else {
            // Idle breathing: the scale swings 1 ± 0.05 with a period of π seconds. At Time.time ≈
            // 0.785 the sine is 1, so the target is 1.05.
            Vector3 targetScale = Vector3.one * (1f + Mathf.Sin (Time.time * 2f) * 0.05f);
            transform.localScale = Vector3.Lerp (transform.localScale, targetScale, 0.1f);

            if (hideWhenNotShooting) {
                transform.localPosition = Vector2.one * -9999;
            } else {
                transform.localPosition = Vector2.Lerp (transform.localPosition, Vector2.zero, 0.2f);
            }
        }
    }

    void Animate () {
        StartCoroutine (AnimateCr ());
    }

    /// <summary>
    /// Three off/on blinks spread over six waits of blinkTime. WaitForSeconds uses scaled time, so
    /// a zero timeScale stalls the blink.
    /// </summary>
    IEnumerator AnimateCr () {
        _image.enabled = false;
        yield return new WaitForSeconds (blinkTime);
        _image.enabled = true;
        yield return new WaitForSeconds (blinkTime);
        _image.enabled = false;
        yield return new WaitForSeconds (blinkTime);
        _image.enabled = true;
        yield return new WaitForSeconds (blinkTime);
        _image.enabled = false;
        yield return new WaitForSeconds (blinkTime);
        _image.enabled = true;
        yield return new WaitForSeconds (blinkTime);
    }
}
