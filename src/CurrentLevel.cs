/// <summary>
/// The level being played or edited, and how it is played.
/// </summary>
public static class CurrentLevel
{
    public static LevelInfo levelInfo;
    public static PlayType playType;

    /// <summary>
    /// The saved progress of the current level, read afresh.
    /// </summary>
    public static LevelProgress progress => ProgressLoaderSaver.GetLevelProgress(levelInfo);

    public static void SetLevel(LevelInfo newLevelInfo)
    {
        levelInfo = newLevelInfo;
    }

    /// <summary>
    /// Goes to the next level of the world, else to the first of the next world; false and no
    /// change when there is none.
    /// </summary>
    public static bool NextLevel()
    {
        if (!CheckNextLevel())
            return false;
        levelInfo = GetNextLevel();
        return true;
    }

    public static bool CheckNextLevel()
    {
        return BlueprintHolder.DoesLevelExist(GetNextLevel());
    }

    /// <summary>
    /// Goes to the previous level, else to the last of the previous world; no change before the
    /// first.
    /// </summary>
    public static void PreviousLevel()
    {
        LevelInfo previous = levelInfo.levelNum > 0
            ? new LevelInfo(levelInfo.worldNum, levelInfo.levelNum - 1)
            : new LevelInfo(levelInfo.worldNum - 1, levelInfo.worldNum > 0 ? BlueprintHolder.levelCount[levelInfo.worldNum - 1] - 1 : 0);
        if (BlueprintHolder.DoesLevelExist(previous))
            levelInfo = previous;
    }

    static LevelInfo GetNextLevel()
    {
        var next = new LevelInfo(levelInfo.worldNum, levelInfo.levelNum + 1);
        return BlueprintHolder.DoesLevelExist(next) ? next : new LevelInfo(levelInfo.worldNum + 1, 0);
    }
}
