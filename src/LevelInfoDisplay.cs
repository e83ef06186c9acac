/*
 * Shows details of the selected level button. On OnSelectNew it copies the button's silhouette and
 * number text with a punch animation, then redraws the stats. The challenge toggle appears only
 * for completed levels or in developer mode, and its value sets CurrentLevel.playType and picks
 * which stats to show. The stats are hidden until the story level is completed, and a mode's time,
 * real time, jumps and gems appear only once that mode is completed. Activate forwards to the
 * selected button's Click, which loads that level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoDisplay : MonoBehaviour
{
	public BlueprintToSpriteOptionsSO blueprintToSpriteOptions;
	
	[Header("Assets")]
	public Sprite gemNotCaptured;
    public Sprite gemCaptured;

    [Header("References")]
	public Text levelText;
	public Image levelSilhuette;
	public Text timeText;
    public Text realTimeText;
	public Text jumpText;
    public Image[] gemImages;

    public Toggle challengeToggle;

    public GameObject challengeArea;
    public GameObject statsArea;

    /// <summary>
    /// Set in HandleSelectLevel; every redraw reads from it.
    /// </summary>
    LevelButton _levelButton;
	
	void OnEnable()
	{
		LevelButton.OnSelectNew += HandleSelectLevel;
		challengeToggle.onValueChanged.AddListener(HandleToggle);
	}

	void OnDisable()
	{
		LevelButton.OnSelectNew -= HandleSelectLevel;
		challengeToggle.onValueChanged.RemoveListener(HandleToggle);
	}

    public void HandleSelectLevel(LevelButton levelButton)
    {
	    _levelButton = levelButton;
	    
	    UpdateLevelInfo();
    }

    void UpdateLevelInfo()
    {
	    // Update image
	    levelSilhuette.sprite = _levelButton.silhuetteSprite;
	    levelSilhuette.color = Color.white;
	    // DOComplete ends any running punch, so quick reselection doesn't build up scale.
	    levelSilhuette.transform.DOComplete();
        levelSilhuette.transform.DOPunchScale((Vector2)new Vector2(-.05f, .05f), .2f, 10, 1);

	    // Update text
	    levelText.text = _levelButton.levelText.text;
	    levelText.color = _levelButton.levelText.color;
        levelText.transform.DOComplete();
        levelText.transform.DOPunchScale((Vector2)new Vector2(-.05f, .05f), .2f, 10, 1);

	    // Reads the toggle's current value, so the chosen mode carries over when switching levels.
	    RedrawStats(challengeToggle.isOn);
    }
	
	void HandleToggle(bool isChallengeMode)
	{
		// RedrawStats sets playType before UpdatePlayButtonSprite reads it, so the play icon
		// follows the toggle.
		Audio.Event("ui_challenge");
		RedrawStats(isChallengeMode);
		_levelButton.UpdatePlayButtonSprite();
	}

    void RedrawStats(bool isChallengeMode)
    {
	    LevelProgress prog = ProgressLoaderSaver.GetLevelProgress(_levelButton.levelInfo);
        // For an uncompleted level outside developer mode, the toggle hides and play type is
        // forced to story, even if the toggle is still on.
        challengeToggle.gameObject.SetActive(prog.levelStats.isCompleted || DeveloperMode.isDevMode);
	    // Get Level info
        if (prog.levelStats.isCompleted || DeveloperMode.isDevMode)
        {
	        CurrentLevel.playType = isChallengeMode ? PlayType.challenge : PlayType.story;
        }
        else
        {
	        CurrentLevel.playType = PlayType.story;
        }
        
	    LevelStats levelStats = isChallengeMode ? prog.levelStatsChallenge : prog.levelStats;

	    // Three cases: story not completed hides both areas; the chosen mode completed shows its
	    // stats; story completed but chosen mode not completed shows only the challenge area when
	    // that feature is on.
	    if (!prog.levelStats.isCompleted)
        {
        	// Level is not completed
        	statsArea.SetActive(false);
            challengeArea.gameObject.SetActive(false);
        }
        else if (levelStats.isCompleted)
	    {
        	// Level with these settings completed
        	statsArea.SetActive(true);
            challengeArea.gameObject.SetActive(FeaturesManager.instance.enableChallengeMode);
            
            statsArea.transform.DOComplete();
            statsArea.transform.DOPunchScale((Vector2)new Vector2(-.05f, .05f), .2f, 10, 1);
	    	
            challengeArea.transform.DOComplete();
            challengeArea.transform.DOPunchScale((Vector2)new Vector2(-.05f, .05f), .2f, 10, 1);
	    	
	    	// Save in labels
	    	timeText.text = $"{levelStats.time:F2}";
	    	realTimeText.text = $"{levelStats.realtime:F2}";
	    	jumpText.text = $"{levelStats.jumps}";

	    	// levelStats.gems needs at least gemImages.Length entries.
	    	for (int i=0; i<gemImages.Length; i++) {
                gemImages[i].sprite = levelStats.gems[i] ? gemCaptured : gemNotCaptured;
            }

	    }
	    else
        {
        	// This mode is not completed yet
        	statsArea.SetActive(false);
            challengeArea.gameObject.SetActive(FeaturesManager.instance.enableChallengeMode);
        }
        
    }

    public void Activate() {
		// Nothing happens when no button is selected.
		if (LevelButton.selectedLevelButton) {
            transform.DOPunchScale(-.05f * Vector3.one, .2f, 10, 1);
            LevelButton.selectedLevelButton.Click();
        }
	}
}
