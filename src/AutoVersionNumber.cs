/*
 * At Awake, sets this object's Text to V plus the application version.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoVersionNumber : MonoBehaviour {
    private Text _text;

    private void Awake() {
        _text = GetComponent<Text>();
        _text.text = "V" + Application.version;
    }
}
