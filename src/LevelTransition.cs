/*
 * Singleton that shows or hides a transition object by scale. Activating sets every axis to
 * maxScale, and deactivating collapses it to zero.
 */
using UnityEngine;
using DG.Tweening;

public class LevelTransition : MonoBehaviour {

  //***** - STATIC - *****//

  public static LevelTransition instance;

  //***** - SERIALIZED - *****//

  public float maxScale;

  //***** - METHODS - *****//

  void Awake () {
    instance = this;
  }

  public void ActivateTransition (bool isActivate) {
    if (isActivate) {
      transform.localScale = maxScale * Vector3.one;
    } else {
      transform.localScale = maxScale * Vector3.zero;
    }
  }

}
