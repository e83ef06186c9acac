/*
 * Global particle emitter registered as LoveParticles.instance on Awake.
 */
using UnityEngine;

public class LoveParticles : ParticleManager {

  public static LoveParticles instance;

  void Awake () {
    instance = this;
  }

}
