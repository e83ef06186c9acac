/*
 * Global particle emitter registered as SparkleParticles.instance on Awake.
 */
using UnityEngine;

public class SparkleParticles : ParticleManager {

  public static SparkleParticles instance;

  void Awake () {
    instance = this;
  }

}
