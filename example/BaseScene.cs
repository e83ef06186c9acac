/*
 * Builds the Base scene's play objects in one pass: the physics bubble with its jump, land and
 * bounce effect templates, a trail and a trajectory line that both point at the bubble, the shot
 * canvas with the stick and the full-screen touch area, and the managers that tie them together.
 * The ShotManager is handed the touch area and the Base SceneSO, so Assets.Create must have run
 * first; Assets.Scene reads its dictionary directly and throws if it was never filled or has no
 * "Base" entry.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Base: the play objects Level and Builder load on top of themselves; it is the current scene
    /// while playing, so presses go to its touch area.
    /// Objects: Base (InSceneLevelBase), Bubble (tag and layer Bubble), BubbleTrail (TrailOutline,
    /// TrailParticles), Trajectory with ShadowBirdie, ShotManager, ShotTimeManager,
    /// BubbleSpawnController, Ground (GroundDisplay), ShotCanvas with ShotEffects, Stick (Thumb,
    /// StickArrow) and TouchArea (the full-screen TouchInputHandler, topmost); prefabs under
    /// BasePrefabs: JumpJuice, LandJuice, BounceJuice.
    /// </summary>
    public static class BaseScene
    {
        public static void Build()
        {
            // The InSceneLevelBase is made first so that the shot canvas can be added to its
            // objectsToEnable list further down.
            InSceneLevelBase inScene = Make.Add<InSceneLevelBase>("Base");
            Transform prefabs = Make.Prefabs("BasePrefabs");

            SpriteRenderer sprite = Wire.Art("Bubble", null);
            GameObject bubbleObject = sprite.gameObject;
            bubbleObject.tag = "Bubble";
            bubbleObject.layer = LayerMask.NameToLayer("Bubble");
            bubbleObject.AddComponent<Rigidbody2D>();
            bubbleObject.AddComponent<CircleCollider2D>().radius = 0.35f;
            bubbleObject.AddComponent<AnimateBubble>().spriteRenderer = sprite;
            Bubble bubble = bubbleObject.AddComponent<Bubble>();
            bubble.bubbleLayer = LayerMask.GetMask("Bubble");
            // OneWay counts as ground here, matching the layer that Blocks gives one-way blocks.
            bubble.groundLayer = LayerMask.GetMask("Ground", "OneWay");
            bubble.waterLayer = LayerMask.GetMask("Water");
            bubble.audioJumpSpeedFactor = 0.1f;
            bubble.audioSlideSpeedFactor = 0.1f;
            bubble.positionHistoryCount = 3;
            // Walls are slid down (negative is down), and runs go along the ground.
            bubble.slideSpeed = -1.5f;
            // These three effect objects are built under the BasePrefabs parent and stored as
            // references on the bubble.
            bubble.jumpJuice = Blink(prefabs);
            bubble.landJuice = Land(prefabs);
            bubble.bounceJuice = Make.Go("BounceJuice", prefabs, typeof(LineRenderer), typeof(JuiceLine));

            BubbleTrail trail = Make.Go("BubbleTrail", null, typeof(LineRenderer)).AddComponent<BubbleTrail>();
            trail.target = bubbleObject.transform;
            trail.trailOutline = Make.Add<LineRenderer>("TrailOutline", trail.transform);
            trail.childParticleSystem = Make.Add<ParticleSystem>("TrailParticles", trail.transform);
            trail.lerpSpeed = 0.3f;
            trail.bendLerpSpeed = 0.2f;
            trail.slideLerpSpeed = 0.5f;
            trail.stickToWallness = 0.2f;
            trail.frontStickToWallness = 0.1f;
            trail.blinkTime = 0.3f;

            Trajectory trajectory = Make.Go("Trajectory", null, typeof(LineRenderer)).AddComponent<Trajectory>();
            trajectory.vertexCount = 60;
            trajectory.timeScale = 0.03f;
            trajectory.maxLength = 12;
            // The two masks differ only in OneWay, so one-way blocks stop the predicted path for
            // the downward mask and not for the upward one.
            trajectory.groundLayerUp = LayerMask.GetMask("Ground", "Deadly");
            trajectory.groundLayerDown = LayerMask.GetMask("Ground", "Deadly", "OneWay");
            trajectory.minimumLegalLengthWhileAttached = 0.5f;
            trajectory.minimumShot = 0.1f;
            trajectory.minimumEndWidth = 0.05f;
            trajectory.shadowBirdie = Wire.Art("ShadowBirdie", trajectory.transform).transform;
            trajectory.activeColor = Color.white;
            // The inactive colour is the active white at 30% alpha.
            trajectory.inactiveColor = new Color(1, 1, 1, 0.3f);

            RectTransform canvas = Make.Canvas("ShotCanvas", 1);
            // Only the shot canvas is listed; the stick, ShotEffects and touch area sit under it.
            inScene.objectsToEnable = new[] { canvas.gameObject };
            // The size is read from Screen once, at build time, so it reflects the resolution at
            // that moment.
            ShotEffects effects = Make.Ui("ShotEffects", canvas, Screen.width, Screen.height).gameObject.AddComponent<ShotEffects>();
            effects.canvasGroup = effects.gameObject.AddComponent<CanvasGroup>();
            effects.lerpSpeed = 0.1f;
            Transform stick = Make.Image("Stick", canvas, 150, 150).transform;
            stick.gameObject.AddComponent<Stick>().hideWhenNotShooting = true;
            Thumb thumb = Make.Image("Thumb", stick, 80, 80).gameObject.AddComponent<Thumb>();
            thumb.blinkTime = 0.1f;
            thumb.touchScale = 1.2f;
            StickArrow arrow = Make.Image("StickArrow", stick, 40, 120).gameObject.AddComponent<StickArrow>();
            arrow.thumb = thumb.transform;
            arrow.image = arrow.GetComponent<Image>();
            // TouchArea is added after Stick, making it the later sibling and the last drawn;
            // CommandRunner's Hit keeps the last matching rect, so a press given without a name
            // lands on this object.
            TouchInputHandler touch = Make.Ui("TouchArea", canvas, Screen.width, Screen.height).gameObject.AddComponent<TouchInputHandler>();
            touch.gameObject.AddComponent<NonDrawingGraphic>();

            ShotManager shots = Make.Add<ShotManager>("ShotManager");
            shots.touchInputHandler = touch;
            // The Base SceneSO is looked up in Assets' dictionary at this point.
            shots.mySceneSO = Assets.Scene("Base");
            shots.magnitude = 10;
            shots.maxDistance = 0.5f;
            // A full-strength aim is a drag of 6% of the screen width (65 pixels).
            shots.precisionFactor = 0.06f;
            shots.totalNormalJumps = 1;
            shots.audioDragSpeedFactor = 0.01f;
            shots.ignoreRenderFrames = 2;
            Make.Add<ShotTimeManager>("ShotTimeManager").slowTimeScale = 0.3f;
            Make.Add<BubbleSpawnController>("BubbleSpawnController").respawnTime = 1;
            Wire.Art("Ground", null).gameObject.AddComponent<GroundDisplay>();
        }

        /// <summary>
        /// The ring that spreads from a jump.
        /// </summary>
        static GameObject Blink(Transform prefabs)
        {
            BlinkAnimation blink = Make.Go("JumpJuice", prefabs, typeof(LineRenderer)).AddComponent<BlinkAnimation>();
            blink.startWidth = 0.1f;
            // The width factor falls linearly from 1 at the start to 0 at the end; over widthTime
            // 0.3 s it is 0.5 at 0.15 s. Meanwhile the scale grows from 0.5 to 1.5 over the same
            // 0.3 s.
            blink.widthEase = AnimationCurve.Linear(0, 1, 1, 0);
            blink.widthTime = 0.3f;
            blink.startScale = 0.5f;
            blink.endScale = 1.5f;
            blink.scaleEase = Ease.OutQuad;
            blink.scaleTime = 0.3f;
            blink.pointCount = 16;
            return blink.gameObject;
        }

        /// <summary>
        /// The squash on landing.
        /// </summary>
        static GameObject Land(Transform prefabs)
        {
            SquareAmination land = Wire.Art("LandJuice", prefabs).gameObject.AddComponent<SquareAmination>();
            // The squash starts 1.5 wide and 0.5 tall, and both shrink linearly to 0. Halfway
            // through, x is 0.75 and y is 0.25.
            land.xScale = AnimationCurve.Linear(0, 1.5f, 1, 0);
            land.yScale = AnimationCurve.Linear(0, 0.5f, 1, 0);
            land.xPos = AnimationCurve.Linear(0, 0, 1, 0);
            // Only the y position moves, rising from 0 to 0.2; x stays at 0 throughout.
            land.yPos = AnimationCurve.Linear(0, 0, 1, 0.2f);
            land.lifetime = 0.3f;
            return land.gameObject;
        }
    }
}
