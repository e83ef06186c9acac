using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level as data: its info and its placed blocks.
/// </summary>
[Serializable]
public class Blueprint
{
    public BlueprintInfo info;
    public List<TileData> tiles;

    /// <summary>
    /// The first tile of that type, or null.
    /// </summary>
    public TileData GetTileOfType(BlockType blockType)
    {
        return tiles.Find(t => t.blockType == blockType);
    }

    /// <summary>
    /// Writes the whole pack holding this blueprint, so the next start loads it.
    /// </summary>
    public void SaveToFile()
    {
        BlueprintHolder.Save();
    }
}
