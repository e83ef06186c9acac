/*
 * Drives a row of progression dots: one per level in the current comic sequence, or one per frame
 * of a visible comic. ComicLoader and InSceneComic events rebuild the dots and set a state. Each
 * frame, Update reads a progress value for that state and broadcasts it through the static
 * OnProgress event, which every ProgressionDot listens to. Each rebuild destroys the old dots and
 * creates new ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Progress : MonoBehaviour
{
    public GameObject progressDotPrefab;

    public static event Action<float> OnProgress;

    [Header("References")]
    public Transform progressDotParent;

    enum State { none, level, comic }
    private State _state;
    private Book _book;
    private float _progress;

    private List<ProgressionDot> _progressionDots = new List<ProgressionDot>();

    private void Awake()
    {
        ComicLoader.OnComicProgressionReady += HandleComicProgressionReady;
        InSceneComic.OnSetVisible += HandleLoadComic;
    }

    private void OnDestroy()
    {
        ComicLoader.OnComicProgressionReady -= HandleComicProgressionReady;
        InSceneComic.OnSetVisible -= HandleLoadComic;
    }

    private void Update()
    {
        switch (_state)
        {
            case State.none:
                break;
            case State.level:
                // In level state, progress is the current level number, matched against dots
                // placed at previousComicLevel + i.
                _progress = CurrentLevel.levelInfo.levelNum;
                break;
            case State.comic:
                // In comic state, book.transition is read each frame and compared with dots placed
                // at frame indices 0 to frames - 1.
                _progress = _book.transition;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // This fires even in none state, repeating the last progress value.
        OnProgress?.Invoke(_progress);

    }

    private void HandleComicProgressionReady()
    {
        MakeLevelProgressionDots();
    }

    private void MakeLevelProgressionDots()
    {
        Clear();
        for (int i = 0; i < ComicLoader.instance.numberOfLevelsInSequence; i++)
        {
            GameObject go = Instantiate(progressDotPrefab, progressDotParent);
            ProgressionDot progressionDot = go.GetComponent<ProgressionDot>();
            // For example, previousComicLevel 4 with three levels gives placements 4, 5, 6, and
            // level 5 lights the middle dot.
            progressionDot.Init(ComicLoader.instance.previousComicLevel + i);
            _progressionDots.Add(progressionDot);
        }
        SetState(State.level);
    }

    /// <summary>
    /// Removes all dots and returns to none state, so the progress value stops being refreshed.
    /// </summary>
    private void HandleUnloadInSceneLevel()
    {
        Clear();
        SetState(State.none);
    }

    private void HandleLoadComic(InSceneComic inSceneComic)
    {
        Clear();
        _book = inSceneComic.book;
        _progress = 0;
        for (int i = 0; i < _book.currentComic.frames.Length; i++)
        {
            GameObject go = Instantiate(progressDotPrefab, progressDotParent);
            ProgressionDot progressionDot = go.GetComponent<ProgressionDot>();
            progressionDot.Init(i);
            _progressionDots.Add(progressionDot);
        }
        SetState(State.comic);
    }

    /// <summary>
    /// Same teardown as for a level: removes the dots and returns to none state.
    /// </summary>
    private void HandleUnloadComic()
    {
        Clear();
        SetState(State.none);
    }

    private void Clear()
    {
        foreach (ProgressionDot progressionDot in _progressionDots)
        {
            // Destroying a dot disables it, which unsubscribes it from OnProgress through
            // ProgressionDot.OnDisable.
            Destroy(progressionDot.gameObject);
        }
        _progressionDots.Clear();
    }

    private void SetState(State newState)
    {
        _state = newState;

    }

}
