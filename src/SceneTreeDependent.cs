/*
 * Turns a target object on or off depending on whether a given scene is loaded, or the reverse
 * when inverselyDependent is set. It checks on enable and again after every scene load or unload,
 * whichever scene changed.
 */
using UnityEngine;

public class SceneTreeDependent : MonoBehaviour
{
    public GameObject sceneDependentGameObject;
    public SceneSO dependOnSceneSO;
    public bool inverselyDependent;

    private void OnEnable()
    {
        SceneBehaviour.OnLoadComplete += HandleSceneChange;
        SceneBehaviour.OnUnloadComplete += HandleSceneChange;

        UpdateState();
    }

    private void OnDisable()
    {
        SceneBehaviour.OnLoadComplete -= HandleSceneChange;
        SceneBehaviour.OnUnloadComplete -= HandleSceneChange;
    }

    private void HandleSceneChange(SceneSO sceneSo)
    {
        UpdateState();
    }

    private void UpdateState()
    {
        var sceneBehaviour = SceneBehaviour.sceneBehaviours[dependOnSceneSO.buildName];
        bool shouldActivate = sceneBehaviour.isLoaded;
        // With inverselyDependent set, a loaded scene hides the target and an unloaded one shows
        // it.
        bool finalShouldActivate = inverselyDependent ? !shouldActivate : shouldActivate;
        sceneDependentGameObject.SetActive(finalShouldActivate);
    }
}
