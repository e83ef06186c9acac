/*
 * Particle emitter with two modes: a full 360-degree burst at the original start speed, or a
 * 90-degree cone turned by a given rotation with an optional speed range. Start caches the shape
 * module and the original speed curve. Each Emit restores or overrides them before calling the
 * base Emit.
 */
using UnityEngine;

public class BubbleParticles : ParticleManager {

  public static BubbleParticles instance;

  private ParticleSystem.ShapeModule _shape;
  private ParticleSystem.MinMaxCurve _orgSpeedCurve;

  void Awake () {
    instance = this;
  }

  void Start () {
    // Relies on the base OnEnable having already fetched _particleSystem, which Unity runs before
    // Start.
    _shape = _particleSystem.shape;
    _main = _particleSystem.main;
    _orgSpeedCurve = _main.startSpeed;
  }

  public void Emit (int count, Vector2 position) {
    _main.startSpeed = _orgSpeedCurve;
    _shape.arc = 360;
    _shape.rotation = Vector3.zero;
    base.Emit (count, position);
  }

  public void Emit (int count, Vector2 position, Vector3 rotation, float speed = -1, float speedSpread = .5f) {
    if (speed < 0) {
      // A negative speed keeps the original range, rebuilt from its constant min and max.
      _main.startSpeed = new ParticleSystem.MinMaxCurve (_orgSpeedCurve.constantMin, _orgSpeedCurve.constantMax);
    } else {
      // Speed 10 with spread .5 gives a random start speed between 5 and 15.
      _main.startSpeed = new ParticleSystem.MinMaxCurve (speed - speed * speedSpread, speed + speed * speedSpread);
    }
    _shape.rotation = rotation;
    _shape.arc = 90;
    base.Emit (count, position);
  }

}
