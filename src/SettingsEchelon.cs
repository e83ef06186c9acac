/*
 * Settings echelon that slides its panel vertically with the transition and plays a sound and
 * sends a screen event when it becomes active.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class SettingsEchelon : Echelon {
    [Header("References")]
    public RectTransform panelTransform;
	
    private Vector2 _startPosition;

    // Use this for initialization
    private void Awake() {
        _startPosition = panelTransform.anchoredPosition;
    }
	
    void Start() {
	    
    }
	
    public override void SetTransition(float newTransition) {
        base.SetTransition(newTransition);
	    var position = panelTransform.anchoredPosition;
	    // Mathf.Lerp clamps its factor, so |transition| 0.5 puts the panel halfway to disappearY
	    // and anything from 1 upward holds it there.
	    position.y = Mathf.Lerp(_startPosition.y, disappearY, Mathf.Abs(newTransition));
	    panelTransform.anchoredPosition = position;
    }

    public override void Activate(bool setActive) {
        base.Activate(setActive);
        // Checked after base.Activate runs, so it sees whatever isActive that call leaves.
        if (isActive) {
            Audio.Event("ui_select_options");
            AnalyticsManager.instance.ScreenEvent("settings");
        }
    }

    public float disappearY;

    IEnumerator AppearCr() {
        // Tweens back to the position captured in Awake over 0.4 s with an overshoot ease.
        panelTransform.DOAnchorPosY(_startPosition.y, 0.4f).SetEase(Ease.OutBack);
        yield return null;
    }
    IEnumerator DisappearCr() {
        panelTransform.DOAnchorPosY(disappearY, 0.4f).SetEase(Ease.InBack);
        yield return null;
    }
}
