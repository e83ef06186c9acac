/*
 * Fills one world's stats card from its saved progress and punches the organ image on click.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StatsCard : MonoBehaviour {

	[Header("References")]
	public Text timeText;
	public Text realtimeText;
	public Text jumpText;
	public Text gemsText;
	public Text challengeText;
	public Image organImage;
	public GameObject challengeArea;

	public Sprite[] organSprites;

	// Use this for initialization
    public void Init(ProgressLoaderSaver.WorldProgress worldProgress) {
		// Gems show out of 48 and challenges out of 16; times use two decimals, so 123.456 shows
		// as 123.46, inside rich-text colour tags.
		gemsText.text = string.Format("{0}/48", worldProgress.gems);
		challengeText.text = string.Format("{0}/16", worldProgress.challengesCompleted);
		timeText.text = string.Format("<color=#53B2FF>Total time:</color> <color=#FDF992>{0:F2}</color>", worldProgress.totalTime);
		realtimeText.text = string.Format("<color=#53B2FF>Total realtime:</color> <color=#FDF992>{0:F2}</color>", worldProgress.totalRealtime);
		jumpText.text = string.Format("<color=#53B2FF>Total jumps:</color> <color=#FDF992>{0}</color>", worldProgress.totalJumps);
		// worldNum indexes organSprites directly, so the array needs an entry for every world
		// shown.
		organImage.sprite = organSprites[worldProgress.worldNum];
		challengeArea.SetActive(FeaturesManager.instance.enableChallengeMode);
	}

	public void Click() {
		organImage.transform.DOPunchScale(Vector3.one * 0.2f, 0.1f);
		Audio.Event("ui_var_interact");
	}

}
