using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The comic's own camera: zooms out to show the book, and in to a point when the comic ends.
/// </summary>
public class ComicCam : MonoBehaviour
{
    public float zoomOutSize;
    public float zoomInSize;
    public float zoomTime;
    public Ease zoomEase;

    [Header("References")]
    public Camera cam;

    private Vector3 _startPosition;

    private void Awake()
    {
        _startPosition = transform.position;
    }

    public void ZoomOut()
    {
        Zoom(_startPosition, zoomOutSize);
    }

    /// <summary>
    /// Only x and y follow the point; the camera keeps its depth.
    /// </summary>
    public void ZoomIn(Vector3 position)
    {
        Zoom(new Vector3(position.x, position.y, _startPosition.z), zoomInSize);
    }

    void Zoom(Vector3 position, float size)
    {
        transform.DOMove(position, zoomTime).SetEase(zoomEase).SetUpdate(true);
        StopAllCoroutines();
        StartCoroutine(ZoomCr(size));
    }

    /// <summary>
    /// The camera size eases in unscaled time alongside the move.
    /// </summary>
    IEnumerator ZoomCr(float size)
    {
        float from = cam.orthographicSize;
        for (float t = 0f; t < zoomTime; t += Time.unscaledDeltaTime)
        {
            cam.orthographicSize = Mathf.SmoothStep(from, size, t / zoomTime);
            yield return null;
        }
        cam.orthographicSize = size;
    }
}
