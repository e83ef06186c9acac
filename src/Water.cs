/*
 * Returns the serialized current strength times the object's up axis as a vector.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    [SerializeField]
    float current;
    public Vector2 GetCurrent()
    {
        return current * transform.up;
    }
}
