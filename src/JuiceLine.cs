/*
 * Caches the attached LineRenderer on Awake and exposes a DoJuice call.
 */
using UnityEngine;
using DG.Tweening;

public class JuiceLine : MonoBehaviour {

  //***** - NON-SERIALIZED - *****//

  private LineRenderer _lineRenderer;

  //***** - METHODS - *****//

  void Awake () {
    _lineRenderer = GetComponent<LineRenderer> ();
  }

  public void DoJuice () {
  }

}
