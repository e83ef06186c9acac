/*
 * Keeps a face upright and offset from its parent by lookFactor along movingChild's right axis,
 * while a looping DOTween squash plays.
 */
using DG.Tweening;
using UnityEngine;

public class TravelAlongEdgesFace : MonoBehaviour
{
    public float lookFactor;

    [Header("References")]
    public TravelAlongEdges travelAlongEdges;

    Sequence _sequence;

    private void OnEnable()
    {
        _sequence = DOTween.Sequence();
        _sequence.Append(transform.DOScale(new Vector3(0.9f, 1.1f, 1f), 0.4f));
        _sequence.Append(transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f));
        // Repeats endlessly until OnDisable kills it.
        _sequence.SetLoops(-1);
        _sequence.Play();
    }

    private void OnDisable()
    {
        _sequence.Kill(false);
    }

    private void LateUpdate()
    {
        transform.up = Vector2.up;
        // Runs in LateUpdate, after the edge movement of the frame, so the face follows the
        // current parent position.
        transform.position = transform.parent.position + travelAlongEdges.movingChild.right * lookFactor;
    }
}
