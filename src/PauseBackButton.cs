/*
 * Click pulses the button with an unscaled punch-scale, waits for the pause panel to slide out,
 * then goes back through SceneLoader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PauseBackButton : MonoBehaviour {
    public PauseAnimation pauseAnimation;

    public void Click () {
        StartCoroutine (ClickCr ());
    }

    IEnumerator ClickCr () {
        transform.DOPunchScale (-0.1f * Vector3.one, 0.2f, 3, 0f).SetUpdate (true);

        yield return pauseAnimation.AnimateOutCr ();

        SceneLoader.instance.Back (false);
    }
}
