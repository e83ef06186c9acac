using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// LevelSelect (opened by the menu's Play; while 1-0 is not completed it loads that level at
    /// once): a page per world, swiped sideways, each with a column of level buttons; the first
    /// click on a button selects it (the info panel shows its stats), the second loads the level
    /// (the Builder for the custom world 0, shown first on the left).
    /// Objects: LevelSelect (InSceneLevelSelect), LevelSelectCanvas with WorldsViewport holding
    /// Worlds (SwipeWorlds, WorldButtonSpawner; WorldPage copies, one per world, each with ListTop
    /// and LevelList holding LevelButton copies),
    /// ArrowLeft and ArrowRight (ArrowClicker, ArrowHider), LevelInfo (LevelInfoDisplay:
    /// InfoLevel, InfoSilhouette, StatsArea with InfoTime, InfoRealtime, InfoJumps, InfoGem1-3;
    /// ChallengeArea with Challenge (toggle); InfoPlay), LevelSelectBack (BackButton: to the menu).
    /// A LevelButton copy: Silhouette, PlayContainer with PlayImage, Locked (shown on a locked
    /// level), Star, Selected, LevelNumber (text), DevButtons, and CustomButtons (custom world
    /// only): MoveLeft, MoveRight, Remove (deletes on the third click), Duplicate, WorldLeft,
    /// WorldRight.
    /// </summary>
    public static class LevelSelectScene
    {
        public static void Build()
        {
            InSceneLevelSelect select = Make.Add<InSceneLevelSelect>("LevelSelect");
            select.levelSceneSo = Assets.Scene("Level");
            Transform prefabs = Make.Prefabs("LevelSelectPrefabs");
            RectTransform canvas = Make.Canvas("LevelSelectCanvas");
            select.canvas = canvas.gameObject;

            // The content's row of pages grows with the worlds; page i is centred at x = 1080 i.
            RectTransform viewport = Make.Ui("WorldsViewport", canvas, Screen.width, Screen.height);
            RectTransform worlds = Make.Ui("Worlds", viewport, Screen.width, Screen.height);
            worlds.gameObject.AddComponent<HorizontalLayoutGroup>();
            SwipeWorlds swipe = worlds.gameObject.AddComponent<SwipeWorlds>();
            swipe.rootCanvasRectTransform = canvas;
            WorldButtonSpawner spawner = select.worldButtonSpawner = worlds.gameObject.AddComponent<WorldButtonSpawner>();
            spawner.swipeWorlds = swipe;
            spawner.hideCustomLevels = false;
            swipe.startPosition = spawner.hideCustomLevels ? 1 : 0;
            spawner.worldButtonPrefab = WorldPage(prefabs, LevelButton(prefabs));

            // The left arrow's +1 moves the row right, to the world before.
            Arrow("ArrowLeft", canvas, swipe, 1, -470);
            Arrow("ArrowRight", canvas, swipe, -1, 470);
            Info(canvas);
            Make.Text("LevelSelectBackLabel", Make.Button<BackButton>("LevelSelectBack", canvas, 200, 100, -400, 860).transform, "", "BACK");
        }

        static void Arrow(string name, Transform canvas, SwipeWorlds swipe, int direction, float x)
        {
            ArrowClicker clicker = Make.Button<ArrowClicker>(name, canvas, 100, 150, x, 960 - 600);
            clicker.direction = direction;
            clicker.swipeWorlds = swipe;
            ArrowHider hider = clicker.gameObject.AddComponent<ArrowHider>();
            hider.isRightArrow = direction < 0;
            hider.image = clicker.GetComponent<Image>();
            hider.swipeWorlds = swipe;
        }

        /// <summary>
        /// One world's page: its level list scrolls up and down inside it.
        /// </summary>
        static GameObject WorldPage(Transform prefabs, GameObject levelButton)
        {
            Image page = Make.Image("WorldPage", prefabs, Screen.width, Screen.height);
            page.color = new Color(0.9f, 0.95f, 1f);
            RectTransform top = Make.Ui("ListTop", page.transform, 0, 0, 0, 620);
            LevelButtonSpawner levels = Make.Ui("LevelList", top).gameObject.AddComponent<LevelButtonSpawner>();
            levels.buttonPrefab = levelButton;
            levels.bgImage = page;
            levels.worldBackgroundSprites = Make.Sprites(3);
            levels.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 40;
            VerticalScrollable scrollable = levels.gameObject.AddComponent<VerticalScrollable>();
            scrollable.viewport = (RectTransform)page.transform;
            page.gameObject.AddComponent<VerticalScrollableInView>().verticalScrollable = scrollable;
            VerticalScrollableCurrentClick click = page.gameObject.AddComponent<VerticalScrollableCurrentClick>();
            click.verticalScrollable = scrollable;
            click.rectTransform = scrollable.viewport;
            return page.gameObject;
        }

        static GameObject LevelButton(Transform prefabs)
        {
            LevelButton button = Make.Button<LevelButton>("LevelButton", prefabs, 300, 300);
            Transform t = button.transform;
            button.selectScale = 1.1f;
            button.selectTime = 0.2f;
            button.levelScene = Assets.Scene("Level");
            button.builderScene = Assets.Scene("Builder");
            button.worldSprites = button.worldStars = Make.Sprites(3);
            button.worldColors = new[] { new Color(0.5f, 0.5f, 0.5f), new Color(0.3f, 0.6f, 1f), new Color(1f, 0.5f, 0.7f) };
            button.blueprintToSpriteOptions = ScriptableObject.CreateInstance<BlueprintToSpriteOptionsSO>();
            button.playSprite = Wire.Sprite("Play");
            button.lonelynessSprite = Wire.Sprite("PlayChallenge");
            button.buttonImage = button.GetComponent<Image>();
            button.silhuetteImage = Make.Image("Silhouette", t, 250, 200);
            button.playImageContainer = Make.Ui("PlayContainer", t);
            button.playImageContainer.gameObject.SetActive(false);
            button.playImage = Make.Image("PlayImage", button.playImageContainer, 120, 120);
            button.lockedImage = Make.Image("Locked", t, 120, 120);
            button.lockedImage.enabled = false;
            button.starImage = Make.Image("Star", t, 60, 60, 110, 110);
            button.selectedImage = Make.Image("Selected", t, 300, 300);
            button.levelText = Wire.Text("LevelNumber", t, 0, -110);
            button.devButtons = Make.Ui("DevButtons", t).gameObject;

            // The level management calls, each a persistent call on the copy's own LevelButton.
            button.customButtons = Make.Ui("CustomButtons", t, 300, 60, 0, -180).gameObject;
            Transform custom = button.customButtons.transform;
            Make.Button("MoveLeft", custom, null, 50, 50, -125).onClick.AddPersistentListener<bool>(button.MoveLevel, true);
            Make.Button("MoveRight", custom, null, 50, 50, -75).onClick.AddPersistentListener<bool>(button.MoveLevel, false);
            Make.Button("Remove", custom, button.Remove, 50, 50, -25);
            Make.Button("Duplicate", custom, button.Duplicate, 50, 50, 25);
            Make.Button("WorldLeft", custom, null, 50, 50, 75).onClick.AddPersistentListener<bool>(button.MoveWorld, true);
            Make.Button("WorldRight", custom, null, 50, 50, 125).onClick.AddPersistentListener<bool>(button.MoveWorld, false);
            return button.gameObject;
        }

        /// <summary>
        /// The selected level's panel at the bottom: its number, silhouette, stats and gems of the
        /// chosen mode, the challenge toggle and a play button.
        /// </summary>
        static void Info(Transform canvas)
        {
            LevelInfoDisplay info = Make.Image("LevelInfo", canvas, 1080, 400, 0, -740).gameObject.AddComponent<LevelInfoDisplay>();
            Transform t = info.transform;
            info.gemCaptured = Wire.Sprite("GemCaptured");
            info.gemNotCaptured = Wire.Sprite("GemMissing");
            info.levelText = Wire.Text("InfoLevel", t, -450, 150);
            info.levelSilhuette = Make.Image("InfoSilhouette", t, 250, 200, -350, 0);
            info.statsArea = Make.Ui("StatsArea", t, 400, 300, 0, 0).gameObject;
            Transform stats = info.statsArea.transform;
            info.timeText = Wire.Text("InfoTime", stats, 0, 100);
            info.realTimeText = Wire.Text("InfoRealtime", stats, 0, 40);
            info.jumpText = Wire.Text("InfoJumps", stats, 0, -20);
            info.gemImages = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                info.gemImages[i] = Make.Image("InfoGem" + (i + 1), stats, 60, 60, 80 * (i - 1), -100);
            }
            info.challengeArea = Make.Ui("ChallengeArea", t, 200, 100, 300, 100).gameObject;
            info.challengeToggle = Make.Toggle("Challenge", info.challengeArea.transform, null);
            Make.Button("InfoPlay", t, info.Activate, 200, 120, 400, -100);
        }
    }
}
