using UnityEngine;

/// <summary>
/// Marks an enemy block, so a level's enemies can be counted.
/// </summary>
public class Enemy : MonoBehaviour
{
}
