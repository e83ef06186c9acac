using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Menu: five pages swiped sideways, and a row of tiles (the scroll wheel) at the bottom, one
    /// per page; pressing a tile moves to its page (pressing the Game tile again opens LevelSelect).
    /// Pages, left to right (Tile 1-5): 1 Settings, 2 Game (opened first: startPosition 1),
    /// 3 Comics, 4 Stats, 5 Credits. Screen: pages fill it; the wheel is the bottom 240 pixels.
    /// Objects: Menu (InSceneMenu), MenuCamera, Ymer, MenuComicLoader, MenuCanvas with Pages
    /// (SwipeMenus) holding PageRow with the page copies, Overlay (MenuOverlay, takes no presses),
    /// Wheel (ScrollWheelSwiper) with Tiles (ScrollWheelTilePlacer) holding the tile copies "Tile"
    /// (click Tile N), and the prefabs under MenuPrefabs:
    /// - Tile: Highlight, Icon images.
    /// - GameEchelon: Magnifier (InnerGlass), Play (button with PlayLabel, opens LevelSelect),
    ///   Organ (MenuOrgan).
    /// - SettingsEchelon: the settings panel of SettingsScene.Panel.
    /// - ComicsEchelon: ComicsTitle, BookClosed, BookOpen with Chapter1, Chapter2 (ChapterButton: a
    ///   world's comic, black and locked until the world is finished).
    /// - StatsEchelon: StatsTitle, IndividualArea with Cards (a StatsCard per finished world: Time,
    ///   Realtime, Jumps, Gems, CardOrgan, ChallengeArea with Challenges) and LockCard (StatsLock,
    ///   with LockImage), Progress (StatsProgress: ProgressBar, ProgressText).
    /// - CreditsEchelon: CreditsTitle, CreditsSplash, CreditsText.
    /// </summary>
    public static class MenuScene
    {
        const float Width = 1080;
        const float Height = 1920;

        public static void Build()
        {
            InSceneMenu menu = Make.Add<InSceneMenu>("Menu");
            menu.cam = Make.Add<Camera>("MenuCamera");
            menu.cam.transform.position = new Vector3(0, 0, -10);
            menu.cam.enabled = false;
            menu.ymerStuff = Make.Go("Ymer", null, typeof(SpriteRenderer));
            menu.ymerStuff.SetActive(false);
            Make.Add<MenuComicLoader>("MenuComicLoader").comicSceneSo = Assets.Scene("Comic");

            RectTransform canvas = Make.Canvas("MenuCanvas");
            menu.canvas = canvas.gameObject;
            Transform prefabs = Make.Prefabs("MenuPrefabs");

            // The content is as wide as the pages beyond the first, what stretched anchors give a
            // content rect in the engine: SwipeMenus keeps its x between -width and 0.
            SwipeMenus swipe = Make.Ui("Pages", canvas, 4 * Width, Height).gameObject.AddComponent<SwipeMenus>();
            MenuOverlay overlay = Make.Image("Overlay", canvas, Width, Height).gameObject.AddComponent<MenuOverlay>();
            overlay.myImage = overlay.GetComponent<Image>();
            overlay.myImage.raycastTarget = false;
            overlay.overlayColor = new Color(0, 0, 0, 0.4f);
            overlay.clearColor = new Color(0, 0, 0, 0);
            overlay.swipeMenus = swipe;
            swipe.rootCanvasRectTransform = canvas;
            swipe.startPosition = 1;
            RectTransform row = Make.Ui("PageRow", swipe.transform);
            row.gameObject.AddComponent<HorizontalLayoutGroup>();

            ScrollWheelSwiper wheel = Make.Image("Wheel", canvas, Width, 240, 0, -840).gameObject.AddComponent<ScrollWheelSwiper>();
            wheel.rectTransform = (RectTransform)wheel.transform;
            wheel.drag = 0.9f;
            wheel.forceTowardsTiles = 200;
            wheel.relaxThresholdAngle = 1;
            wheel.relaxThresholdSpeed = 5;
            wheel.activateThresholdAngle = 5;
            wheel.activateThresholdSpeed = 20;
            wheel.speedForSwitch = 200;
            wheel.speedForDoubleSwitch = 400;
            ScrollWheelTilePlacer placer = Make.Ui("Tiles", wheel.transform, 0, 200, -440, 0).gameObject.AddComponent<ScrollWheelTilePlacer>();
            placer.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 20;
            placer.angleBetween = 40;
            placer.echelonParent = row;
            placer.rootCanvasRectTransform = canvas;
            placer.tilePrefab = Tile(prefabs);
            placer.menuItemSOs = new[]
            {
                Item(SettingsPage(prefabs)),
                Item(GamePage(prefabs), Assets.Scene("LevelSelect")),
                Item(ComicsPage(prefabs)),
                Item(StatsPage(prefabs)),
                Item(CreditsPage(prefabs)),
            };
            swipe.scrollWheelTilePlacer = placer;
            wheel.tilePlacer = placer;
        }

        static MenuItemSO Item(Echelon page, SceneSO scene = null)
        {
            MenuItemSO item = ScriptableObject.CreateInstance<MenuItemSO>();
            item.itemSprite = Assets.blank;
            item.echelonPrefab = page.gameObject;
            item.associatedScene = scene;
            return item;
        }

        /// <summary>
        /// A tile grows from 100 to 300 pixels wide as its page comes into view.
        /// </summary>
        static GameObject Tile(Transform prefabs)
        {
            Button button = Make.Button<ScrollWheelTileButton>("Tile", prefabs, 100, 200).GetComponent<Button>();
            ScrollWheelTile tile = button.gameObject.AddComponent<ScrollWheelTile>();
            button.GetComponent<ScrollWheelTileButton>().scrollWheelTile = tile;
            tile.tileButton = button;
            tile.tileImage = button.GetComponent<Image>();
            tile.highlightedTileImage = Make.Image("Highlight", tile.transform, 100, 200);
            tile.itemImage = Make.Image("Icon", tile.transform, 80, 80);
            tile.layoutElement = tile.gameObject.AddComponent<LayoutElement>();
            tile.currentColor = Color.white;
            tile.otherColor = new Color(0.6f, 0.6f, 0.6f);
            tile.scaleCurve = AnimationCurve.Linear(0, 1, 1, 1f / 3);
            tile.maxWidth = 300;
            tile.maxSpeedToSetCurrent = 1;
            tile.maxPositionToSetCurrent = 0.2f;
            return tile.gameObject;
        }

        /// <summary>
        /// A page prefab: a full-screen image (what a press on the page hits) with the Echelon T.
        /// </summary>
        static T Page<T>(string name, Transform prefabs) where T : Echelon
        {
            return Make.Image(name, prefabs, Width, Height).gameObject.AddComponent<T>();
        }

        static Echelon GamePage(Transform prefabs)
        {
            GameEchelon page = Page<GameEchelon>("GameEchelon", prefabs);
            page.sceneSO = Assets.Scene("LevelSelect");
            page.magnifyingThingy = (RectTransform)Make.Image("Magnifier", page.transform, 500, 500, 0, 200).transform;
            page.innerGlassImage = Make.Image("InnerGlass", page.magnifyingThingy, 400, 400);
            page.innerGlassImage.color = new Color(0.7f, 0.9f, 1f);
            Button play = Make.Button("Play", page.transform, page.Click, 400, 150, 0, -300);
            Make.Text("PlayLabel", play.transform, "Play", "PLAY");
            MenuOrgan organ = Make.Image("Organ", page.transform, 200, 200, 0, 600).gameObject.AddComponent<MenuOrgan>();
            organ.image = organ.GetComponent<Image>();
            organ.progressSprites = Make.Sprites(3);
            return page;
        }

        static Echelon SettingsPage(Transform prefabs)
        {
            SettingsEchelon page = Page<SettingsEchelon>("SettingsEchelon", prefabs);
            page.panelTransform = (RectTransform)SettingsScene.Panel(page.transform).transform;
            page.disappearY = -Height;
            return page;
        }

        static Echelon ComicsPage(Transform prefabs)
        {
            ComicsEchelon page = Page<ComicsEchelon>("ComicsEchelon", prefabs);
            page.openDuration = 0.3f;
            page.hideScale = 0.8f;
            Make.Text("ComicsTitle", page.transform, "Comics", "COMICS");
            page.bookClosed = Make.Image("BookClosed", page.transform, 800, 1000).gameObject;
            page.bookOpen = Make.Ui("BookOpen", page.transform, 1000, 1000).gameObject;
            page.bookOpen.SetActive(false);
            foreach (ComicStripSO comic in Assets.comics)
            {
                ChapterButton chapter = Make.Button<ChapterButton>("Chapter" + comic.levelInfo.worldNum, page.bookOpen.transform, 400, 500);
                chapter.stripToLoad = comic;
                chapter.button = chapter.GetComponent<Button>();
                chapter.chapterImage = chapter.GetComponent<Image>();
                chapter.shakeWhenLockedTransform = chapter.transform;
            }
            return page;
        }

        static Echelon StatsPage(Transform prefabs)
        {
            StatsEchelon page = Page<StatsEchelon>("StatsEchelon", prefabs);
            Make.Text("StatsTitle", page.transform, "Stats", "STATS");
            page.individualArea = Make.Ui("IndividualArea", page.transform, 1000, 1200);
            StatsSpawner spawner = page.gameObject.AddComponent<StatsSpawner>();
            spawner.parentTransform = Make.Ui("Cards", page.individualArea);
            spawner.parentTransform.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 20;
            spawner.statsCardPrefab = StatsCard(prefabs);
            StatsLock statsLock = Make.Button<StatsLock>("LockCard", page.individualArea, 900, 400);
            statsLock.lockImageTransform = Make.Image("LockImage", statsLock.transform, 200, 200).transform;
            spawner.lockCard = statsLock.gameObject;

            StatsProgress progress = Make.Ui("Progress", page.transform, 900, 100, 0, 750).gameObject.AddComponent<StatsProgress>();
            progress.statsImage = Make.Image("ProgressBar", progress.transform, 900, 100);
            progress.localize = Make.Text("ProgressText", progress.transform, "", "PROGRESSION").GetComponent<I2.Loc.Localize>();
            return page;
        }

        /// <summary>
        /// The card of one finished world, with its totals.
        /// </summary>
        static GameObject StatsCard(Transform prefabs)
        {
            StatsCard card = Make.Button<StatsCard>("StatsCard", prefabs, 900, 400);
            card.timeText = Make.Text("Time", card.transform, "");
            card.realtimeText = Make.Text("Realtime", card.transform, "");
            card.jumpText = Make.Text("Jumps", card.transform, "");
            card.gemsText = Make.Text("Gems", card.transform, "");
            card.organImage = Make.Image("CardOrgan", card.transform, 150, 150);
            card.organSprites = Make.Sprites(3);
            card.challengeArea = Make.Ui("ChallengeArea", card.transform).gameObject;
            card.challengeText = Make.Text("Challenges", card.challengeArea.transform, "");
            return card.gameObject;
        }

        static Echelon CreditsPage(Transform prefabs)
        {
            CreditsEchelon page = Page<CreditsEchelon>("CreditsEchelon", prefabs);
            Make.Text("CreditsTitle", page.transform, "Credits", "CREDITS");
            page.splashImage = Make.Image("CreditsSplash", page.transform, 600, 600, 0, 300);
            page.creditsText = Make.Text("CreditsText", page.transform, "", "CREDITS TEXT");
            return page;
        }
    }
}
