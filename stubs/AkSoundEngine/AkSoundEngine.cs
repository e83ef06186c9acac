// Stand-in for the Wwise sound engine (a device, not rebuilt): prints each event, switch and state
// the game sends, and each RTPC value that changed on its game object, so the sound is visible.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class AkSoundEngine
{
    static readonly Dictionary<(GameObject, string), float> _rtpcValues = new Dictionary<(GameObject, string), float>();
    static uint _playingId;

    /// <summary>
    /// Returns the new playing id.
    /// </summary>
    public static uint PostEvent(string eventName, GameObject go)
    {
        Console.WriteLine("[sound] event " + eventName);
        return ++_playingId;
    }

    public static void SetSwitch(string group, string state, GameObject go)
    {
        Console.WriteLine("[sound] switch " + group + " = " + state);
    }

    public static void SetState(string group, string state)
    {
        Console.WriteLine("[sound] state " + group + " = " + state);
    }

    /// <summary>
    /// Values are kept per game object, as the engine does; a value equal to the last one is not
    /// printed.
    /// </summary>
    public static void SetRTPCValue(string name, float value, GameObject go)
    {
        if (_rtpcValues.TryGetValue((go, name), out float last) && last == value)
            return;
        _rtpcValues[(go, name)] = value;
        Console.WriteLine("[sound] rtpc " + name + " = " + value.ToString("0.##", CultureInfo.InvariantCulture));
    }
}
