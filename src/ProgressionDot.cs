/*
 * A dot whose inner colour shifts from activeColor toward hideColor as the broadcast progress
 * moves away from its placement.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressionDot : MonoBehaviour
{
    public Color hideColor, activeColor;

    [Header("References")]
    public Image innerDot;

    private float _placement;

    public void Init(float placement)
    {
        _placement = placement;
        // The subscription happens in Init rather than OnEnable, so each dot must be initialised
        // once; OnDisable removes it.
        Progress.OnProgress += HandleProgress;
    }

    private void OnDisable()
    {
        Progress.OnProgress -= HandleProgress;
    }

    private void HandleProgress(float progress)
    {
        // Lerp clamps t to 0..1: a distance of 0 gives activeColor, 0.5 gives halfway, and 1 or
        // more gives hideColor.
        innerDot.color = Color.Lerp(activeColor, hideColor, Mathf.Abs(progress - _placement));
    }
}
