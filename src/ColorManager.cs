/*
 * Maps string keys to per-world color tables and returns the color for the current level's world.
 * An unknown key falls back to the backup table.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorManager : MonoBehaviour
{

    public static ColorManager instance;

    public WorldColorsSO backupWorldColorsSO;
    public WorldColorsSO[] worldColorSOs;
    public Dictionary<string, WorldColorsSO> worldColorDictionary = new Dictionary<string, WorldColorsSO>();

    private void Awake()
    {
        instance = this;
        
        // Convert array to dictionary
        foreach (WorldColorsSO worldColorSO in worldColorSOs)
        {
            // A duplicate key makes Dictionary.Add throw, which ends Awake before the remaining
            // entries are added.
            worldColorDictionary.Add(worldColorSO.key, worldColorSO);
        }
    }

    public Color GetCurrentColor(string key)
    {
        return GetColor(key, CurrentLevel.levelInfo.worldNum);
    }

    private Color GetColor(string key, int worldNum)
    {
        WorldColorsSO worldColorSO = GetWorldColorSO(key);
        // Clamps the world number into the table. For example, world 7 with 5 colors gives index
        // 4, and a negative world gives index 0.
        worldNum = Mathf.RoundToInt(Mathf.Clamp(worldNum, 0, worldColorSO.worldColors.Length - 1));
        
        return worldColorSO.worldColors[worldNum];
    }


    private WorldColorsSO GetWorldColorSO(string key)
    {
        WorldColorsSO worldColorSO = null;
        worldColorDictionary.TryGetValue(key, out worldColorSO);
        // A missing key leaves the value null, and Unity's null check also rejects a destroyed
        // asset, so either case returns the backup table.
        return worldColorSO ? worldColorSO : backupWorldColorsSO;
    }
}
