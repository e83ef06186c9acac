/*
 * Calls ProgressLoaderSaver and CurrentLevel directly on a booted game, checking how a completed
 * run merges into the saved bests, how next and previous levels step across world ends, and which
 * level buttons stay locked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using LevelStats = LevelProgress.LevelStats;

/// <summary>
/// Levels and progress: the saved bests, the order of levels and the level select's locks.
/// </summary>
public class LevelTests
{
    static LevelStats Stats(float time, float realtime, int jumps, params bool[] gems)
    {
        return new LevelStats(true) { time = time, realtime = realtime, jumps = jumps, gems = gems };
    }

    [Fact]
    public void CompletingKeepsTheBestAndReportsTheRun()
    {
        using var game = new GameRun();
        var runs = new List<LevelStats>();
        // The handler records each run as passed in, not the merged best.
        ProgressLoaderSaver.OnCompleteLevel += (level, stats, challenge) => runs.Add(stats);
        var level = new LevelInfo(1, 1);

        // The second run is slower with more jumps but a shorter real time.
        ProgressLoaderSaver.CompleteLevel(level, Stats(5, 6, 2, true, false, false), false);
        // Bests merge field by field: time min(5,7) = 5, realtime min(6,1) = 1, jumps min(2,4) =
        // 2, and gems are ORed, so T,F,F with F,T,F gives T,T,F.
        LevelStats best = ProgressLoaderSaver.CompleteLevel(level, Stats(7, 1, 4, false, true, false), false);
        Assert.Equal((5f, 1f, 2), (best.time, best.realtime, best.jumps));
        Assert.Equal(new[] { true, true, false }, best.gems);
        Assert.Equal(7f, runs[1].time);
        LevelProgress saved = ProgressLoaderSaver.GetLevelProgress(level);
        Assert.Equal((5f, 1f, 2), (saved.levelStats.time, saved.levelStats.realtime, saved.levelStats.jumps));
        Assert.False(saved.levelStatsChallenge.isCompleted);

        // A challenge run is kept apart: it sets levelStatsChallenge and leaves the story time at
        // 5; the completed level also becomes the current one.
        ProgressLoaderSaver.CompleteLevel(level, Stats(9, 9, 9, false, false, true), true);
        saved = ProgressLoaderSaver.GetLevelProgress(level);
        Assert.Equal(9f, saved.levelStatsChallenge.time);
        Assert.Equal(5f, saved.levelStats.time);
        Assert.Equal(level, ProgressLoaderSaver.GetCurrentLevel());
        Assert.Equal(3, runs.Count);
    }

    [Fact]
    public void NextAndPreviousLevelCrossWorldEnds()
    {
        using var game = new GameRun();
        CurrentLevel.SetLevel(new LevelInfo(1, 2));
        // 1-2 is world 1's last level, so the next crosses into 2-0 and the previous crosses back.
        Assert.True(CurrentLevel.CheckNextLevel());
        Assert.True(CurrentLevel.NextLevel());
        Assert.Equal(new LevelInfo(2, 0), CurrentLevel.levelInfo);
        CurrentLevel.PreviousLevel();
        Assert.Equal(new LevelInfo(1, 2), CurrentLevel.levelInfo);

        CurrentLevel.SetLevel(new LevelInfo(2, 2));
        // 2-2 has no next: both calls report false and the level stays put.
        Assert.False(CurrentLevel.CheckNextLevel());
        Assert.False(CurrentLevel.NextLevel());
        Assert.Equal(new LevelInfo(2, 2), CurrentLevel.levelInfo);

        CurrentLevel.SetLevel(new LevelInfo(0, 0));
        // 0-0 has no previous level, so it stays.
        CurrentLevel.PreviousLevel();
        Assert.Equal(new LevelInfo(0, 0), CurrentLevel.levelInfo);
    }

    [Fact]
    public void LevelSelectLocksFollowProgressAcrossWorlds()
    {
        using var game = new GameRun();
        for (int i = 0; i < 3; i++)
        {
            ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, i), new LevelStats(true), false);
        }
        game.Boot();
        game.Do("wait 1.5\nclick Play\nwait 2");
        var buttons = (LevelButton[])Object.FindObjectsOfType(typeof(LevelButton));
        Assert.Equal(8, buttons.Length);
        // Sorted so the result does not depend on find order; with world 1 done, 2-0 is open while
        // 2-1 and 2-2 stay locked.
        string locked = string.Join(" ", buttons.Where(b => b.lockedImage.enabled).Select(b => b.levelInfo.ToString()).OrderBy(s => s));
        Assert.Equal("2-1 2-2", locked);
    }
}
