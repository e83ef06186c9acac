/*
 * Menu organ that pulses its scale in an endless punch loop. Each time it is enabled, it shows the
 * progress sprite for the current world.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuOrgan : MonoBehaviour
{
    public Image image;
    public Sprite[] progressSprites;
    Sequence _sequence;

    public int vibrato = 1;
    public float scalePunch = .10f;
    public float time = .6f;
    public float elasticity = 1f;


    void Start()
    {
        _sequence = DOTween.Sequence();
        _sequence.Append(transform.DOPunchScale(scalePunch * Vector3.one, time, vibrato, elasticity));
        _sequence.SetLoops(-1);
        _sequence.Play();
    }

    void OnEnable()
    {
        // A world number past the end of progressSprites falls back to the first sprite.
        image.sprite = progressSprites[
            ProgressLoaderSaver.GetCurrentLevel().worldNum < progressSprites.Length
                ? ProgressLoaderSaver.GetCurrentLevel().worldNum
                : 0];
    }
}
