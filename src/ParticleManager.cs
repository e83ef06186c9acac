/*
 * Base emitter shared by the particle singletons. It moves itself to the requested position and
 * calls Emit on its ParticleSystem, optionally tinting the start color or dripping extra single
 * particles over time. OnEnable fetches the system and its main module, which subclasses read
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleManager : MonoBehaviour {

  public static ParticleManager instance;

  //***** - NON-SERIALIZED - *****//

  protected ParticleSystem _particleSystem;
  protected ParticleSystem.MainModule _main;

  //***** - METHODS - *****//

  void Awake () {
    instance = this;
  }

  void OnEnable () {
    _particleSystem = GetComponent<ParticleSystem> ();
    _main = _particleSystem.main;
  }

  /// <summary>
  /// Emits count at once and, when overTime is positive, also starts a coroutine that adds roughly
  /// count more one by one.
  /// </summary>
  public void EmitNoColor (int count, Vector2 position, float overTime, Quaternion quat = default (Quaternion)) {
    transform.position = position;
    transform.rotation = quat;
    if (overTime > 0f) {
      StartCoroutine (EmitOverTime (count, overTime));
    }
    _particleSystem.Emit (count);
  }
  IEnumerator EmitOverTime (int count, float overTime) {
    float interval = 0;
    float t = 0;
    while (t < overTime) {
      interval += Time.deltaTime;
      // Emits one particle each time more than overTime/count seconds have built up, e.g. count 10
      // over 2 s gives one about every 0.2 s.
      if (interval > overTime / count) {
        _particleSystem.Emit (1);
        interval = 0;
      }
      yield return null;
      t += Time.deltaTime;
    }
  }

  public void Emit (int count, Vector2 position) {
    Emit (count, position, Color.white);
  }

  public void Emit (int count, Vector2 position, Color color) {
    // The start color stays on the main module until the next colored Emit, and EmitNoColor keeps
    // whatever was set last.
    _main.startColor = color;
    transform.position = position;
    _particleSystem.Emit (count);
  }

  public void Clear () {
    _particleSystem.Clear ();
  }

}
