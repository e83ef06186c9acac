/*
 * On enable, tints the sprite renderer on this object or a child with the color for the current
 * world number. It falls back to the first color when the list has no entry for that world.
 */
using UnityEngine;

public class WorldDependentColor : MonoBehaviour
{
    public Color[] colors;

    SpriteRenderer _spriteRenderer;
    
    void OnEnable()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        if (!_spriteRenderer)
            _spriteRenderer = GetComponentInChildren<SpriteRenderer>();

        if (colors.Length > CurrentLevel.levelInfo.worldNum)
        {
            _spriteRenderer.color = colors[CurrentLevel.levelInfo.worldNum];
        }
        else
        {
            _spriteRenderer.color = colors[0];
        }
    }
}
