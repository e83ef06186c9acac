/*
 * Sets the sprite for the current world number on a SpriteRenderer on this object or a child, or
 * otherwise on a UI Image. It falls back to the first sprite when the list has no entry for that
 * world. It updates on enable and again whenever LevelGenerator raises OnNewSection; the
 * subscription is removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldDependentSprite : MonoBehaviour
{
    public Sprite[] sprites;
    SpriteRenderer _spriteRenderer;
    Image _image;
    
    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        if (!_spriteRenderer)
            _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        
        // The Image is only looked up when no renderer exists, so a renderer takes precedence if
        // both are present.
        if (!_spriteRenderer)
            _image = GetComponent<Image>();
    }
    
    void OnEnable()
    {
        UpdateSprite();
        LevelGenerator.OnNewSection += UpdateSprite;
    }
    
    void OnDisable()
    {
        LevelGenerator.OnNewSection -= UpdateSprite;
    }
    
    /// <summary>
    /// Adapter matching the OnNewSection signature; the section argument is ignored.
    /// </summary>
    void UpdateSprite(LevelSection levelSection)
    {
        UpdateSprite();
    }

    void UpdateSprite()
    {
        if (sprites.Length > CurrentLevel.levelInfo.worldNum)
        {
            if (_spriteRenderer)
            {
                _spriteRenderer.sprite = sprites[CurrentLevel.levelInfo.worldNum];
            }
            else if (_image)
            {
                _image.sprite = sprites[CurrentLevel.levelInfo.worldNum];
            }
        }
        else
        {
            if (_spriteRenderer)
            {
                _spriteRenderer.sprite = sprites[0];
            }
            else if (_image)
            {
                _image.sprite = sprites[0];
            }
        }
    }
}
