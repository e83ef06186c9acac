using System.Collections;
using UnityEngine;

public class InSceneLevelSelect : InScene
{
	public GameObject canvas;
	public WorldButtonSpawner worldButtonSpawner;
	public SceneSO levelSceneSo;

	public override Coroutine SetVisibility (bool setVisible)
	{
		// Callers can yield on the returned coroutine to wait for the redraw and transition.
		return StartCoroutine(SetVisibilityCr(setVisible));
	}

	IEnumerator SetVisibilityCr(bool setVisible)
	{
		// Set activate GO
		canvas.SetActive(setVisible);

		if (setVisible)
		{
			// World 1, level 0 is the first playable level; world 0 is not treated as the start
			// here.
			LevelInfo firstLevel = new LevelInfo(1, 0);
			
			// If we haven't completed the first level in the new world, go directly there
			if (!ProgressLoaderSaver.GetLevelProgress(firstLevel).levelStats.isCompleted)
			{
				// Go directly to first level in
				CurrentLevel.SetLevel(firstLevel);
				SceneLoader.instance.LoadScene(levelSceneSo, false);
				// Skips the level select entirely until the first level is beaten.
				yield break;
			}
			
			// Set current level to current completed level, not the level we went to directly from previous world
			CurrentLevel.SetLevel(ProgressLoaderSaver.GetCurrentLevel());
			
			Audio.State("state_world", "ymers_garden");
			Audio.SetMusic(true);
			// Buttons must exist before the transition reveals them.
			yield return worldButtonSpawner.Redraw();

			// Reactivate Transition and wait to finish
			yield return TransitionCanvas.instance.ActivateTransition(false, false);
		}
	}
}
