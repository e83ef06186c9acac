/*
 * Four sprite rotations with explicit values: up 0, left 1, down 2, right 3.
 */
using UnityEngine;

public enum BlockSpriteRotation {
    up = 0,
    left = 1,
    down = 2,
    right = 3
}
