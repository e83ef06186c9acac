/*
 * Drives one button in the level select grid. A spawner calls Initialize with the world and level
 * numbers, then Redraw. Redraw picks a mode (developer, custom world or normal), applies
 * world-indexed sprites and colours, and works out the lock state from saved progress. Unlocked
 * buttons build a silhouette from the level's blueprint a frame later. Clicking a locked button
 * shakes its lock; the first click on an unlocked button selects it, and the second loads the
 * level, or the builder outside normal mode. The static selectedLevelButton holds the one selected
 * button, and the dev methods edit blueprints and then redraw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public enum DevMode
    {
	    none,
	    custom,
	    dev
    }

    public static event Action<LevelButton> OnSelectNew;

    /// <summary>
    /// Shared by all instances: Select replaces it and Deselect sets it to null.
    /// </summary>
    public static LevelButton selectedLevelButton;

	public float selectScale;
	public float selectTime;

    [Header("Assets")]
    public SceneSO levelScene;
    public SceneSO builderScene;
	/// <summary>
	/// Indexed by world number; Redraw skips these arrays when they are shorter than worldNum + 1.
	/// </summary>
	public Sprite[] worldSprites;
	public Sprite[] worldStars;
    public Color[] worldColors;
    public BlueprintToSpriteOptionsSO blueprintToSpriteOptions;
    public Sprite playSprite;
    /// <summary>
    /// Used on the play button in place of playSprite when the play type is challenge.
    /// </summary>
    public Sprite lonelynessSprite;

    [Header("References")]
    public GameObject devButtons;
    public GameObject customButtons;
    public Image silhuetteImage;
    public Image playImage;
    public Transform playImageContainer;
    public Image lockedImage;
    public Image buttonImage;
    public Image starImage;
    public Image selectedImage;
    public Text levelText;

	LevelInfo _levelInfo;
    DevMode _devMode;
    LevelProgress _levelProgress;
    LevelButtonSpawner _levelButtonSpawner;
    RectTransform _rectTransform;
    /// <summary>
    /// Counts calls to Remove; the blueprint is deleted on the third call.
    /// </summary>
    int _removeButton;
    /// <summary>
    /// Set in UpdateProgressStatus; while true, Click only plays the lock feedback.
    /// </summary>
    bool _isLocked;

    public LevelInfo levelInfo
    {
	    get => _levelInfo;
	    private set => _levelInfo = value;
    }
    /// <summary>
    /// Only RedrawSpriteCr assigns this, so it stays null on locked buttons; LevelInfoDisplay reads
    /// it.
    /// </summary>
    public Sprite silhuetteSprite { get; private set; }

    void Awake()
	{
		_rectTransform = GetComponent<RectTransform> ();
	}
    
    /// <summary>
    /// Only stores data; the spawner calls Redraw straight after this.
    /// </summary>
    public void Initialize(int worldNum, int levelNum, LevelButtonSpawner levelButtonSpawner)
    {
	    _levelInfo.worldNum = worldNum;
	    _levelInfo.levelNum = levelNum;
	    _levelButtonSpawner = levelButtonSpawner;
    }

	/// <summary>
	/// Mode precedence: developer mode beats a custom world, which beats normal.
	/// </summary>
	public void Redraw()
	{
		if (DeveloperMode.isDevMode)
		{
			_devMode = DevMode.dev;
		}
		else if (BlueprintHolder.GetWorldInfo(levelInfo.worldNum).isCustomWorld)
		{
			_devMode = DevMode.custom;
		}
		else
		{
			_devMode = DevMode.none;
		}
		
		// Show/Hide Buttons that control level info on button
		devButtons.SetActive(_devMode == DevMode.dev);
		customButtons.SetActive(_devMode == DevMode.custom);

		UpdateProgressStatus();
		
		// The number shown is one-based, so levelNum 0 shows "1".
		levelText.text = (levelInfo.levelNum + 1).ToString();

		if (worldSprites.Length > levelInfo.worldNum)
		{
			buttonImage.sprite = worldSprites[levelInfo.worldNum];
		}

		if (worldColors.Length > levelInfo.worldNum) {
			levelText.color = worldColors[levelInfo.worldNum];
			Color bg = worldColors[levelInfo.worldNum];
			// The world colour with alpha 0 keeps the selection highlight invisible until Select
			// fades it to 1.
			bg.a = 0;
			selectedImage.color = bg;
		}
		if (worldStars.Length > levelInfo.worldNum) {
			starImage.sprite = worldStars[levelInfo.worldNum];
		}
	}

	/// <summary>
	/// Unlock rules, checked in this order: any non-normal mode; the level itself already completed
	/// (star shown); level 0 of world 1; level 0 of a later world when the previous world's last
	/// level is completed; otherwise the level before it in the same world must be completed. For
	/// example, world 2 level 0, with 5 levels in world 1, checks world 1 level 4. Anything else is
	/// locked.
	/// </summary>
	void UpdateProgressStatus()
	{
		_levelProgress = ProgressLoaderSaver.GetLevelProgress(levelInfo);
		// Reset on each redraw, because MoveLevel redraws an existing button.
		_isLocked = false;

		if (_devMode != DevMode.none)
		{
			starImage.enabled = false;
			StartCoroutine(RedrawSpriteCr());
		}
		else if (_levelProgress.levelStats.isCompleted)
		{
			starImage.enabled = true;
			StartCoroutine(RedrawSpriteCr());
		}
		// If this is the first level in this world or the first level in the first world
		else if (levelInfo.levelNum == 0 && (levelInfo.worldNum == 1 || ProgressLoaderSaver.GetLevelProgress(new LevelInfo(levelInfo.worldNum - 1, BlueprintHolder.levelCount[levelInfo.worldNum-1] - 1)).levelStats.isCompleted))
		{
			starImage.enabled = false;
			StartCoroutine(RedrawSpriteCr());
		}
		else if (ProgressLoaderSaver.GetLevelProgress(new LevelInfo(levelInfo.worldNum, levelInfo.levelNum-1)).levelStats.isCompleted)
		{
			starImage.enabled = false;
			StartCoroutine(RedrawSpriteCr());
		}
		else
		{
			// Locked buttons never start RedrawSpriteCr, so they get no silhouette and never
			// select themselves.
			_isLocked = true;
			starImage.enabled = false;
			lockedImage.enabled = true;
		}
	}
	
	IEnumerator RedrawSpriteCr()
	{
		// Wait a frame to draw the sprite (light crashes for some reason when drawing at same frame as scene load)
		yield return null;
		// The chained assignment stores the sprite both on the image and in silhuetteSprite.
		silhuetteImage.sprite = silhuetteSprite = BlueprintToSprite.Generate(BlueprintHolder.GetBlueprint(new LevelInfo(levelInfo.worldNum, levelInfo.levelNum)), blueprintToSpriteOptions);
		silhuetteImage.color = Color.white;

		if (_devMode == DevMode.none)
		{
			// In normal mode, the button that matches CurrentLevel selects itself and swipes the
			// world view to it.
			if (CurrentLevel.levelInfo.Equals(_levelInfo))
			{
				Select();
				_levelButtonSpawner.worldButtonSpawner.swipeWorlds.SwipeTo(_levelInfo);
			}
		}
	}

	public void Click()
	{
		// Clicks are ignored while a scene load is running.
		if (SceneLoader.instance.isWorking)
		{
			return;
		}
		
		if (_isLocked)
		{
			Audio.Event("ui_lock_locked");
			lockedImage.transform.DOPunchRotation(30*Vector3.forward, .5f, 10, 1);
			return;
		}
		
		Audio.Event("ui_select_general");

		// DOComplete finishes any running punch first, so rapid clicks don't stack scale offsets.
		playImage.transform.DOComplete();
		playImage.transform.DOPunchScale(-.1f * Vector3.one, .1f, 10, 1);
		
		// CurrentLevel is set on every unlocked click, including the first click, which only
		// selects.
		CurrentLevel.SetLevel(levelInfo);

		// Only a click on the button that is already selected loads a scene.
		if (selectedLevelButton == this) {
			if (_devMode != DevMode.none) {
				SceneLoader.instance.LoadScene(builderScene, true);
			}
			else {
				SceneLoader.instance.LoadScene(levelScene, true);
			}
		}
		else {
			Select();
		}
	}

	public void Select() {
		// Keeps a single selection by deselecting the previous button before this one takes over.
		if (selectedLevelButton)
		{
			selectedLevelButton.Deselect ();
		}
		
		selectedLevelButton = this;
		selectedImage.DOFade(1, selectTime);
		transform.DOScale(selectScale, selectTime);
        // The silhouette swaps for the play icon while selected; Deselect swaps them back.
        silhuetteImage.enabled = false;
        playImageContainer.gameObject.SetActive(true);

        UpdatePlayButtonSprite();
        
        playImage.transform.DOComplete();
        // This is appears unsnappy due to challenge mode toggle, is there a better way?
        playImage.transform.DOPunchScale(.2f * Vector3.one, .2f, 10, 1);

        if (OnSelectNew != null)
        {
	        OnSelectNew(this);
        }
	}

	public void UpdatePlayButtonSprite()
	{
		// LevelInfoDisplay also calls this when its challenge toggle changes playType.
		playImage.sprite = CurrentLevel.playType == PlayType.challenge ? lonelynessSprite : playSprite;
	}

	public void Deselect() {
		// Clears the static no matter which button is selected; Select sets it again right after.
		selectedLevelButton = null;
		selectedImage.DOFade(0, selectTime);
		transform.DOScale(1, selectTime);
        silhuetteImage.enabled = true;
		playImageContainer.gameObject.SetActive(false);
	}

	// Level Manipulations (Dev)
	// -----
	public void MoveLevel(bool moveLeft) {
		// The neighbour is levelNum - 1 or + 1; if it does not exist nothing happens, as when
		// moving level 0 left.
		LevelInfo newLevelInfo = new LevelInfo(levelInfo.worldNum, moveLeft ? levelInfo.levelNum - 1 : levelInfo.levelNum + 1);
		if (!BlueprintHolder.DoesLevelExist(newLevelInfo)) {
			return;
		}
		// Update Blueprints
		BlueprintHolder.SwapBlueprints(levelInfo, newLevelInfo);
		// Update self level buttons
		Redraw();
		// Update sibling level button (assume index +1 or -1)
		transform.parent.GetChild(transform.GetSiblingIndex() + (moveLeft ? -1 : 1)).GetComponent<LevelButton>().Redraw();
	}

	/// <summary>
	/// Needs three calls on the same button: the counter reaches 1, 2, then 3, and only then is the
	/// blueprint deleted and this world's buttons rebuilt.
	/// </summary>
	public void Remove() {
		_removeButton++;
		if (_removeButton > 2) {
			BlueprintHolder.DeleteBlueprint(levelInfo);
			_levelButtonSpawner.Redraw();
		}
	}

	public void MoveWorld(bool moveLeft) {
		// Two worlds change, so every world is rebuilt through the WorldButtonSpawner.
		BlueprintHolder.MoveBlueprintToWorld(levelInfo, levelInfo.worldNum + (moveLeft ? -1 : 1));
		_levelButtonSpawner.RedrawAll();
	}
	
	public void Duplicate() {
		// Only this world's buttons are rebuilt.
		BlueprintHolder.DuplicateBlueprint(levelInfo);
		_levelButtonSpawner.Redraw();
	}
}
