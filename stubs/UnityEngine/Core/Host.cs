// Stand-in for the Unity engine (not rebuilt): the host-facing player loop the start and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Host-facing loop: what the engine's player did. The start (example/) and tests call it.</summary>
    public static class Host
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>32 entries; LayerMask.NameToLayer/LayerToName/GetMask read it; the start fills it.</summary>
        public static string[] layerNames = DefaultLayers();

        /// <summary>The folder Resources.Load reads.</summary>
        public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        static string[] DefaultLayers()
        {
            var names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[5] = "UI";
            return names;
        }

        /// <summary>`build` creates that scene's objects when the scene loads.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Frames of 1/60 s until `seconds` of unscaled time passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60f - 1e-3f);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        /// <summary>Runs exactly one frame.</summary>
        public static void Frame(float unscaledDeltaTime = 1f / 60f)
        {
            Time.BeginFrame(unscaledDeltaTime);
            Input.BeginFrame();
            StartPass();
            if (Time.fixedDeltaTime > 0f && Time.timeScale > 0f)
            {
                Time._fixedAccumulator += Time._deltaTime;
                while (Time._fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
                {
                    Time._fixedAccumulator -= Time.fixedDeltaTime;
                    Time._fixedTime += Time.fixedDeltaTime;
                    Time._inFixed = true;
                    Call("FixedUpdate");
                    Physics2D.Simulate(Time.fixedDeltaTime);
                    ResumeCoroutines(1);
                    Time._inFixed = false;
                }
            }
            StartPass();
            Call("Update");
            ResumeCoroutines(0);
            DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime);
            Call("LateUpdate");
            Canvas.ForceUpdateCanvases();
            foreach (Component c in Engine.components.ToArray())
                if (c is Camera cam && cam._enableCalled)
                    foreach (Component other in cam._gameObject._components.ToArray())
                        if (!other._destroyed && other._enableCalled)
                            Engine.Send(other, "OnPostRender");
            Engine.FlushDestroyQueue();
        }

        /// <summary>Start (void or IEnumerator) for every live component not started yet, until none is left.</summary>
        static void StartPass()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in Engine.components.ToArray())
                    if (c._enableCalled && !c._started && !c._destroyed)
                    {
                        c._started = true;
                        any = true;
                        Engine.Send(c, "Start");
                    }
            }
        }

        static void Call(string message)
        {
            foreach (Component c in Engine.components.ToArray())
                if (c._enableCalled && c._started && !c._destroyed && Engine.FindMethod(c.GetType(), message) != null)
                    Engine.Send(c, message);
        }

        static void ResumeCoroutines(int phase)
        {
            foreach (Coroutine co in Engine.coroutines.ToArray())
                if (co.IsReady(phase))
                    co.Step();
        }

        /// <summary>
        /// Destroys every object and scene, forgets registered scenes, resets Time/Input/layers/Random,
        /// forgets loaded PlayerPrefs (reloaded from Application.persistentDataPath on next use).
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.transform._parent == null)
                    Engine.DestroyNow(go);
            Engine.objects.Clear();
            Engine.components.Clear();
            Engine.coroutines.Clear();
            Engine.destroyQueue.Clear();
            Engine.pending.Clear();
            Engine.suspend = 0;
            Engine.buildingScene = null;
            SceneManager.loaded.Clear();
            SceneManager.active = null;
            scenes.Clear();
            layerNames = DefaultLayers();
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            PlayerPrefs.Forget();
        }
    }

    public static class Time
    {
        internal static float _time, _deltaTime, _fixedTime, _fixedAccumulator, _unscaledTime, _unscaledDeltaTime;
        internal static bool _inFixed;

        /// <summary>Scaled time (the fixed time inside FixedUpdate).</summary>
        public static float time => _inFixed ? _fixedTime : _time;

        /// <summary>Scaled frame time (the fixed step inside FixedUpdate).</summary>
        public static float deltaTime => _inFixed ? fixedDeltaTime : _deltaTime;

        public static float unscaledTime => _unscaledTime;
        public static float unscaledDeltaTime => _unscaledDeltaTime;
        public static float realtimeSinceStartup => _unscaledTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            _unscaledDeltaTime = dt;
            _unscaledTime += dt;
            _deltaTime = Math.Min(dt, maximumDeltaTime) * timeScale;
            _time += _deltaTime;
        }

        internal static void Reset()
        {
            _time = _deltaTime = _fixedTime = _fixedAccumulator = _unscaledTime = _unscaledDeltaTime = 0f;
            _inFixed = false;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            maximumDeltaTime = 1f / 3f;
            frameCount = 0;
        }
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 0f;
    }

    public static class Application
    {
        static string _persistentDataPath;

        /// <summary>Host-facing setter; by default a folder under the user's local application data. It exists once read or set, as the engine makes it.</summary>
        public static string persistentDataPath
        {
            get => _persistentDataPath ??= Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PuzzleGame")).FullName;
            set => _persistentDataPath = Directory.CreateDirectory(value).FullName;
        }

        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
    }
}
