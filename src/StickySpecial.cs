/*
 * Component holding a single gravity value for other code to read.
 */
using UnityEngine;

public class StickySpecial : MonoBehaviour
{
    public float gravity;
}
