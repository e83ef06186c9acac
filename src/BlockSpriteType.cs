/*
 * Seven block sprite shapes with default numbering, from side at 0 to inside at 6.
 */
using UnityEngine;

public enum BlockSpriteType {
    side,
    corner,
    horseshoe,
    twoSides,
    fourSides,
    none,
    inside
}
