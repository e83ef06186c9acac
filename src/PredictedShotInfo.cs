/*
 * ShotType marks a shot as notLegal or normal. PredictedShotInfo bundles that type with a danger
 * flag and a RegisterTrajectory.
 */
using UnityEngine;

public enum ShotType {
    notLegal,
    normal
}

public struct PredictedShotInfo {
    public ShotType shotType;
    public bool isDangerous;
    public RegisterTrajectory registerTrajectory;
}
