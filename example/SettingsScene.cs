using UnityEngine;

namespace Example
{
    /// <summary>
    /// Settings (opened over Pause): the settings panel and a back button.
    /// Objects: Settings (InSceneSettings), SettingsCanvas with the panel of Panel (below) and
    /// SettingsBack (BackButton; not the panel's backButton, so it works before 1-0 is completed).
    /// </summary>
    public static class SettingsScene
    {
        public static void Build()
        {
            InSceneSettings settings = Make.Add<InSceneSettings>("Settings");
            RectTransform canvas = Make.Canvas("SettingsCanvas", 10);
            settings.canvas = canvas.gameObject;
            Panel(canvas);
            Make.Text("SettingsBackLabel", Make.Button<BackButton>("SettingsBack", canvas, 200, 100, 0, -800).transform, "Back", "BACK");
        }

        /// <summary>
        /// The settings panel (also the menu's settings page). Objects: SettingsPanel with
        /// SettingsTitle, MusicLabel, MusicSlider and MusicMute, EffectsLabel, EffectsSlider and
        /// EffectsMute (volumes 0-100), InvertLabel and Invert (toggle), LanguageLabel, English and
        /// Spanish (ChooseLanguageButton), ResetProgress, UnlockAll (with labels *Label).
        /// </summary>
        public static SettingsPanel Panel(Transform parent)
        {
            SettingsPanel panel = Make.Ui("SettingsPanel", parent, 900, 1400).gameObject.AddComponent<SettingsPanel>();
            Transform t = panel.transform;
            Make.Text("SettingsTitle", t, "Settings", "SETTINGS");
            Make.Text("MusicLabel", t, "Music", "MUSIC");
            panel.musicSlider = Make.Slider("MusicSlider", t, 0, 100, 100);
            panel.musicButton = Make.Button("MusicMute", t, null);
            Make.Text("EffectsLabel", t, "Effects", "EFFECTS");
            panel.effectsSlider = Make.Slider("EffectsSlider", t, 0, 100, 100);
            panel.effectsButton = Make.Button("EffectsMute", t, null);
            Make.Text("InvertLabel", t, "Invert controls", "INVERT CONTROLS");
            panel.invertToggle = Make.Toggle("Invert", t, null);
            Make.Text("LanguageLabel", t, "Language", "LANGUAGE");
            Make.Button<ChooseLanguageButton>("English", t).language = "English";
            Make.Button<ChooseLanguageButton>("Spanish", t).language = "Spanish";
            Make.Text("ResetProgressLabel", Make.Button("ResetProgress", t, panel.ResetProgress).transform, "Reset progress", "RESET PROGRESS");
            Make.Text("UnlockAllLabel", Make.Button("UnlockAll", t, panel.UnlockAll).transform, "Unlock all", "UNLOCK ALL");
            return panel;
        }
    }
}
