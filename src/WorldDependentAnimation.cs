/*
 * Each LateUpdate, replaces the renderer's current sprite with the sprite of the same name from
 * the sheet for the current world number. Worlds beyond the sheet list leave the sprite unchanged.
 */
using System;
using UnityEngine;

public class WorldDependentAnimation : MonoBehaviour
{
    public SpriteSheet[] spriteSheets;

    SpriteRenderer _spriteRenderer;
    
    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        if (!_spriteRenderer)
            _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    void LateUpdate()
    {
        if (spriteSheets.Length > CurrentLevel.levelInfo.worldNum)
        {
            var spriteName = _spriteRenderer.sprite.name;
            var sheet = spriteSheets[CurrentLevel.levelInfo.worldNum];
            // Array.Find returns null when the sheet has no sprite with that name, which leaves
            // the renderer without a sprite.
            var sprite = Array.Find(sheet.sprites, item => item.name == spriteName);
            _spriteRenderer.sprite = sprite;
        }
    }
}
