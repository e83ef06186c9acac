using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One placed block of a section, made from its tile. The section raises its events; the bubble
/// marks its kisses and attaches on it.
/// </summary>
public class SBlock : MonoBehaviour
{
    public bool isSticky;
    public bool isSlippery;

    [Header("References")]
    public Transform art;

    public TileData tile { get; set; }

    public event Action OnInitialize, OnSectionReady, OnSectionReset;

    /// <summary>
    /// Punches the art, not the block, so the collider and an attached bubble stay in place.
    /// </summary>
    public void MarkBubbleKiss()
    {
        Punch(0.15f);
    }

    public void MarkBubbleAttach(bool isAttached)
    {
        // Squashes when the bubble lands and swells when it leaves.
        Punch(isAttached ? -0.1f : 0.1f);
    }

    void Punch(float amount)
    {
        // Completing the last punch first keeps repeated punches from drifting the scale.
        art.DOComplete();
        art.DOPunchScale(amount * Vector3.one, 0.2f, 10, 1f);
    }

    public void Initialize()
    {
        if (OnInitialize != null) OnInitialize();
    }

    public void SetSectionReady()
    {
        if (OnSectionReady != null) OnSectionReady();
    }

    public void ResetBlock()
    {
        if (OnSectionReset != null) OnSectionReset();
    }
}
