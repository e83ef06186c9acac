/*
 * Collects stats for the current attempt from Bubble and Gem events. Each spawn starts a fresh
 * LevelStats and clock, each shot adds a jump, and each gem pickup flags its id. CompleteLevel
 * adds game time and real time since the last spawn, passes the stats to ProgressLoaderSaver, and
 * returns its result, logging both while DEBUG is set.
 */
using UnityEngine;

public class StatsRecorder : MonoBehaviour {

  //***** - STATIC - *****//

  static readonly bool DEBUG = true;

  /// <summary>
  /// Static so other code can read the latest attempt. It is replaced on every spawn and is null
  /// before the first one.
  /// </summary>
  public static LevelStats currentStats;

  //***** - SERIALIZED - *****//

  //***** - NON-SERIALIZED - *****//

  private float _spawnTime;
  private float _spawnRealTime;

  //***** - METHODS - *****//

  void OnEnable(){
    Bubble.OnStartShot += HandleJump;
    Bubble.OnSpawn += HandleSpawn;
    Gem.OnPickup += HandlePickupGem;
  }

  void OnDisable(){
    Bubble.OnStartShot -= HandleJump;
    Bubble.OnSpawn -= HandleSpawn;
    Gem.OnPickup -= HandlePickupGem;
  }

  void HandleSpawn () {
    currentStats = new LevelStats (true);
    currentStats.isCompleted = true;
    currentStats.jumps = 0;
    _spawnTime = Time.time;
    _spawnRealTime = Time.unscaledTime;
  }

  void HandleJump (Vector2 hit) {
    currentStats.jumps++;
  }

  void HandlePickupGem (int id) {
    // The id is used directly as an index into the gems array.
    currentStats.gems [id] = true;
  }

  public LevelStats CompleteLevel () {
    // Time is measured from the last spawn, so deaths and respawns restart the clock.
    currentStats.time = Time.time - _spawnTime;
    currentStats.realtime = Time.unscaledTime - _spawnRealTime;
    if (DEBUG) {
      Debug.LogFormat ("Recorded Stats\nTime {0}\nRealtime {1}\nJumps {2}\nGems {3}", currentStats.time, currentStats.realtime, currentStats.jumps, currentStats.gems);
    }
    // The challenge flag is true only in challenge play.
    LevelStats completedStats = ProgressLoaderSaver.CompleteLevel (CurrentLevel.levelInfo, currentStats, CurrentLevel.playType == PlayType.challenge);
    if (DEBUG) {
      Debug.LogFormat ("Updated Stats\nTime {0}\nRealtime {1}\nJumps {2}\nGems {3}", completedStats.time, completedStats.realtime, completedStats.jumps, completedStats.gems);
    }
    return completedStats;
  }

}
