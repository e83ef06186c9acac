/*
 * Emits single pop particles at this object's position on a repeating cooldown, with random
 * offsets so spawners fall out of step.
 */
using UnityEngine;

public class PopParticleSpawner : MonoBehaviour {

  public float cooldown;
  public float cooldownRandomness;

  float _lastTime;

  void OnEnable () {
    _lastTime = Time.time + Random.value * cooldown;
  }

  void Update () {
    if (Time.time - _lastTime > cooldown) {
      PopParticles.instance.Emit (1, transform.position);
      // Pushing _lastTime into the future means the next pop waits cooldown plus up to
      // cooldownRandomness.
      _lastTime = Time.time + Random.value * cooldownRandomness;
    }
  }

}
