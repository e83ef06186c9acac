/*
 * Squashes the object with a DOTween scale pulse each time the Traveler turns.
 */
using DG.Tweening;
using UnityEngine;

public class TravelerSpots : MonoBehaviour
{
    public float squishAmount;
    public float squishDuration;
    public float unSquishDuration;

    [Header("References")]
    public Traveler traveler;

    Sequence _sequence;

    private void Awake()
    {
        traveler.OnTurn += HandleTurn;
    }

    void HandleTurn(Vector2 direction)
    {
        // Each axis becomes +squishAmount if the direction lies along it and -squishAmount if not.
        // Moving right with a squishAmount of 0.2 scales to (1.2, 0.8), then back to 1.
        direction.x = (Mathf.Abs(direction.x) - 0.5f) * 2f * squishAmount;
        direction.y = (Mathf.Abs(direction.y) - 0.5f) * 2f * squishAmount;
        
        _sequence = DOTween.Sequence();
        _sequence.Append(transform.DOScale(Vector3.one + (Vector3)direction, squishDuration));
        _sequence.Append(transform.DOScale(new Vector3(1f, 1f, 1f), unSquishDuration));
        _sequence.Play();
    }
}
