/*
 * Builds the level buttons for one world. Initialize stores the world number and the parent
 * WorldButtonSpawner, and sets the background when a sprite exists for that world. Redraw destroys
 * the old buttons, then creates, initializes and redraws one prefab per entry in
 * BlueprintHolder.levelCount. RedrawAll hands off to the WorldButtonSpawner so every world is
 * rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonSpawner : MonoBehaviour
{
	[Header ("Assets")]
	public GameObject buttonPrefab;
    public Sprite[] worldBackgroundSprites;
    
	[Header ("References")]
	public Image bgImage;

	int _worldNum;
	List<LevelButton> _levelButtons;
	/// <summary>
	/// Set in Initialize; LevelButton reaches the swipe view through it.
	/// </summary>
	[HideInInspector]
	public WorldButtonSpawner worldButtonSpawner;

	void Awake() 
	{
		_levelButtons = new List<LevelButton> ();
	}

	public void Initialize (int worldNum, WorldButtonSpawner worldButtonSpawner, bool isDisabled=false) {
		_worldNum = worldNum;
		this.worldButtonSpawner = worldButtonSpawner;

		if (worldBackgroundSprites.Length > worldNum) {
			bgImage.sprite = worldBackgroundSprites [worldNum];
		}

	}
	
    public void Redraw() {
		Clear ();
			
		// A world with a level count of 0 ends up with no buttons.
		for (int i = 0; i < BlueprintHolder.levelCount [_worldNum]; i++) {
			var levelButtonGo = Instantiate (buttonPrefab, transform, false);
			LevelButton levelButton = levelButtonGo.GetComponent<LevelButton> ();
			levelButton.Initialize (_worldNum, i, this);
			levelButton.Redraw();

			_levelButtons.Add (levelButton);
		}
	}

	public void Clear() {
		for (int i = 0; i < _levelButtons.Count; i++) {
			Destroy (_levelButtons [i].gameObject);
		}
		// Destroy only takes effect at the end of the frame, but the list is emptied now so only
		// the new buttons are tracked.
		_levelButtons.Clear ();
	}

    public void RedrawAll()
    {
	    worldButtonSpawner.Redraw();
    }
}
