using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the player's progress in PlayerPrefs as one JSON string, read afresh on each call.
/// </summary>
public static class ProgressLoaderSaver
{
    const string Key = "progress";

    public static event Action<LevelInfo, LevelStats, bool> OnCompleteLevel;

    /// <summary>
    /// Story totals of one world.
    /// </summary>
    public struct WorldProgress
    {
        public int worldNum;
        public int levelsCompleted;
        public int gems;
        public int challengesCompleted;
        public float totalTime;
        public float totalRealtime;
        public int totalJumps;
    }

    /// <summary>
    /// The saved form: the last completed level, and each played level with its progress at the
    /// same index.
    /// </summary>
    [Serializable]
    class SaveData
    {
        public LevelInfo currentLevel = new LevelInfo(1, 0);
        public List<LevelInfo> levels = new List<LevelInfo>();
        public List<LevelProgress> progress = new List<LevelProgress>();

        /// <summary>
        /// A level not played yet gets a fresh entry, kept only when the data is saved.
        /// </summary>
        public LevelProgress Get(LevelInfo levelInfo)
        {
            if (!levels.Contains(levelInfo))
            {
                levels.Add(levelInfo);
                progress.Add(new LevelProgress());
            }
            return progress[levels.IndexOf(levelInfo)];
        }
    }

    static SaveData Load()
    {
        return JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString(Key, "{}"));
    }

    static void Save(SaveData data)
    {
        PlayerPrefs.SetString(Key, JsonUtility.ToJson(data));
    }

    public static LevelProgress GetLevelProgress(LevelInfo levelInfo)
    {
        return Load().Get(levelInfo);
    }

    public static LevelInfo GetCurrentLevel()
    {
        return Load().currentLevel;
    }

    public static WorldProgress GetWorldProgress(int worldNum)
    {
        SaveData data = Load();
        var worldProgress = new WorldProgress { worldNum = worldNum };
        for (int i = 0; i < BlueprintHolder.levelCount[worldNum]; i++)
        {
            LevelProgress levelProgress = data.Get(new LevelInfo(worldNum, i));
            LevelStats stats = levelProgress.levelStats;
            if (levelProgress.levelStatsChallenge.isCompleted)
                worldProgress.challengesCompleted++;
            if (!stats.isCompleted)
                continue;
            worldProgress.levelsCompleted++;
            worldProgress.gems += Array.FindAll(stats.gems, g => g).Length;
            worldProgress.totalTime += stats.time;
            worldProgress.totalRealtime += stats.realtime;
            worldProgress.totalJumps += stats.jumps;
        }
        return worldProgress;
    }

    /// <summary>
    /// Completed story levels over all levels, from 0 to 1; the custom world 0 does not count.
    /// </summary>
    public static float GetTotalProgress()
    {
        int completed = 0, total = 0;
        for (int w = 1; w < BlueprintHolder.worldCount; w++)
        {
            completed += GetWorldProgress(w).levelsCompleted;
            total += BlueprintHolder.levelCount[w];
        }
        return completed / (float)total;
    }

    /// <summary>
    /// Keeps the best of each field (lowest time, realtime and jumps, every gem ever taken), makes
    /// the level the current one, saves, and returns the stored best.
    /// </summary>
    public static LevelStats CompleteLevel(LevelInfo levelInfo, LevelStats stats, bool isChallenge)
    {
        SaveData data = Load();
        LevelProgress levelProgress = data.Get(levelInfo);
        LevelStats best = isChallenge ? levelProgress.levelStatsChallenge : levelProgress.levelStats;
        if (best.isCompleted)
        {
            best.time = Mathf.Min(best.time, stats.time);
            best.realtime = Mathf.Min(best.realtime, stats.realtime);
            best.jumps = Mathf.Min(best.jumps, stats.jumps);
            for (int i = 0; i < best.gems.Length; i++)
                best.gems[i] |= stats.gems[i];
        }
        else
        {
            best = stats;
            best.gems = (bool[])stats.gems.Clone();
        }
        best.isCompleted = true;

        if (isChallenge)
            levelProgress.levelStatsChallenge = best;
        else
            levelProgress.levelStats = best;
        data.currentLevel = levelInfo;
        Save(data);

        OnCompleteLevel?.Invoke(levelInfo, stats, isChallenge);
        return best;
    }

    public static void ResetProgress()
    {
        PlayerPrefs.DeleteKey(Key);
    }

    /// <summary>
    /// Marks every level of every world completed; levels not yet completed get zeroed stats.
    /// </summary>
    public static void UnlockAll()
    {
        SaveData data = Load();
        for (int w = 0; w < BlueprintHolder.worldCount; w++)
        {
            for (int i = 0; i < BlueprintHolder.levelCount[w]; i++)
            {
                LevelProgress levelProgress = data.Get(new LevelInfo(w, i));
                if (!levelProgress.levelStats.isCompleted)
                    levelProgress.levelStats = new LevelStats(true);
            }
        }
        Save(data);
    }
}
