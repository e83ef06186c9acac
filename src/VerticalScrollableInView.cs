/*
 * Each frame, marks the linked scrollable as current while this object's x lies strictly inside
 * the screen width.
 */
using UnityEngine;

public class VerticalScrollableInView : MonoBehaviour
{
    public VerticalScrollable verticalScrollable;

    private void Update()
    {
        if (transform.position.x > 0f && transform.position.x < Screen.width)
        {
            verticalScrollable.SetCurrent();
        }
    }
}
