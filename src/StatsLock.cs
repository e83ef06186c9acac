/*
 * Click wobbles the lock image with a 30-degree punch and plays a locked sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class StatsLock : MonoBehaviour {

	public Transform lockImageTransform;

	public void Click() {
		lockImageTransform.DOPunchRotation(30f * Vector3.forward, 0.5f);
		Audio.Event("ui_lock_locked");
	}
}
