global using LevelStats = LevelProgress.LevelStats;
using System;

/// <summary>
/// The best results of one level, in story and in challenge play.
/// </summary>
[Serializable]
public class LevelProgress
{
    public LevelStats levelStats = new LevelStats(false);
    public LevelStats levelStatsChallenge = new LevelStats(false);

    /// <summary>
    /// One run's or the best results; gems holds a flag per gem, indexed by the gem id.
    /// </summary>
    [Serializable]
    public struct LevelStats
    {
        public bool isCompleted;
        public float time;
        public float realtime;
        public int jumps;
        public bool[] gems;

        public LevelStats(bool isCompleted)
        {
            this.isCompleted = isCompleted;
            time = 0f;
            realtime = 0f;
            jumps = 0;
            gems = new bool[3];
        }
    }
}
