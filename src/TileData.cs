using System;
using UnityEngine;

/// <summary>
/// One placed block: its type, its cell centre (e.g. 2.5, -0.5) and its rotation in degrees.
/// </summary>
[Serializable]
public class TileData
{
    public BlockType blockType;
    public Vector2 position;
    public float rotation;
}
