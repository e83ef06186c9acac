using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loaded state of one scene. current is the scene on top of the loaded ones.
/// </summary>
public class SceneBehaviour
{
    public static Dictionary<string, SceneBehaviour> sceneBehaviours = new Dictionary<string, SceneBehaviour>();
    public static SceneBehaviour current;

    public static event Action<SceneSO> OnLoadComplete;
    public static event Action<SceneSO> OnUnloadComplete;

    public SceneSO mySceneSO;
    /// <summary>
    /// Null for a scene without one (Pause, Completion).
    /// </summary>
    public InScene inScene;
    public bool isLoaded;
    /// <summary>
    /// Hidden by the scene above it.
    /// </summary>
    public bool isHidden;

    public SceneBehaviour(SceneSO sceneSO)
    {
        mySceneSO = sceneSO;
    }

    /// <summary>
    /// Loads the scene additively and finds its InScene among the root objects.
    /// </summary>
    public IEnumerator LoadCr()
    {
        isLoaded = true;
        isHidden = false;
        yield return SceneManager.LoadSceneAsync(mySceneSO.buildName, LoadSceneMode.Additive);
        foreach (GameObject root in SceneManager.GetSceneByName(mySceneSO.buildName).GetRootGameObjects())
        {
            if (!inScene) inScene = root.GetComponent<InScene>();
        }
        OnLoadComplete?.Invoke(mySceneSO);
    }

    public void Unload()
    {
        isLoaded = false;
        inScene = null;
        SceneManager.UnloadSceneAsync(mySceneSO.buildName);
        OnUnloadComplete?.Invoke(mySceneSO);
    }

    public Coroutine SetVisibility(bool setVisible)
    {
        isHidden = !setVisible;
        return inScene ? inScene.SetVisibility(setVisible) : null;
    }
}
