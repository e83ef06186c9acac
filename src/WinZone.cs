/*
 * Detects a Bubble-tagged collider entering the zone, plays the delivery animation from the
 * sequence given to SetCurrent, and raises OnWinLevel two seconds later. _isUsed allows one win
 * until the SBlock's section is ready again or a bubble spawns. The static _lastGlobalActivation
 * blocks every zone for one second after a win completes.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class WinZone : MonoBehaviour
{
    public static WinZone current;
    public Animator animator;
    public SBlock sBlock;
    static float _lastGlobalActivation;

    bool _isUsed;
    EmojiSequenceSO _currentEmojiSequence;

    public static event Action OnWinLevel;
    public static event Action OnPreWinLevel;

    void Awake()
    {
        sBlock.OnSectionReady += ResetWinZone;
    }

    private void OnEnable()
    {
        Bubble.OnSpawn += ResetWinZone;
    }

    private void OnDisable()
    {
        Bubble.OnSpawn -= ResetWinZone;
    }

    void ResetWinZone()
    {
        _isUsed = false;
    }

    /// <summary>
    /// Must run before a bubble enters, since the trigger reads the animation name from
    /// _currentEmojiSequence.
    /// </summary>
    public void SetCurrent(EmojiSequenceSO emojiSequence)
    {
        current = this;
        _currentEmojiSequence = emojiSequence;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (_isUsed || Time.time - _lastGlobalActivation < 1f)
        {
            return;
        }
        
        if (collider.CompareTag("Bubble") && !_isUsed)
        {
            animator.SetTrigger(_currentEmojiSequence.deliverReceiveAnimation.ToString());
            Audio.Switch("switch_surface", "spitkisser");
            Audio.Event("bub_hit_object");
            _isUsed = true;
            StartCoroutine(WinCr());
        }
    }

    void Update()
    {

    }

    System.Collections.IEnumerator WinCr()
    {
        // OnPreWinLevel fires before the bubble's win call, and OnWinLevel only after both waits.
        if (OnPreWinLevel != null) OnPreWinLevel();

        Bubble.instance.Win(this.transform.position);
        
        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(1.5f);
        _lastGlobalActivation = Time.time;
        if (OnWinLevel != null) OnWinLevel();
    }
}
