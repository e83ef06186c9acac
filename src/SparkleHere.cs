/*
 * Emits one sparkle at a random point within sparkleRadius of this object every sparkleTime
 * seconds. The first sparkle is delayed by up to one extra sparkleTime so objects don't sparkle in
 * step.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SparkleHere : MonoBehaviour {

  public float sparkleRadius;
  public float sparkleTime;

  float _lastSparkleTime;

  void OnEnable () {
    _lastSparkleTime = Time.time + Random.value * sparkleTime;
  }

  void Update () {
    if (Time.time - _lastSparkleTime > sparkleTime) {
      SparkleParticles.instance.Emit (1, transform.position + (Vector3)UnityEngine.Random.insideUnitCircle * sparkleRadius);
      _lastSparkleTime = Time.time;
    }
  }

}
