/*
 * Builds one world button per unlocked world, each with a LevelButtonSpawner, and redraws them in
 * batches across frames. Which worlds appear depends on developer mode, completed worlds and
 * FeaturesManager.lastWorld. World 0 is skipped when hideCustomLevels is set. OnDidRedraw fires
 * two frames after the last batch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldButtonSpawner : MonoBehaviour
{
    public GameObject worldButtonPrefab;
    public bool hideCustomLevels;
    public SwipeWorlds swipeWorlds;
    public int spawnRate = 5;

    private List<LevelButtonSpawner> _levelButtonSpawners = new List<LevelButtonSpawner>();
    private List<GameObject> _levelButtonSpawnerGameObjects = new List<GameObject>();
    public static event Action OnDidRedraw;


    private void MakeLevelButtonSpawners()
    {
        // Redraw clears first, so the count is 0 here and the start is 0 or 1.
        int startInt = _levelButtonSpawners.Count + (hideCustomLevels ? 1 : 0);

        int endInt = 0;

        if (DeveloperMode.isDevMode)
        {
            endInt = BlueprintHolder.worldCount;
        }
        else
        {
            // By default worlds up to index 1 are shown; each fully completed world i raises the
            // limit to i + 2, and the last completed world wins: worlds 1 and 2 complete give 4.
            int finallyInt = 2;
            for (int i = startInt; i < BlueprintHolder.worldCount; i++)
            {
                if (ProgressLoaderSaver.GetWorldProgress(i).levelsCompleted >= BlueprintHolder.levelCount[i])
                    finallyInt = i + 2;
            }

            // The smallest of the feature limit, the world count and the progress limit.
            endInt = Mathf.Min(FeaturesManager.instance.lastWorld + 1, BlueprintHolder.worldCount, finallyInt);
        }

        for (int i = startInt; i < endInt; i++)
        {
            GameObject go = Instantiate(worldButtonPrefab, transform);
            LevelButtonSpawner lbs = go.GetComponentInChildren<LevelButtonSpawner>();
            lbs.Initialize(i, this, false);
            _levelButtonSpawners.Add(lbs);
            _levelButtonSpawnerGameObjects.Add(go);
        }
    }

    public Coroutine Redraw()
    {
        return StartCoroutine(RedrawCr());
    }

    private System.Collections.IEnumerator RedrawCr()
    {
        Clear();
        MakeLevelButtonSpawners();
        for (var i = 0; i < _levelButtonSpawners.Count; i++)
        {
            var lbs = _levelButtonSpawners[i];
            lbs.Redraw();
            // With spawnRate 5 it yields after indices 5, 10, and so on, so the first frame
            // redraws 6 spawners and later frames 5 each.
            if (i > 0 && i % spawnRate == 0) // so that it doesn't re-draw all at once
                yield return null;
        }

        yield return null;
        yield return null;
        OnDidRedraw?.Invoke();
    }

    public void Clear()
    {
        foreach (LevelButtonSpawner lbs in _levelButtonSpawners)
        {
            // Each spawner clears itself before its button object is destroyed.
            lbs.Clear();
        }

        _levelButtonSpawners.Clear();

        foreach (GameObject go in _levelButtonSpawnerGameObjects)
        {
            Destroy(go);
        }

        _levelButtonSpawnerGameObjects.Clear();
    }
}
