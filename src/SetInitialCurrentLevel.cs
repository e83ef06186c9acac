/*
 * Sets CurrentLevel from saved progress when SceneLoader reports exactly one scene loaded before
 * the others load. Any other count leaves it unchanged.
 */
using UnityEngine;


public class SetInitialCurrentLevel : MonoBehaviour
{
	void Awake()
	{
		SceneLoader.OnBeforeOtherScenesLoaded += HandleBeforeOtherScenesLoaded;
	}

	void OnDestroy()
	{
		SceneLoader.OnBeforeOtherScenesLoaded -= HandleBeforeOtherScenesLoaded;
	}

  void HandleBeforeOtherScenesLoaded(int scenesLoaded)
  {
    if (scenesLoaded == 1)
    {
      CurrentLevel.SetLevel(ProgressLoaderSaver.GetCurrentLevel());
    }
  }
}
