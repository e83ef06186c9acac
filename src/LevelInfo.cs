using System;

/// <summary>
/// Names one level: its world and its place in that world, both from 0.
/// </summary>
[Serializable]
public struct LevelInfo
{
    public int worldNum;
    public int levelNum;

    public LevelInfo(int worldNum, int levelNum)
    {
        this.worldNum = worldNum;
        this.levelNum = levelNum;
    }

    /// <summary>
    /// The level's name in analytics, e.g. "1-0".
    /// </summary>
    public override string ToString()
    {
        return worldNum + "-" + levelNum;
    }
}
