/*
 * Builds the scene that is loaded first. Build creates, in order: the scene loader (handed every
 * scene asset in Assets), the transition canvas with its zoom effect, the world colour sets, the
 * managers, the camera, the particle objects and the developer canvas. Transition and Dev are
 * helpers that Build calls, and Colors packages a key with one colour per world. ColorKeys ties
 * the pieces together: the colour sets are created under those keys, and the transition and zoom
 * effect are given the same array entries to look their colours up, so both sides always agree.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Main: loaded first and kept; the managers, the transition and the main camera.
    /// Objects: SceneLoader, TransitionCanvas (TransitionBg, ZoomEffect with ZoomBlobs and
    /// ZoomLines; prefabs ZoomBlob, ZoomLine under TransitionPrefabs), ColorManager,
    /// FeaturesManager, Audio, AnalyticsManager, MyLocalizationManager, SetInitialCurrentLevel,
    /// ApplicationManager, MainCamera (CameraManager), Particles, BubbleParticles, PopParticles,
    /// SparkleParticles, LoveParticles, ForegroundParticles, and DevCanvas: DevButton (label
    /// DevLabel) with the DevPanel it hides, and the developer bindings beside it, as DevButton's
    /// Click opens nothing: HideUI (toggle), Zoom (slider, camera size 2-20), FollowBubble
    /// (toggle), RestartGame (button).
    /// </summary>
    public static class MainScene
    {
        /// <summary>
        /// The colour keys the transition reads, each with a colour per world (0, 1, 2).
        /// </summary>
        static readonly string[] ColorKeys = { "transition_outside", "zoom_1", "zoom_2" };

        public static void Build()
        {
            SceneLoader loader = Make.Add<SceneLoader>("SceneLoader");
            // Takes every scene asset held in Assets.scenes when Main is built, in the
            // dictionary's enumeration order.
            loader.scenes = Assets.scenes.Values.ToArray();
            loader.startScene = Assets.Scene("Splash");

            Transition();

            ColorManager colors = Make.Add<ColorManager>("ColorManager");
            // The backup set has a single grey colour rather than one per world.
            colors.backupWorldColorsSO = Colors("backup", new Color(0.5f, 0.5f, 0.5f));
            // One set per ColorKeys entry, each with three colours indexed by world 0, 1 and 2.
            // The order of the colours must stay in step with the world numbers.
            colors.worldColorSOs = new[]
            {
                Colors(ColorKeys[0], new Color(0.3f, 0.6f, 1f), new Color(1f, 0.5f, 0.7f), new Color(0.4f, 0.8f, 0.4f)),
                Colors(ColorKeys[1], new Color(1f, 0.9f, 0.4f), new Color(1f, 0.6f, 0.3f), new Color(0.5f, 0.9f, 1f)),
                Colors(ColorKeys[2], new Color(1f, 0.4f, 0.4f), new Color(0.7f, 0.4f, 1f), new Color(0.3f, 0.5f, 0.9f)),
            };

            FeaturesManager features = Make.Add<FeaturesManager>("FeaturesManager");
            // 2 as the last world fits the three colours per set here and the three world sprites
            // used by the other scenes (worlds 0 to 2).
            features.lastWorld = 2;
            features.enableChallengeMode = true;
            Make.Add<Audio>("Audio");
            Make.Add<AnalyticsManager>("AnalyticsManager");
            Make.Add<MyLocalizationManager>("MyLocalizationManager");
            Make.Add<SetInitialCurrentLevel>("SetInitialCurrentLevel");
            Make.Add<ApplicationManager>("ApplicationManager");

            GameObject cam = Make.Go("MainCamera", null, typeof(Camera));
            cam.tag = "MainCamera";
            // At z = -10 the camera sits in front of 2D content at z = 0.
            cam.transform.position = new Vector3(0, 0, -10);
            // An orthographic size is half the view's height, so 10 shows 20 world units
            // vertically; it matches the dev Zoom slider's start value of 10.
            cam.GetComponent<Camera>().orthographicSize = 10;
            CameraManager cameraManager = cam.AddComponent<CameraManager>();
            cameraManager.shakeDecay = 5;
            // Falls linearly from 1 at time 0 to 0 at time 1.
            cameraManager.shakeCurve = AnimationCurve.Linear(0, 1, 1, 0);
            cameraManager.sizeWidth = 5.625f;
            cameraManager.minHeight = 10;
            cameraManager.endZoomSize = 2;
            // Both zoom curves go from (0, 0) to (1, 1), slow at the start and the end.
            cameraManager.zoomOutAnimation = AnimationCurve.EaseInOut(0, 0, 1, 1);
            cameraManager.zoomInAnimation = AnimationCurve.EaseInOut(0, 0, 1, 1);

            // Each particle object gets a ParticleSystem beside its own component in the same
            // Make.Go call.
            Make.Go("Particles", null, typeof(ParticleSystem), typeof(ParticleManager));
            Make.Go("BubbleParticles", null, typeof(ParticleSystem), typeof(BubbleParticles));
            Make.Go("PopParticles", null, typeof(ParticleSystem), typeof(PopParticles));
            Make.Go("SparkleParticles", null, typeof(ParticleSystem), typeof(SparkleParticles));
            Make.Go("LoveParticles", null, typeof(ParticleSystem), typeof(LoveParticles));
            Make.Go("ForegroundParticles", null, typeof(ParticleSystem), typeof(ForegroundParticles));

            Dev();
        }

        static WorldColorsSO Colors(string key, params Color[] worldColors)
        {
            WorldColorsSO colors = ScriptableObject.CreateInstance<WorldColorsSO>();
            colors.key = key;
            colors.worldColors = worldColors;
            return colors;
        }

        /// <summary>
        /// The full-screen fade with its zoom effect: blobs of the world's two zoom colours grow
        /// from the centre, with lines flying out, for half a second.
        /// </summary>
        static void Transition()
        {
            // The value 100 sits above the 2 and 5 given to the level and completion canvases and
            // below the dev canvas's 200.
            RectTransform canvas = Make.Canvas("TransitionCanvas", 100);
            CanvasGroup group = canvas.gameObject.AddComponent<CanvasGroup>();
            // Starts fully transparent; this group is handed to the transition as fadeCanvas
            // below.
            group.alpha = 0;
            TransitionCanvas transition = canvas.gameObject.AddComponent<TransitionCanvas>();
            transition.transitionInTime = 0.3f;
            transition.transitionOutTime = 0.3f;
            transition.outsideColorKey = ColorKeys[0];
            transition.insideColor = new Color(1f, 0.95f, 0.85f);
            transition.fadeCanvas = group;
            transition.bg = Make.Image("TransitionBg", canvas, Screen.width, Screen.height);

            TransitionZoomEffect zoom = Make.Ui("ZoomEffect", canvas).gameObject.AddComponent<TransitionZoomEffect>();
            transition.transitionZoomEffect = zoom;
            // Each curve maps 0..1 to a falling value: zoomTime goes from 0.5 at 0 to 0.3 at 1
            // (0.4 at 0.5). Cooldown falls from 0.15 to 0.05 and line spawn time from 0.1 to 0.05.
            zoom.zoomTime = AnimationCurve.Linear(0, 0.5f, 1, 0.3f);
            zoom.cooldownTime = AnimationCurve.Linear(0, 0.15f, 1, 0.05f);
            zoom.lineSpawnTime = AnimationCurve.Linear(0, 0.1f, 1, 0.05f);
            zoom.endScale = 20;
            zoom.scaleEase = Ease.InQuad;
            zoom.color1Key = ColorKeys[1];
            zoom.color2Key = ColorKeys[2];
            // Ends on the same colour as insideColor, so the zoom finishes on the transition's
            // inside colour.
            zoom.endColor = transition.insideColor;
            zoom.fullTime = 0.5f;
            zoom.waitAfterLastBlobSpawn = 0.1f;
            zoom.zoomBlobParent = Make.Ui("ZoomBlobs", zoom.transform);
            zoom.zoomLineParent = Make.Ui("ZoomLines", zoom.transform);

            Transform prefabs = Make.Prefabs("TransitionPrefabs");
            // Templates are kept under TransitionPrefabs, apart from the spawn parents ZoomBlobs
            // and ZoomLines.
            zoom.zoomBlobPrefab = Make.Image("ZoomBlob", prefabs, 100, 100).gameObject;
            zoom.zoomBlobPrefab.AddComponent<ZoomBlob>();
            // A thin 10 by 200 strip. Its ZoomLine scales in over 0.2, moves 800 over 0.3 and
            // fades over 0.3.
            Image line = Make.Image("ZoomLine", prefabs, 10, 200);
            ZoomLine zoomLine = line.gameObject.AddComponent<ZoomLine>();
            zoomLine.image = line;
            zoom.zoomLinePrefab = line.gameObject;
            zoomLine.scaleEase = Ease.OutQuad;
            zoomLine.scaleTime = 0.2f;
            zoomLine.scaleSize = 1;
            zoomLine.moveEase = Ease.InQuad;
            zoomLine.moveTime = 0.3f;
            zoomLine.moveAmount = 800;
            zoomLine.alphaEase = Ease.Linear;
            zoomLine.alphaTime = 0.3f;
        }

        /// <summary>
        /// The developer canvas. Its controls call the bindings' write-only Change setters.
        /// </summary>
        static void Dev()
        {
            // 200 puts this canvas above the transition's 100.
            RectTransform canvas = Make.Canvas("DevCanvas", 200);
            DevButton devButton = Make.Button<DevButton>("DevButton", canvas, 100, 100, -480, 860);
            devButton.buttonText = Make.Text("DevLabel", devButton.transform, "Dev");
            devButton.devPanel = Make.Ui("DevPanel", canvas, 1080, 400).gameObject;

            // Each binding component sits on the object of the control that feeds it.
            Toggle hideUI = Make.Toggle("HideUI", canvas, null);
            hideUI.onValueChanged.AddListener(Make.Setter<bool>(hideUI.gameObject.AddComponent<DevUIToggle>()));
            // Range 2 to 20, starting at 10; this matches the camera's size of 10, with the low
            // end equal to endZoomSize.
            Slider zoom = Make.Slider("Zoom", canvas, 2, 20, 10);
            zoom.onValueChanged.AddListener(Make.Setter<float>(zoom.gameObject.AddComponent<DevZoomSlider>()));
            Toggle follow = Make.Toggle("FollowBubble", canvas, null);
            follow.onValueChanged.AddListener(Make.Setter<bool>(follow.gameObject.AddComponent<CamFollowSpitButton>()));
            // The button carries its own component; no listener is added to it in this method.
            Make.Button<RestartGameButton>("RestartGame", canvas);
        }
    }
}
