using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps a stack of loaded scenes on top of Main: loads on top, goes back, returns to a scene
/// already open. Every request starts at once, also while another one runs.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    public static SceneLoader instance;

    /// <summary>
    /// Raised with the number of loaded scenes before the start scene loads; 1 on a fresh start.
    /// </summary>
    public static event Action<int> OnBeforeOtherScenesLoaded;

    [Header("Scenes")]
    public SceneSO[] scenes;
    public SceneSO startScene;

    public bool isWorking => _requests > 0;

    private List<SceneBehaviour> _stack = new List<SceneBehaviour>();
    private int _requests;

    private void Awake()
    {
        instance = this;
        SceneBehaviour.current = null;
        SceneBehaviour.sceneBehaviours = new Dictionary<string, SceneBehaviour>();
        foreach (SceneSO sceneSO in scenes)
        {
            SceneBehaviour.sceneBehaviours[sceneSO.buildName] = new SceneBehaviour(sceneSO);
        }
    }

    private void Start()
    {
        OnBeforeOtherScenesLoaded?.Invoke(SceneManager.sceneCount);
        LoadScene(startScene, false);
    }

    public bool IsLoaded(SceneSO sceneSO)
    {
        return SceneBehaviour.sceneBehaviours[sceneSO.buildName].isLoaded;
    }

    /// <summary>
    /// Loads the scene on top, or closes the scenes above it when it is already open. The
    /// coroutines run on the loader, so a scene's StopAllCoroutines never stops them.
    /// </summary>
    public Coroutine LoadScene(SceneSO sceneSO, bool doTransition)
    {
        return StartCoroutine(RequestCr(sceneSO, doTransition, LoadCr(sceneSO, false)));
    }

    /// <summary>
    /// Closes the scene on top and loads this one in its place.
    /// </summary>
    public void ReplaceScene(SceneSO sceneSO)
    {
        StartCoroutine(RequestCr(sceneSO, false, LoadCr(sceneSO, true)));
    }

    /// <summary>
    /// Closes the scene on top and shows the one below again if it was hidden by it.
    /// </summary>
    public void Back(bool doTransition)
    {
        StartCoroutine(RequestCr(SceneBehaviour.current.mySceneSO, doTransition, CloseCr(_stack.Count - 1, true)));
    }

    /// <summary>
    /// Covers the screen first when asked; uncovers at the end only for a full transition, as
    /// other scenes uncover it themselves once ready.
    /// </summary>
    IEnumerator RequestCr(SceneSO sceneSO, bool doTransition, IEnumerator work)
    {
        _requests++;
        bool fade = doTransition && sceneSO.transitionType != TransitionType.none;
        if (fade)
            yield return TransitionCanvas.instance.ActivateTransition(true, sceneSO.zoomType == ZoomType.zoomIn);
        yield return StartCoroutine(work);
        if (fade && sceneSO.transitionType == TransitionType.full)
            yield return TransitionCanvas.instance.ActivateTransition(false);
        _requests--;
    }

    IEnumerator LoadCr(SceneSO sceneSO, bool replace)
    {
        SceneBehaviour scene = SceneBehaviour.sceneBehaviours[sceneSO.buildName];
        if (scene.isLoaded)
        {
            yield return CloseCr(_stack.IndexOf(scene) + 1, true);
            yield break;
        }

        if (replace)
            yield return CloseCr(_stack.Count - 1, false);

        SceneBehaviour below = SceneBehaviour.current;
        _stack.Add(scene);
        SceneBehaviour.current = scene;
        yield return scene.LoadCr();

        if (below != null && sceneSO.subsceneStrategy == SubsceneStrategy.hide)
            yield return below.SetVisibility(false);

        yield return scene.SetVisibility(true);
    }

    /// <summary>
    /// Closes the scenes above the first `keep` ones, top first. All are hidden before any is
    /// unloaded, as the Level's hiding still uses the bubble in Base.
    /// </summary>
    IEnumerator CloseCr(int keep, bool showTarget)
    {
        List<SceneBehaviour> closing = _stack.GetRange(keep, _stack.Count - keep);
        _stack.RemoveRange(keep, closing.Count);
        closing.Reverse();
        SceneBehaviour target = keep > 0 ? _stack[keep - 1] : null;
        SceneBehaviour.current = target;

        foreach (SceneBehaviour scene in closing)
            yield return scene.SetVisibility(false);
        foreach (SceneBehaviour scene in closing)
            scene.Unload();

        if (showTarget && target != null && target.isHidden)
            yield return target.SetVisibility(true);
    }
}
