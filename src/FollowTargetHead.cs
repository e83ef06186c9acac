/*
 * Moves an object from its local start position toward followTarget, by followAmount of the
 * parent-to-target offset capped at maxFollow. Because of ExecuteInEditMode it also runs in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FollowTargetHead : MonoBehaviour
{
    public Transform followTarget;

    public Vector2 localStartPosition;

    public float followAmount = .1f;
    public float maxFollow=1;

    // Update is called once per frame
    void Update()
    {
        var vec = (Vector2) (transform.parent.position - followTarget.position);
        vec = -vec * followAmount;
        vec = Vector2.ClampMagnitude(vec, maxFollow);
        transform.localPosition = localStartPosition;
        transform.position = (Vector2) transform.position + vec;
    }
}
