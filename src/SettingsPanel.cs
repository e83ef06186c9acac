/*
 * Binds the music and effects sliders, their mute buttons and the invert toggle to the PlayerPrefs
 * keys music, effects and invert, and sends volume changes to audio RTPCs. OnEnable loads the
 * stored values and attaches listeners. OnDisable detaches them, so re-enabling the panel never
 * stacks duplicate handlers. The mute buttons work only by setting slider values, which are then
 * persisted and applied through the slider handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : MonoBehaviour {
    public Slider musicSlider;
    public Slider effectsSlider;
    public Button musicButton;
    public Button effectsButton;
    public Toggle invertToggle;

    public Button backButton;

    float _savedMusicValue = 80f;
    float _savedEffectsValue = 80f;

    void OnEnable () {
        musicSlider.enabled = true;
        effectsSlider.enabled = true;

        musicSlider.value = PlayerPrefs.GetFloat ("music", 100f);
        effectsSlider.value = PlayerPrefs.GetFloat ("effects", 100f);

        // Listeners are attached after the slider values are loaded, so loading neither writes the
        // prefs back nor sends RTPCs.
        musicSlider.onValueChanged.AddListener (HandleChangeMusic);
        effectsSlider.onValueChanged.AddListener (HandleChangeEffects);

        musicButton.onClick.AddListener (HandleMusicButton);
        effectsButton.onClick.AddListener (HandleEffectsButton);

        // This listener is attached before isOn is set. If the stored value differs from the
        // toggle's current state, HandleInvertToggle runs, playing the sound and rewriting the
        // pref.
        invertToggle.onValueChanged.AddListener (HandleInvertToggle);
        invertToggle.isOn = 1 == PlayerPrefs.GetInt ("invert", 0);

        if (backButton) {
            backButton.interactable = ProgressLoaderSaver.GetLevelProgress (new LevelInfo(1, 0)).levelStats.isCompleted;
        }
    }

    void OnDisable () {
        musicSlider.onValueChanged.RemoveListener (HandleChangeMusic);
        effectsSlider.onValueChanged.RemoveListener (HandleChangeEffects);
        musicButton.onClick.RemoveListener (HandleMusicButton);
        effectsButton.onClick.RemoveListener (HandleEffectsButton);
        invertToggle.onValueChanged.RemoveListener (HandleInvertToggle);
    }

    void HandleChangeMusic (float a) {
        PlayerPrefs.SetFloat ("music", musicSlider.value);

        Audio.Rtpc ("rtpc_options_vol_music", musicSlider.value);
    }

    void HandleChangeEffects (float a) {
        PlayerPrefs.SetFloat ("effects", effectsSlider.value);

        Audio.Rtpc ("rtpc_options_vol_sfx", effectsSlider.value);
    }

    /// <summary>
    /// Toggles mute. For example, 65 is saved and the slider drops to 0; pressing again restores
    /// 65. The saved value lives only in this instance and starts at 80.
    /// </summary>
    void HandleMusicButton () {
        if (musicSlider.value > 0f) {
            _savedMusicValue = musicSlider.value;

            musicSlider.value = 0f;
        } else {
            musicSlider.value = _savedMusicValue;
        }
    }

    void HandleEffectsButton () {
        if (effectsSlider.value > 0f) {
            _savedEffectsValue = effectsSlider.value;

            effectsSlider.value = 0f;
        } else {
            effectsSlider.value = _savedEffectsValue;
        }
    }

    void HandleInvertToggle (bool isOn) {
        Audio.Event ("ui_bird");
        
        SetInvert (isOn);
    }

    /// <summary>
    /// Static, so it can be called without a panel. The pref is always written; ShotManager is
    /// updated only when an instance exists.
    /// </summary>
    public static void SetInvert (bool setOn) {
        PlayerPrefs.SetInt ("invert", setOn ? 1 : 0);

        if (ShotManager.instance) {
            ShotManager.instance.invert = setOn ? 1 : 0;
        }
    }

    public void ResetProgress () {
        ProgressLoaderSaver.ResetProgress ();
    }

    public void UnlockAll () {
        ProgressLoaderSaver.UnlockAll ();
    }
}
