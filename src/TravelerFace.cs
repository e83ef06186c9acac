/*
 * Places a face lookFactor along the Traveler's direction. It snaps there at once on reset and
 * tweens there over switchLookDirectionDuration on each turn.
 */
using DG.Tweening;
using UnityEngine;

public class TravelerFace : MonoBehaviour
{
    public float lookFactor;
    public float switchLookDirectionDuration;

    [Header("References")]
    public Traveler traveler;

    private void Awake()
    {
        traveler.OnTurn += HandleTurn;
        traveler.OnReset += HandleReset;
    }

    void HandleReset()
    {
        transform.localPosition = traveler.direction * lookFactor;
    }

    void HandleTurn(Vector2 direction)
    { 
        transform.DOLocalMove(direction * lookFactor, switchLookDirectionDuration);
    }
}
