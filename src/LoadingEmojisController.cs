/*
 * Shows up to two speech bubbles with emoji sprites chosen for a level, scaling them in on
 * Activate and out on Deactivate. Bubbles start at zero scale in Awake. Every tween uses
 * SetUpdate(true), so it runs on unscaled time and still plays while timeScale is 0.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoadingEmojisController : MonoBehaviour
{
    public Ease inEase, outEase;

    [Header("Assets")]
    public EmojiSequenceSetSO emojis;

    [Header("References")]
    public Image bubble1Image;
    public Image bubble2Image;
    public Image emoji1Image;
    public Image emoji2Image;

    private void Awake()
    {
        bubble1Image.transform.localScale = Vector3.zero;
        bubble2Image.transform.localScale = Vector3.zero;
    }

    public void Activate(LevelInfo levelInfo) 
    {
        EmojiSequenceSO emoji1 = emojis.GetSequence(levelInfo, true);

        // A missing sequence leaves that bubble at zero scale and its sprite unchanged.
        if (emoji1)
        {
            emoji1Image.sprite = emoji1.emoji;
            bubble1Image.transform.DOScale(1, 0.3f).SetUpdate(true).SetEase(inEase);
        }

        EmojiSequenceSO emoji2 = emojis.GetSequence(levelInfo, false);

        if (emoji2)
        {
            emoji2Image.sprite = emoji2.emoji;
            // A negative x scale mirrors the second bubble; the 0.2 s delay makes it appear after
            // the first.
            bubble2Image.transform.DOScale(new Vector3(-1, 1, 1), 0.3f).SetUpdate(true).SetDelay(0.2f).SetEase(inEase);
        }
    }

    public void Deactivate() 
    {
        bubble1Image.transform.DOScale(0, 0.3f).SetUpdate(true).SetEase(outEase);
        // The same 0.2 s stagger applies on the way out.
        bubble2Image.transform.DOScale(0, 0.3f).SetUpdate(true).SetDelay(0.2f).SetEase(outEase);
    }
}
