using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using LevelStats = LevelProgress.LevelStats;

/// <summary>
/// Levels and progress: the saved bests, the totals, the order of levels and the level management.
/// </summary>
public class LevelTests
{
    static LevelStats Stats(float time, float realtime, int jumps, params bool[] gems)
    {
        return new LevelStats(true) { time = time, realtime = realtime, jumps = jumps, gems = gems };
    }

    static string Titles(int world)
    {
        return string.Join(",", Enumerable.Range(0, BlueprintHolder.levelCount[world])
            .Select(i => BlueprintHolder.GetBlueprint(new LevelInfo(world, i)).info.title));
    }

    [Fact]
    public void CompletingKeepsTheBestAndReportsTheRun()
    {
        using var game = new GameRun();
        var runs = new List<LevelStats>();
        ProgressLoaderSaver.OnCompleteLevel += (level, stats, challenge) => runs.Add(stats);
        var level = new LevelInfo(1, 1);

        ProgressLoaderSaver.CompleteLevel(level, Stats(5, 6, 4, true, false, false), false);
        LevelStats best = ProgressLoaderSaver.CompleteLevel(level, Stats(7, 1, 2, false, true, false), false);
        Assert.Equal((5f, 1f, 2), (best.time, best.realtime, best.jumps));
        Assert.Equal(new[] { true, true, false }, best.gems);
        Assert.Equal(7f, runs[1].time);
        LevelProgress saved = ProgressLoaderSaver.GetLevelProgress(level);
        Assert.Equal((5f, 1f, 2), (saved.levelStats.time, saved.levelStats.realtime, saved.levelStats.jumps));
        Assert.False(saved.levelStatsChallenge.isCompleted);

        ProgressLoaderSaver.CompleteLevel(level, Stats(9, 9, 9, false, false, true), true);
        saved = ProgressLoaderSaver.GetLevelProgress(level);
        Assert.Equal(9f, saved.levelStatsChallenge.time);
        Assert.Equal(5f, saved.levelStats.time);
        Assert.Equal(level, ProgressLoaderSaver.GetCurrentLevel());
        Assert.Equal(3, runs.Count);
    }

    [Fact]
    public void WorldAndTotalProgressCountStoryLevels()
    {
        using var game = new GameRun();
        Assert.Equal(0f, ProgressLoaderSaver.GetTotalProgress());
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(0, 0), Stats(1, 1, 1), false);
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, 0), Stats(2, 3, 4, true, true, false), false);
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, 2), Stats(1, 1, 1, false, false, true), false);
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(2, 2), Stats(1, 1, 1, true, true, true), true);

        ProgressLoaderSaver.WorldProgress world = ProgressLoaderSaver.GetWorldProgress(1);
        Assert.Equal((1, 2, 3, 0), (world.worldNum, world.levelsCompleted, world.gems, world.challengesCompleted));
        Assert.Equal((3f, 4f, 5), (world.totalTime, world.totalRealtime, world.totalJumps));
        world = ProgressLoaderSaver.GetWorldProgress(2);
        Assert.Equal((0, 0, 1), (world.levelsCompleted, world.gems, world.challengesCompleted));
        Assert.Equal(2f / 6, ProgressLoaderSaver.GetTotalProgress(), 0.001f);

        ProgressLoaderSaver.UnlockAll();
        Assert.Equal(1f, ProgressLoaderSaver.GetTotalProgress());
        Assert.Equal(2f, ProgressLoaderSaver.GetLevelProgress(new LevelInfo(1, 0)).levelStats.time);
        Assert.Equal(2, ProgressLoaderSaver.GetWorldProgress(0).levelsCompleted);

        ProgressLoaderSaver.ResetProgress();
        Assert.Equal(0f, ProgressLoaderSaver.GetTotalProgress());
        Assert.Equal(new LevelInfo(1, 0), ProgressLoaderSaver.GetCurrentLevel());
    }

    [Fact]
    public void NextAndPreviousLevelCrossWorldEnds()
    {
        using var game = new GameRun();
        CurrentLevel.SetLevel(new LevelInfo(1, 2));
        Assert.True(CurrentLevel.CheckNextLevel());
        Assert.True(CurrentLevel.NextLevel());
        Assert.Equal(new LevelInfo(2, 0), CurrentLevel.levelInfo);
        CurrentLevel.PreviousLevel();
        Assert.Equal(new LevelInfo(1, 2), CurrentLevel.levelInfo);

        CurrentLevel.SetLevel(new LevelInfo(2, 2));
        Assert.False(CurrentLevel.CheckNextLevel());
        Assert.False(CurrentLevel.NextLevel());
        Assert.Equal(new LevelInfo(2, 2), CurrentLevel.levelInfo);

        CurrentLevel.SetLevel(new LevelInfo(0, 0));
        CurrentLevel.PreviousLevel();
        Assert.Equal(new LevelInfo(0, 0), CurrentLevel.levelInfo);

        ProgressLoaderSaver.CompleteLevel(new LevelInfo(0, 0), Stats(3, 3, 3), false);
        Assert.Equal(3f, CurrentLevel.progress.levelStats.time);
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
        string locked = string.Join(" ", buttons.Where(b => b.lockedImage.enabled).Select(b => b.levelInfo.ToString()).OrderBy(s => s));
        Assert.Equal("2-1 2-2", locked);
    }

    [Fact]
    public void LevelManagementSurvivesAReload()
    {
        using var game = new GameRun();
        void After(System.Action change, string worlds)
        {
            change();
            game.Boot();
            Assert.Equal(worlds, Titles(0) + "|" + Titles(1) + "|" + Titles(2));
        }
        After(() => BlueprintHolder.SwapBlueprints(new LevelInfo(1, 0), new LevelInfo(1, 2)),
            "Custom 1,Custom 2|Sticky wall,Spikes,First jump|Pool,Float,Crawlers");
        After(() =>
        {
            BlueprintHolder.DuplicateBlueprint(new LevelInfo(0, 0));
            Assert.NotSame(BlueprintHolder.GetBlueprint(new LevelInfo(0, 0)).tiles[0], BlueprintHolder.GetBlueprint(new LevelInfo(0, 1)).tiles[0]);
        }, "Custom 1,Custom 1,Custom 2|Sticky wall,Spikes,First jump|Pool,Float,Crawlers");
        After(() => BlueprintHolder.MoveBlueprintToWorld(new LevelInfo(2, 0), 0),
            "Custom 1,Custom 1,Custom 2,Pool|Sticky wall,Spikes,First jump|Float,Crawlers");
        After(() => BlueprintHolder.DeleteBlueprint(new LevelInfo(0, 2)),
            "Custom 1,Custom 1,Pool|Sticky wall,Spikes,First jump|Float,Crawlers");
        Assert.Equal(new[] { 3, 3, 2 }, BlueprintHolder.levelCount);

        Blueprint copy = BlueprintHolder.GetBlueprint(new LevelInfo(0, 1));
        int tiles = copy.tiles.Count;
        After(() =>
        {
            copy.tiles.RemoveAt(tiles - 1);
            copy.info.title = "Edited";
            copy.SaveToFile();
        }, "Custom 1,Edited,Pool|Sticky wall,Spikes,First jump|Float,Crawlers");
        Assert.Equal(tiles - 1, BlueprintHolder.GetBlueprint(new LevelInfo(0, 1)).tiles.Count);
        Assert.Equal(BlockType.start, BlueprintHolder.GetBlueprint(new LevelInfo(0, 1)).GetTileOfType(BlockType.start).blockType);
        Assert.Null(BlueprintHolder.GetBlueprint(new LevelInfo(0, 1)).GetTileOfType(BlockType.deadly));
    }
}
