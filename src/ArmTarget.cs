using DG.Tweening;
using UnityEngine;

/// <summary>
/// The target the comic's robot arm reaches for; folding out moves it to foldOutTarget.
/// </summary>
public class ArmTarget : MonoBehaviour
{
    public Transform foldOutTarget;
    public float foldOutTime;
    public Ease foldOutEase;

    /// <summary>
    /// Unscaled, so it runs while time is stopped; yield it to wait for the end.
    /// </summary>
    public YieldInstruction FoldOut()
    {
        return transform.DOMove(foldOutTarget.position, foldOutTime)
            .SetEase(foldOutEase)
            .SetUpdate(true)
            .WaitForCompletion();
    }
}
