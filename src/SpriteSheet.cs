/*
 * Serializable sprite list, so arrays of sheets can be edited in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class SpriteSheet
{
    public Sprite[] sprites;
}
