/*
 * Thirty block kinds with explicit integer codes from 0 (regular) to 29 (current). The explicit
 * numbers keep each name's value fixed even if members are reordered.
 */
using UnityEngine;
public enum BlockType {
    regular = 0,
    deadly = 1,
    start = 2,
    end = 3,
    power = 4,
    valuable = 5,
    pinwheel = 6,
    deadlyTravel = 7,
    key = 8,
    keyBlock = 9,
    vanishBlock = 10,
    upBlock = 11,
    spikeEdges = 12,
    enemyNormal = 13,
    cannon = 14,
    expanderSpike = 15,
    superBouncy = 16,
    stickyBlock = 17,
    rotatingBlock = 18,
    aimingCannon = 19,
    stickySpecial = 20,
    stickyReverse = 21,
    stickyNormal = 22,
    oneWay = 23,
    inverseLock = 24,
    powerNograv = 25,
    movingBlock = 26,
    ice = 27,
    water = 28,
    current = 29,
}
