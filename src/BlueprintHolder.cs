using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the pack of all worlds: the saved file when there is one, else the shipped levels.
/// Every change is written to the saved file at once.
/// </summary>
public static class BlueprintHolder
{
    const string FileName = "levels.json";

    static WorldPack _pack;

    /// <summary>
    /// Loads on first use.
    /// </summary>
    static List<World> worlds
    {
        get
        {
            if (_pack.worlds == null)
            {
                string path = Path.Combine(Application.persistentDataPath, FileName);
                string json = File.Exists(path) ? File.ReadAllText(path) : Resources.Load<TextAsset>("levels").text;
                _pack = JsonUtility.FromJson<WorldPack>(json);
            }
            return _pack.worlds;
        }
    }

    public static int worldCount => worlds.Count;

    /// <summary>
    /// Levels per world, counted afresh on each read.
    /// </summary>
    public static int[] levelCount => worlds.Select(w => w.blueprints.Count).ToArray();

    public static WorldInfo GetWorldInfo(int worldNum)
    {
        return worlds[worldNum].worldInfo;
    }

    /// <summary>
    /// The pack's own blueprint, so edits to it are kept until the next load.
    /// </summary>
    public static Blueprint GetBlueprint(LevelInfo levelInfo)
    {
        return worlds[levelInfo.worldNum].blueprints[levelInfo.levelNum];
    }

    public static bool DoesLevelExist(LevelInfo levelInfo)
    {
        return levelInfo.worldNum >= 0 && levelInfo.worldNum < worldCount
            && levelInfo.levelNum >= 0 && levelInfo.levelNum < worlds[levelInfo.worldNum].blueprints.Count;
    }

    public static void SwapBlueprints(LevelInfo a, LevelInfo b)
    {
        Blueprint blueprint = GetBlueprint(a);
        worlds[a.worldNum].blueprints[a.levelNum] = GetBlueprint(b);
        worlds[b.worldNum].blueprints[b.levelNum] = blueprint;
        Save();
    }

    public static void DeleteBlueprint(LevelInfo levelInfo)
    {
        worlds[levelInfo.worldNum].blueprints.RemoveAt(levelInfo.levelNum);
        Save();
    }

    /// <summary>
    /// Appends the level at the end of the other world; does nothing when there is no such world.
    /// </summary>
    public static void MoveBlueprintToWorld(LevelInfo levelInfo, int worldNum)
    {
        if (worldNum < 0 || worldNum >= worldCount)
            return;
        Blueprint blueprint = GetBlueprint(levelInfo);
        worlds[levelInfo.worldNum].blueprints.RemoveAt(levelInfo.levelNum);
        worlds[worldNum].blueprints.Add(blueprint);
        Save();
    }

    /// <summary>
    /// Inserts a deep copy right after the original.
    /// </summary>
    public static void DuplicateBlueprint(LevelInfo levelInfo)
    {
        Blueprint copy = JsonUtility.FromJson<Blueprint>(JsonUtility.ToJson(GetBlueprint(levelInfo)));
        worlds[levelInfo.worldNum].blueprints.Insert(levelInfo.levelNum + 1, copy);
        Save();
    }

    /// <summary>
    /// Writes the whole pack to the saved file.
    /// </summary>
    public static void Save()
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), JsonUtility.ToJson(_pack));
    }
}
