/*
 * Fades a CanvasGroup in when a Bubble spawns and out when WinZone raises its pre-win event,
 * switching interactable along with it. The group starts fully transparent. The game events are
 * heard only while the object is enabled, and disabling kills running fades and resets alpha to 0.
 * A developer hide flag from DeveloperMode.OnHideUI blocks every fade method and sets alpha
 * straight to 0 or 1.
 */
using DG.Tweening;
using UnityEngine;

public class HideOnZoom : MonoBehaviour {
	CanvasGroup _canvasGroup;
	bool _isDevDisabled;

	void Awake()
	{
		_canvasGroup = GetComponent<CanvasGroup>();
		_canvasGroup.alpha = 0;

		// Subscribed in Awake and removed only on destroy, so the developer hide toggle still
		// reaches this object while it is disabled.
		DeveloperMode.OnHideUI += HandleHideUi;
	}

	void OnDestroy() {
		DeveloperMode.OnHideUI -= HandleHideUi;
	}

	void OnEnable() {
		WinZone.OnPreWinLevel += FadeOut;
		Bubble.OnSpawn += FadeIn;
	}

	void OnDisable() {
		WinZone.OnPreWinLevel -= FadeOut;
		Bubble.OnSpawn -= FadeIn;

		_canvasGroup.DOKill();
		_canvasGroup.alpha = 0;
	}

	void FadeIn() {
		if (_isDevDisabled) {
			return;
		}

		_canvasGroup.interactable = true;
		_canvasGroup.DOFade(1, .2f);
	}

	void FadeInInstant() {
		if (_isDevDisabled) {
			return;
		}

		_canvasGroup.interactable = true;
		_canvasGroup.alpha = 1;
	}

	void FadeOut() {
		if (_isDevDisabled) {
			return;
		}

		_canvasGroup.interactable = false;
		_canvasGroup.DOFade(0, .2f);
	}

	void FadeOutInstant() {
		if (_isDevDisabled) {
			return;
		}

		_canvasGroup.interactable = false;
		_canvasGroup.alpha = 0;
	}
	
	void HandleHideUi(bool doHide) {
		_isDevDisabled = doHide;
		_canvasGroup.alpha = doHide ? 0 : 1;
	}
}
