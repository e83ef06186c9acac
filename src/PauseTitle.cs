/*
 * Each time it is enabled, shows the current level as the pause title, counted from one; levelNum
 * 0 reads LEVEL 1 PAUSE.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseTitle : MonoBehaviour {
    Text _text;
    
    void Awake () {
        _text = GetComponent<Text> ();
    }

    void OnEnable () {
        _text.text = "LEVEL " + (CurrentLevel.levelInfo.levelNum + 1) + " PAUSE";
    }
}
