/*
 * Each frame, offsets an object from its local start position toward a target: the Bubble, or
 * otherFollowTarget when stopFollowBubble is set. The offset is a fraction of the gap between the
 * parent and that target, capped at maxFollow. With ExecuteInEditMode it also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FollowBubble : MonoBehaviour
{
    public bool stopFollowBubble;
    public Transform otherFollowTarget;
    public float followAmount = 0.1f;
    public float maxFollow = 1f;

    public Vector2 localStartPosition;

    void Update()
    {
        if (Bubble.instance && Bubble.instance.isDead)
            return;

        Vector2 followVector;
        
        if (stopFollowBubble)
        {
            followVector = transform.parent.position - otherFollowTarget.position;
        }
        else if (Bubble.instance && !Bubble.instance.isHidden)
        {
            followVector = transform.parent.position - Bubble.instance.transform.position;
        }
        else
        {
            followVector = Vector2.zero;
        }
        followVector = -followVector * followAmount;
        // With followAmount 0.1, a target 20 units away gives an offset of 2, which is clamped to
        // 1 at the default maxFollow.
        followVector = Vector2.ClampMagnitude(followVector, maxFollow);


        // Resetting to localStartPosition first keeps the offsets from piling up over frames.
        transform.localPosition = localStartPosition;
        transform.position = (Vector2)transform.position + followVector;
    }
}
