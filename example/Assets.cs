using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The assets every scene build shares, made once per boot: the placeholder sprite, one SceneSO
    /// per scene with its loading settings, and the comic strips (menu comics page and the Level's
    /// ComicLoader).
    /// </summary>
    public static class Assets
    {
        /// <summary>
        /// The one blank placeholder sprite all art uses.
        /// </summary>
        public static Sprite blank;

        /// <summary>
        /// Every scene the SceneLoader loads, by build name, Splash first.
        /// </summary>
        public static Dictionary<string, SceneSO> scenes;

        /// <summary>
        /// One comic per story world, shown before the world's first level.
        /// </summary>
        public static List<ComicStripSO> comics;

        public static SceneSO Scene(string name)
        {
            return scenes[name];
        }

        /// <summary>
        /// The loading settings of every scene, in one place:
        /// hide = the scene below is hidden while it is open (a full screen scene over another);
        /// outOnly = the loader covers the screen before loading and the scene's InScene uncovers
        /// it once ready (Menu, LevelSelect, Level, Builder call ActivateTransition(false));
        /// zoomIn = the cover plays the zoom effect. Base, Pause, Completion, Comic and Settings
        /// open over a scene that must stay visible (none).
        /// </summary>
        internal static void Create()
        {
            Texture2D texture = new Texture2D(4, 4);
            blank = Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            scenes = new Dictionary<string, SceneSO>();
            AddScene("Splash", SubsceneStrategy.none, TransitionType.none);
            AddScene("Menu", SubsceneStrategy.hide, TransitionType.outOnly);
            AddScene("LevelSelect", SubsceneStrategy.hide, TransitionType.outOnly);
            AddScene("Level", SubsceneStrategy.hide, TransitionType.outOnly);
            AddScene("Builder", SubsceneStrategy.hide, TransitionType.outOnly);
            foreach (string name in new[] { "Base", "Pause", "Completion", "Comic", "Settings" })
            {
                AddScene(name, SubsceneStrategy.none, TransitionType.none);
            }
            comics = new List<ComicStripSO>();
            for (int world = 1; world <= 2; world++)
            {
                ComicStripSO comic = ScriptableObject.CreateInstance<ComicStripSO>();
                comic.name = "Comic" + world;
                comic.levelInfo = new LevelInfo(world, 0);
                comic.frames = Make.Sprites(3);
                comics.Add(comic);
            }
        }

        static void AddScene(string name, SubsceneStrategy subscene, TransitionType transition)
        {
            SceneSO scene = ScriptableObject.CreateInstance<SceneSO>();
            scene.name = scene.buildName = name;
            scene.subsceneStrategy = subscene;
            scene.transitionType = transition;
            scene.zoomType = transition == TransitionType.none ? ZoomType.none : ZoomType.zoomIn;
            scenes[name] = scene;
        }
    }
}
