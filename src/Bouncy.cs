using UnityEngine;

/// <summary>
/// Launches the bubble upward when it hits within inAngleFromDirection of direction.
/// </summary>
public class Bouncy : MonoBehaviour
{
    public Vector2 direction = Vector2.up;
    public float inAngleFromDirection = 45f;
    public float bounceSpeed = 10f;

    public void TriggerBouncy()
    {
        Bubble.instance.SetInAirVelocityY(bounceSpeed);
    }
}
