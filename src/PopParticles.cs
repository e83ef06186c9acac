/*
 * Global particle emitter registered as PopParticles.instance on Awake.
 */
using UnityEngine;

public class PopParticles : ParticleManager {

  public static PopParticles instance;

  void Awake () {
    instance = this;
  }

}
