/*
 * When enabled after a completed run, fills the completion panel with the world sprite, the level
 * title and current-versus-best time, real time and jumps. Best stats come from the challenge or
 * the normal record, depending on play type. Once the pause animation reports it has appeared, a
 * coroutine reveals challenge icons and earned gems one by one with punch-scale tweens. The
 * OnAppeared subscription is added in OnEnable and removed in OnDisable.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CompletionStatsDisplay : MonoBehaviour
{
    [Header("Assets")]
    public Sprite gemNotCaptured;
    public Sprite gemCaptured;
    public Sprite[] worldSprites;

    [Header("References")]
    public Text titleText;
    public Image worldImage;
    public Text timeText;
    public Text realTimeText;
    public Text jumpText;
    public Image[] gemImages;
    public Image[] challangeImages;
    public Button nextLevelButton;
    public PauseAnimation pauseAnimation;

    private LevelStats _currentStats, _bestStats;

    public int bestFontSize = 60;

    private void OnEnable()
    {
        _currentStats = StatsRecorder.currentStats;
        // Incomplete runs return before subscribing, so DoStats never runs for them and the panel
        // text is left as it was.
        if (!_currentStats.isCompleted) return;

        pauseAnimation.OnAppeared += DoStats;

        _bestStats = CurrentLevel.playType == PlayType.challenge? ProgressLoaderSaver.GetLevelProgress(CurrentLevel.levelInfo).levelStatsChallenge: ProgressLoaderSaver.GetLevelProgress(CurrentLevel.levelInfo).levelStats;

        worldImage.sprite = worldSprites[CurrentLevel.levelInfo.worldNum];
        // levelNum is zero-based, so levelNum 0 shows "LEVEL 1".
        titleText.text = "LEVEL " + (CurrentLevel.levelInfo.levelNum + 1);

        // Rich text shows the current value, then the best value at bestFontSize; F2 turns 12.3456
        // into 12.35.
        timeText.text = $"<color=#53B2FF>Time: </color>{_currentStats.time:F2}<color=#53B2FF> /</color> <size={bestFontSize}><color=#FDF992>{_bestStats.time:F2}</color></size>";
        realTimeText.text = $"<color=#53B2FF>Real time: </color>{_currentStats.realtime:F2}<color=#53B2FF> /</color> <size={bestFontSize}><color=#FDF992>{_bestStats.realtime:F2}</color></size>";
        jumpText.text = $"<color=#53B2FF>Jumps: </color>{_currentStats.jumps}<color=#53B2FF> /</color> <size={bestFontSize}><color=#FDF992>{_bestStats.jumps}</color></size>";

        // The next-level button is only clickable when CurrentLevel.CheckNextLevel returns true.
        nextLevelButton.interactable = CurrentLevel.CheckNextLevel();
    }

    private void OnDisable()
    {
        pauseAnimation.OnAppeared -= DoStats;
    }

    private void DoStats()
    {
        StartCoroutine(DoStatsCr());
    }

    private IEnumerator DoStatsCr()
    {
        if (!_currentStats.isCompleted) yield break;

        // Icons are shown only in challenge play, each punched with a 0.07 s stagger, so three
        // icons take about 0.21 s to start.
        for (var i = 0; i < challangeImages.Length; i++)
        {
            challangeImages[i].enabled = CurrentLevel.playType == PlayType.challenge;
            if (CurrentLevel.playType == PlayType.challenge)
            {
                challangeImages[i].transform.DOPunchScale(0.3f * Vector3.one, 0.4f, 0);
                yield return new WaitForSeconds(0.07f);
            }
        }
        for (var i = 0; i < gemImages.Length; i++)
        {
            // Gem sprites reflect the best stats, not this run; _bestStats.gems needs at least
            // gemImages.Length entries or indexing throws.
            gemImages[i].sprite = _bestStats.gems[i] ? gemCaptured : gemNotCaptured;

            if (_bestStats.gems[i])
            {
                gemImages[i].transform.DOPunchScale(0.3f * Vector3.one, 0.8f, 0);
                yield return new WaitForSeconds(0.07f);
            }
        }
    }
}
