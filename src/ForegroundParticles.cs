/*
 * Global particle emitter registered as ForegroundParticles.instance on Awake.
 */
using UnityEngine;

public class ForegroundParticles : ParticleManager {

  public static ForegroundParticles instance;

  void Awake () {
    instance = this;
  }

}
