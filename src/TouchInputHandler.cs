/*
 * Tracks one pointer, the mouse or the first touch, as a per-frame state. The state is down on the
 * press frame, touching afterwards, up on the release frame and then none. LateUpdate advances the
 * one-frame states, so scripts reading it in Update see down and up once each.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchInputHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public enum TouchState { none, down, touching, up }

    public TouchState touchState;

    private int pointerID;
    
    public Vector2 touchPosition
    {
        get
        {
            if (pointerID == -1)
                return Input.mousePosition;
            // Pointer 0 reads the first touch, or zero when there are no touches.
            if (pointerID == 0)
                return Input.touchCount > 0 ? (Vector2) Input.touches[0].position : Vector2.zero;
            return Vector2.zero;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Other pointer ids are ignored, so a second finger cannot change the tracked state.
        if (eventData.pointerId == -1 || eventData.pointerId == 0)
        {
            pointerID = eventData.pointerId;
            touchState = TouchState.down;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.pointerId == -1 || eventData.pointerId == 0)
            touchState = TouchState.up;
    }

    private void LateUpdate()
    {
        if (touchState == TouchState.down) touchState = TouchState.touching;
        else if (touchState == TouchState.up) touchState = TouchState.none;
    }
}
