/*
 * Runs ComicLoader.TrySetCurrentComic over five levels of a started game and checks which strip
 * becomes current, the two sequence counts it leaves, and that its ready event fires on each call.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

public class ComicTests
{
    static ComicStripSO Strip(int world, int level)
    {
        ComicStripSO strip = ScriptableObject.CreateInstance<ComicStripSO>();
        strip.levelInfo = new LevelInfo(world, level);
        return strip;
    }

    /// <summary>
    /// A level's comic is found, and the run of levels between comics counted (world 1 has three
    /// levels, world 2 a comic at its second).
    /// </summary>
    [Fact]
    public void FindsTheComicAndCountsTheSequence()
    {
        using var game = new GameRun();
        ComicLoader loader = Make.Add<ComicLoader>("ComicLoader");
        ComicStripSO first = Strip(1, 0), last = Strip(1, 2);
        // The strips are listed out of level order, so finding a level's comic must not depend on
        // list order.
        loader.comicStrips = new List<ComicStripSO> { Strip(2, 1), last, first };
        int ready = 0;
        ComicLoader.OnComicProgressionReady += () => ready++;

        void Check(int world, int level, bool isComic, ComicStripSO current, int previous, int count)
        {
            Assert.Equal(isComic, loader.TrySetCurrentComic(new LevelInfo(world, level)));
            Assert.Same(current, ComicLoader.currentComic);
            Assert.Equal((previous, count), (loader.previousComicLevel, loader.numberOfLevelsInSequence));
        }
        Check(1, 0, true, first, 0, 2);
        // A level without a comic keeps the last strip found as current.
        Check(1, 1, false, first, 0, 2);
        Check(1, 2, true, last, 2, 1);
        Check(2, 0, false, last, 0, 1);
        Check(2, 2, false, last, 1, 2);
        // Five checks and five events: the event fires whether or not the level has a comic.
        Assert.Equal(5, ready);
    }
}
