using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Pause (opened over Base by the Hud's PauseButton): a panel sliding in from the top; an
    /// upward drag on it, PauseBack or the background closes it.
    /// Objects: PauseCanvas with PauseBg (BgButton, full screen) and PausePanel (PauseAnimation):
    /// PauseTitle (the level's number), Restart (ReplayButton: the bubble respawns), PauseBack
    /// (PauseBackButton), PauseMenu (MenuButton: to the level select), PauseSettings (SceneButton:
    /// Settings); labels *Label.
    /// </summary>
    public static class PauseScene
    {
        public static void Build()
        {
            RectTransform canvas = Make.Canvas("PauseCanvas", 5);
            BgButton bg = Make.Button<BgButton>("PauseBg", canvas, Screen.width, Screen.height);
            bg.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
            PauseAnimation panel = bg.pauseAnimation = Panel("PausePanel", canvas);
            Transform t = panel.transform;

            Text title = Wire.Text("PauseTitle", t, 0, 450);
            title.gameObject.AddComponent<PauseTitle>();
            title.gameObject.AddComponent<I2.Loc.Localize>().Term = "PAUSE TITLE";
            ReplayButton restart = Labelled<ReplayButton>("Restart", t, "REPLAY", 250);
            restart.pauseAnimation = panel;
            Labelled<PauseBackButton>("PauseBack", t, "BACK", 90).pauseAnimation = panel;
            Labelled<MenuButton>("PauseMenu", t, "MENU", -70).levelSelectScene = Assets.Scene("LevelSelect");
            Labelled<SceneButton>("PauseSettings", t, "SETTINGS", -230).gotoScene = Assets.Scene("Settings");
        }

        /// <summary>
        /// A panel that slides down into place from above the screen.
        /// </summary>
        public static PauseAnimation Panel(string name, Transform canvas)
        {
            PauseAnimation panel = Make.Image(name, canvas, 800, 1200).gameObject.AddComponent<PauseAnimation>();
            panel.hideY = Screen.height;
            panel.animateInDuration = 0.3f;
            panel.animatInEase = Ease.OutBack;
            panel.animateOutDuration = 0.2f;
            panel.animatOutEase = Ease.InBack;
            return panel;
        }

        /// <summary>
        /// A Button&lt;T&gt; at height y with a localized label NAME+"Label".
        /// </summary>
        public static T Labelled<T>(string name, Transform parent, string term, float y) where T : Component
        {
            T button = Make.Button<T>(name, parent, 400, 120, 0, y);
            Make.Text(name + "Label", button.transform, "", term);
            return button;
        }
    }
}
