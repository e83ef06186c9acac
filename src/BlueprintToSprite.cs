using UnityEngine;

/// <summary>
/// Draws a level's silhouette: one filled cell per tile over the level's bounds.
/// </summary>
public static class BlueprintToSprite
{
    public static Sprite Generate(Blueprint blueprint, BlueprintToSpriteOptionsSO options)
    {
        // Bounds in cells; they always hold the origin cell, so an empty level gives one cell.
        int minX = 0, minY = 0, maxX = 0, maxY = 0;
        foreach (TileData tile in blueprint.tiles)
        {
            minX = Mathf.Min(minX, Mathf.FloorToInt(tile.position.x));
            minY = Mathf.Min(minY, Mathf.FloorToInt(tile.position.y));
            maxX = Mathf.Max(maxX, Mathf.FloorToInt(tile.position.x));
            maxY = Mathf.Max(maxY, Mathf.FloorToInt(tile.position.y));
        }

        int cell = options.pixelsPerTile;
        var texture = new Texture2D((maxX - minX + 1) * cell, (maxY - minY + 1) * cell);
        texture.filterMode = FilterMode.Point;
        for (int x = 0; x < texture.width; x++)
            for (int y = 0; y < texture.height; y++)
                texture.SetPixel(x, y, options.backgroundColor);

        foreach (TileData tile in blueprint.tiles)
        {
            int left = (Mathf.FloorToInt(tile.position.x) - minX) * cell;
            int bottom = (Mathf.FloorToInt(tile.position.y) - minY) * cell;
            for (int x = 0; x < cell; x++)
                for (int y = 0; y < cell; y++)
                    texture.SetPixel(left + x, bottom + y, options.fillColor);
        }
        texture.Apply();

        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));
    }
}
