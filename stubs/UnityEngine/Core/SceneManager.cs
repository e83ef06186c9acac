// Stand-in for the Unity engine (not rebuilt): scenes, built by the actions the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are built by the action Host registers under a name, which runs with
    /// Engine.buildingScene set to the new scene; unloading destroys its roots at once.
    /// </summary>
    internal sealed class SceneData
    {
        internal string name;
        internal readonly List<GameObject> roots = new List<GameObject>();
    }

    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData _data;

        internal Scene(SceneData data) => _data = data;

        public string name => _data?.name;
        public GameObject[] GetRootGameObjects() => _data == null ? new GameObject[0] : _data.roots.ToArray();

        public static bool operator ==(Scene a, Scene b) => a._data == b._data;
        public static bool operator !=(Scene a, Scene b) => a._data != b._data;
        public bool Equals(Scene o) => _data == o._data;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => _data?.GetHashCode() ?? 0;
    }

    /// <summary>Loads run the registered build action at once; unloads destroy the scene's objects.</summary>
    public static class SceneManager
    {
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static SceneData active;

        public static int sceneCount => loaded.Count;
        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);

        /// <summary>The loaded scene of that name (an invalid one if none).</summary>
        public static Scene GetSceneByName(string name) => new Scene(loaded.Find(s => s.name == name));

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        /// <summary>Single mode unloads every loaded scene first and makes the new one active.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Host.scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in loaded.ToArray())
                    Unload(s);
                active = null;
            }
            // The scene is built within this call, while Unity finishes LoadScene only in the next
            // frame.
            var scene = new SceneData { name = sceneName };
            loaded.Add(scene);
            active ??= scene;
            SceneData outer = Engine.buildingScene;
            Engine.buildingScene = scene;
            Engine.suspend++;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            Engine.buildingScene = outer;
            Engine.Resume();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            SceneData data = loaded.Find(s => s == scene._data);
            if (data == null)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            // The last loaded scene is unloaded too, which Unity refuses with an error.
            Unload(data);
            return new AsyncOperation();
        }

        static void Unload(SceneData scene)
        {
            foreach (GameObject go in scene.roots.ToArray())
                Engine.DestroyNow(go);
            loaded.Remove(scene);
            if (active == scene)
                active = loaded.Count > 0 ? loaded[0] : null;
        }
    }
}
