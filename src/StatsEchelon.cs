/*
 * Stats echelon that tweens individualArea's anchorMin.y to 0 when active and to 1 when inactive
 * over 0.15 s, starting at 1 from Awake, with sound, analytics and a punch.
 */
using DG.Tweening;
using UnityEngine;

public class StatsEchelon : Echelon {
	public RectTransform individualArea;
	
	private void Awake() {
		individualArea.anchorMin = new Vector2(0, 1);
	}
	
	public override void Activate(bool setActive) {
		base.Activate(setActive);
		individualArea.DOAnchorMin(new Vector2(0, setActive ? 0 : 1), 0.15f);
		if (setActive) {
			AnalyticsManager.instance.ScreenEvent("stats");
			Audio.Event("ui_select_progress");
			transform.DOPunchScale(new Vector3(-0.03f, 0.03f), 0.2f);
		}
	}
}
