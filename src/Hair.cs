/*
 * Each frame, moves the object locally by twenty times the mouse's vertical world position,
 * ignoring the horizontal position.
 */
using UnityEngine;

public class Hair : MonoBehaviour
{
    void Update()
    {
        Vector2 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mouse.x = 0f; 
        mouse *= 20f;
        
        transform.localPosition = mouse;
    }
}
