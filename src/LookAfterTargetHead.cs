/*
 * Turns an object's forward axis away from defaultTarget, using the parent's up as up. Because of
 * ExecuteInEditMode it also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAfterTargetHead : MonoBehaviour
{
    public float lookAfterAmount;
    public float lookAfterMax;

    public Transform defaultTarget;
    
    private Vector2 _target;

    // Update is called once per frame
    void Update()
    {
        _target = defaultTarget.position;

        var vec = -_target + (Vector2)transform.position;
        var vecLen = vec.magnitude;
        // The blend grows with distance, up to lookAfterMax. For example, a distance of 2 with
        // lookAfterAmount 0.1 gives 0.2, while a distance of 0 keeps straight forward.
        Vector3 newvec = Vector3.Lerp(Vector3.forward, vec.normalized, Mathf.Clamp(vecLen * lookAfterAmount, 0, lookAfterMax));
        transform.rotation = Quaternion.LookRotation(newvec, transform.parent.transform.up);
    }
}
