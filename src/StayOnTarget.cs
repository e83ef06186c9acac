/*
 * Each LateUpdate, copies the pose of the named target if it is registered.
 */
using UnityEngine;

public class StayOnTarget : MonoBehaviour {

    public string targetName;

    private void LateUpdate()
    {
        if (!NamedTarget.namedTargets.ContainsKey(targetName)) return;
        var namedTarget = NamedTarget.namedTargets[targetName];
        var targetTransform = namedTarget.transform;
        if (namedTarget.isInWorldSpace)
        {
            // Projects world-space targets through their reference camera into screen coordinates
            // for this object.
            transform.position = namedTarget.referenceCamera.WorldToScreenPoint(targetTransform.position);
        }
        else transform.position = targetTransform.position;
        transform.rotation = targetTransform.rotation;
    }
}
