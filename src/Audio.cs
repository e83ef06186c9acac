/*
 * Static front end over the Wwise sound engine (AkSoundEngine). Awake registers the instance and
 * applies the saved music and effects volumes as RTPCs, each defaulting to 100. Events, switches
 * and RTPCs go to the instance's GameObject unless one is passed in. Calls that need the instance
 * do nothing before Awake has run.
 */
using UnityEngine;

public class Audio : MonoBehaviour
{
  static readonly bool DEBUG_EVENTS = false;
  static readonly bool DEBUG_RTPC = false;
  static readonly bool DEBUG_STATE = false;

  static Audio _instance;
  static bool _isMusicPlaying = false;

  void Awake()
  {
    _instance = this;
    Rtpc("rtpc_options_vol_music", PlayerPrefs.GetFloat("music", 100));
    Rtpc("rtpc_options_vol_sfx", PlayerPrefs.GetFloat("effects", 100));
  }

  public static void SetMusic(bool turnOn)
  {
    // Repeated calls with the same value are skipped, so ms_start and ms_stop are posted only when
    // the music state actually flips.
    if (turnOn == _isMusicPlaying) return;
    if (turnOn)
      Event("ms_start");
    else
      Event("ms_stop");

    _isMusicPlaying = turnOn;
  }
  public static void Event(string eventName)
  {
    if (!_instance) return;
    Event(eventName, _instance.gameObject);
  }

  public static void Event(string eventName, GameObject go)
  {
    if (DEBUG_EVENTS) Debug.LogFormat(go, "Event {0}", eventName);
    AkSoundEngine.PostEvent(eventName, go);
  }

  public static void Switch(string switchGroup, string switchState)
  {
    if (!_instance) return;
    Switch(switchGroup, switchState, _instance.gameObject);
  }
  public static void Switch(string switchGroup, string switchState, GameObject go)
  {
    AkSoundEngine.SetSwitch(switchGroup, switchState, go);
  }

  /// <summary>
  /// States are global, so this needs no instance and works even before Awake.
  /// </summary>
  public static void State(string stateGroup, string state)
  {
    AkSoundEngine.SetState(stateGroup, state);
    if (DEBUG_STATE) Debug.LogFormat("State {0} = {1}", stateGroup, state);
  }

  public static void Rtpc(string rtpcName, float rtpcValue)
  {
    if (!_instance) return;
    if (DEBUG_RTPC) Debug.LogFormat("RTPC {0} = {1}", rtpcName, rtpcValue);
    AkSoundEngine.SetRTPCValue(rtpcName, rtpcValue, _instance.gameObject);
  }
}
