using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The comic's pages, one per frame plus a last page that ends the comic. Dragging left turns
/// them; on release the book settles on a whole page.
/// </summary>
public class Book : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [Header("Properties")]
    public float pageWidth;
    public float pageDepth = 1f;
    [Tooltip("Part of a page a drag must turn for the page to turn on release.")]
    public float turnThreshold = 0.2f;
    [Tooltip("Pages per second while settling.")]
    public float turnSpeed = 4f;

    [Header("Assets")]
    public GameObject pagePrefab;

    public ComicStripSO currentComic { get; private set; }
    /// <summary>
    /// Page position: 0 on the first page, 1 on the second, and between them while turning.
    /// </summary>
    public float transition { get; private set; }

    private List<Transform> _pages = new List<Transform>();
    private float _targetPage;
    private bool _isDragging;

    private void OnEnable()
    {
        currentComic = ComicLoader.currentComic;
        transition = _targetPage = 0f;
        foreach (Sprite frame in currentComic.frames)
        {
            SpawnPage().GetComponent<Image>().sprite = frame;
        }
        SpawnPage().AddComponent<PageToNext>();
        PlacePages();
    }

    private void Update()
    {
        if (!_isDragging)
        {
            transition = Mathf.MoveTowards(transition, _targetPage, turnSpeed * Time.unscaledDeltaTime);
        }
        PlacePages();
    }

    GameObject SpawnPage()
    {
        GameObject page = Instantiate(pagePrefab, transform);
        _pages.Add(page.transform);
        return page;
    }

    /// <summary>
    /// Pages still to come wait stacked behind (z above 0); a page being turned slides left and
    /// goes below z 0, which is what PageToNext watches on the last page.
    /// </summary>
    void PlacePages()
    {
        for (int i = 0; i < _pages.Count; i++)
        {
            float turned = i - transition;
            _pages[i].localPosition = new Vector3(Mathf.Min(turned, 0f) * pageWidth, 0f, turned * pageDepth);
        }
    }

    public void DespawnPages()
    {
        foreach (Transform page in _pages)
        {
            Destroy(page.gameObject);
        }
        _pages.Clear();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _isDragging = true;
    }

    /// <summary>
    /// A drag across the whole screen turns one page.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        transition = Mathf.Clamp(transition - eventData.delta.x / Screen.width, 0f, _pages.Count);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _isDragging = false;
        float turned = transition - _targetPage;
        if (Mathf.Abs(turned) > turnThreshold)
        {
            _targetPage = Mathf.Clamp(_targetPage + Mathf.Sign(turned), 0f, _pages.Count);
        }
    }
}
