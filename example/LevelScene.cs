using DG.Tweening;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Level: builds the current level, plays its comic and tutorial and moves on when it is won
    /// (Base is loaded on top for the play objects).
    /// Objects: Level (InSceneLevel), LevelGenerator (Blocks), TutorialManager, ComicLoader,
    /// StatsRecorder, Hole (HoleMask, HoleOverlay), LevelCanvas with Hud (HideOnZoom; PauseButton,
    /// a SceneButton to Pause), Tutorial (where TutorialMessage copies go, text TutorialText) and
    /// LoadingEmojis (Bubble1 with Emoji1, Bubble2 with Emoji2); prefabs under LevelPrefabs:
    /// TutorialMessage, JumpTutorial (1-0), TimedTutorial (1-1), WalljumpTutorial (1-2).
    /// </summary>
    public static class LevelScene
    {
        public static void Build()
        {
            InSceneLevel level = Make.Add<InSceneLevel>("Level");
            Transform prefabs = Make.Prefabs("LevelPrefabs");
            level.levelGenerator = Blocks.Generator();
            level.baseScene = Assets.Scene("Base");
            level.levelSelectScene = Assets.Scene("LevelSelect");
            level.comicScene = Assets.Scene("Comic");
            level.completeLevelScene = Assets.Scene("Completion");
            level.playType = PlayType.story;
            level.levelInfo = new LevelInfo(1, 0);
            level.comicLoader = Make.Add<ComicLoader>("ComicLoader");
            level.comicLoader.comicStrips = Assets.comics;
            level.statsRecorder = Make.Add<StatsRecorder>("StatsRecorder");

            Hole hole = level.hole = Make.Add<Hole>("Hole");
            hole.holeGameObject = Wire.Art("HoleMask", hole.transform).gameObject;
            hole.overlayGameObject = Wire.Art("HoleOverlay", hole.transform).gameObject;
            // In: the hole opens past the screen's edge; out: it closes to a point.
            hole.zoomInScale = 30;
            hole.zoomOutScale = 0;
            hole.zoomInTime = hole.zoomOutTime = 0.5f;
            hole.zoomInCurve = hole.zoomOutCurve = Wire.Ease();

            RectTransform canvas = Make.Canvas("LevelCanvas", 2);
            level.objectsToControl = new[] { canvas.gameObject };
            RectTransform hud = Make.Ui("Hud", canvas, Screen.width, 200, 0, 860);
            hud.gameObject.AddComponent<CanvasGroup>();
            hud.gameObject.AddComponent<HideOnZoom>();
            Make.Button<SceneButton>("PauseButton", hud, 120, 120, 440, 0).gotoScene = Assets.Scene("Pause");

            TutorialManager tutorials = level.tutorialManager = Make.Add<TutorialManager>("TutorialManager");
            tutorials.messageParent = Make.Ui("Tutorial", canvas);
            TutorialMessage message = Make.Image("TutorialMessage", prefabs, 800, 150).gameObject.AddComponent<TutorialMessage>();
            message.text = Make.Text("TutorialText", message.transform, "");
            tutorials.messagePrefab = message.gameObject;
            JumpTutorial jump = Tutorial<JumpTutorial>(prefabs, 0);
            jump.message1 = Message("TUTORIAL JUMP");
            jump.message2 = Message("TUTORIAL PLATFORM");
            jump.message1Time = 1;
            TimedTutorial timed = Tutorial<TimedTutorial>(prefabs, 1);
            timed.messages = new[] { Message("TUTORIAL SPIKES"), Message("TUTORIAL EXTRA") };
            timed.timeBetweenMessages = new[] { 1f, 3f };
            WalljumpTutorial walljump = Tutorial<WalljumpTutorial>(prefabs, 2);
            walljump.message1 = Message("TUTORIAL WALLJUMP");
            walljump.message2 = Message("TUTORIAL EXTRA");
            tutorials.tutorialPrefabs = new[] { jump.gameObject, timed.gameObject, walljump.gameObject };

            LoadingEmojisController emojis = level.lodingEmojisController = Make.Ui("LoadingEmojis", canvas).gameObject.AddComponent<LoadingEmojisController>();
            emojis.emojis = level.levelGenerator.emojiSequences;
            emojis.inEase = Ease.OutBack;
            emojis.outEase = Ease.InBack;
            emojis.bubble1Image = Make.Image("Bubble1", emojis.transform, 200, 200, -200, 0);
            emojis.emoji1Image = Make.Image("Emoji1", emojis.bubble1Image.transform, 120, 120);
            emojis.bubble2Image = Make.Image("Bubble2", emojis.transform, 200, 200, 200, 0);
            emojis.emoji2Image = Make.Image("Emoji2", emojis.bubble2Image.transform, 120, 120);
        }

        /// <summary>
        /// The tutorial prefab of level 1-levelNum.
        /// </summary>
        static T Tutorial<T>(Transform prefabs, int levelNum) where T : LevelTutorial
        {
            T tutorial = Make.Add<T>(typeof(T).Name, prefabs);
            tutorial.levelInfo = new LevelInfo(1, levelNum);
            return tutorial;
        }

        /// <summary>
        /// A message above the level (world units), its text a localization term.
        /// </summary>
        static TutorialMessageSO Message(string term)
        {
            TutorialMessageSO message = ScriptableObject.CreateInstance<TutorialMessageSO>();
            message.name = message.text = term;
            message.cornerMin = new Vector2(-4, 2.5f);
            message.size = new Vector2(8, 1.5f);
            return message;
        }
    }
}
