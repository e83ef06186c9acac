/*
 * Shows or hides the base level scene by toggling its listed objects at once, returning no
 * coroutine to wait for.
 */
using UnityEngine;
using DG.Tweening;

public class InSceneLevelBase : InScene {

  //***** - SERIALIZED - *****//

  public GameObject[] objectsToEnable;

  //***** - METHODS - *****//

  public override Coroutine SetVisibility (bool setVisible) {
  
    foreach (var o in objectsToEnable) {
      o.SetActive (setVisible);
    }

    return null;

  }

}
