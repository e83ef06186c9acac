using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows which level has a comic, and the run of levels between two comics for the progress dots.
/// </summary>
public class ComicLoader : MonoBehaviour
{
    public static ComicLoader instance;
    /// <summary>
    /// The comic the Comic scene shows.
    /// </summary>
    public static ComicStripSO currentComic;
    public static event Action OnComicProgressionReady;

    public List<ComicStripSO> comicStrips;

    public int numberOfLevelsInSequence { get; private set; }
    public int previousComicLevel { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// True, with currentComic set, when a comic plays before this level. Also works out the
    /// levels from the previous comic of its world (or the first level) up to the next comic (or
    /// the world's end).
    /// </summary>
    public bool TrySetCurrentComic(LevelInfo levelInfo)
    {
        bool isComic = false;
        previousComicLevel = 0;
        int nextComicLevel = BlueprintHolder.levelCount[levelInfo.worldNum];
        foreach (ComicStripSO strip in comicStrips)
        {
            if (strip.levelInfo.worldNum != levelInfo.worldNum) continue;
            int levelNum = strip.levelInfo.levelNum;
            if (levelNum == levelInfo.levelNum)
            {
                currentComic = strip;
                isComic = true;
            }
            if (levelNum <= levelInfo.levelNum) previousComicLevel = Mathf.Max(previousComicLevel, levelNum);
            else nextComicLevel = Mathf.Min(nextComicLevel, levelNum);
        }
        numberOfLevelsInSequence = nextComicLevel - previousComicLevel;
        OnComicProgressionReady?.Invoke();
        return isComic;
    }
}
