using UnityEngine;

/// <summary>
/// How a level's silhouette is drawn: cell size in pixels and the two colours.
/// </summary>
public class BlueprintToSpriteOptionsSO : ScriptableObject
{
    public int pixelsPerTile = 8;
    public Color fillColor = Color.white;
    public Color backgroundColor = Color.clear;
}
