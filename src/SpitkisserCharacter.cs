/*
 * Three character choices, ymer, crush and sweetheart, numbered 0 to 2 by default.
 */
using UnityEngine;

public enum SpitkisserCharacter {
    ymer,
    crush,
    sweetheart
}
