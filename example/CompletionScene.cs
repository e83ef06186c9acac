using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Completion (opened over Base when a level is won outside story play): this run's stats
    /// against the best, the best run's gems, and where to go next.
    /// Objects: CompletionCanvas with CompletionPanel (PauseAnimation, CompletionStatsDisplay):
    /// CompletionTitle, WorldImage, Time, Realtime, Jumps, Gem1-3 (sprite GemCaptured or
    /// GemMissing), Challenge1-3, NextLevel (ReplayButton to the next level; not interactable after
    /// the last), Replay (ReplayButton), CompletionMenu (MenuButton: to the level select); labels
    /// *Label.
    /// </summary>
    public static class CompletionScene
    {
        public static void Build()
        {
            RectTransform canvas = Make.Canvas("CompletionCanvas", 5);
            PauseAnimation panel = PauseScene.Panel("CompletionPanel", canvas);
            panel.backOnDrag = false;
            Transform t = panel.transform;
            CompletionStatsDisplay stats = panel.gameObject.AddComponent<CompletionStatsDisplay>();
            stats.pauseAnimation = panel;
            stats.gemCaptured = Wire.Sprite("GemCaptured");
            stats.gemNotCaptured = Wire.Sprite("GemMissing");
            stats.worldSprites = Make.Sprites(3);
            stats.titleText = Wire.Text("CompletionTitle", t, 0, 520);
            stats.worldImage = Make.Image("WorldImage", t, 200, 200, 0, 380);
            stats.timeText = Wire.Text("Time", t, 0, 240);
            stats.realTimeText = Wire.Text("Realtime", t, 0, 160);
            stats.jumpText = Wire.Text("Jumps", t, 0, 80);
            stats.gemImages = new Image[3];
            stats.challangeImages = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                stats.gemImages[i] = Make.Image("Gem" + (i + 1), t, 100, 100, 150 * (i - 1), -40);
                stats.challangeImages[i] = Make.Image("Challenge" + (i + 1), t, 60, 60, 150 * (i - 1), -130);
            }
            ReplayButton next = PauseScene.Labelled<ReplayButton>("NextLevel", t, "NEXT LEVEL", -250);
            next.doGotoNextLevel = true;
            next.pauseAnimation = panel;
            stats.nextLevelButton = next.GetComponent<Button>();
            PauseScene.Labelled<ReplayButton>("Replay", t, "REPLAY", -400).pauseAnimation = panel;
            PauseScene.Labelled<MenuButton>("CompletionMenu", t, "MENU", -550).levelSelectScene = Assets.Scene("LevelSelect");
        }
    }
}
