using System;
using UnityEngine;

/// <summary>
/// One of a level's three gems: the bubble picks it up on entering, and it comes back on section
/// reset.
/// </summary>
public class Gem : MonoBehaviour
{
    public static event Action<int> OnPickup;

    /// <summary>
    /// Index among the section's gems in blueprint order, set by the section.
    /// </summary>
    public int id { get; set; }

    void Awake()
    {
        GetComponent<SBlock>().OnSectionReset += HandleSectionReset;
    }

    void HandleSectionReset()
    {
        gameObject.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.CompareTag("Bubble")) return;

        gameObject.SetActive(false);
        Audio.Event("gem_pickup");
        if (OnPickup != null) OnPickup(id);
    }
}
