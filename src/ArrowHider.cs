/*
 * Shows or hides a left or right world arrow by tinting its image white or clear. While enabled it
 * listens for swipe state changes and world button redraws. The arrow is hidden during a swipe,
 * and is shown again on relaxed or on redraw only when another world lies that way.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowHider : MonoBehaviour
{
	public bool isRightArrow;
	public Image image;
	public SwipeWorlds swipeWorlds;
	
	void OnEnable()
	{
		SwipeWorlds.OnChangeState += HandleDragStateChange;
		WorldButtonSpawner.OnDidRedraw += CheckLeftRightArrow;
	}
	
	void OnDisable()
	{
		SwipeWorlds.OnChangeState -= HandleDragStateChange;
		WorldButtonSpawner.OnDidRedraw -= CheckLeftRightArrow;
	}

	void HandleDragStateChange(SwipeWorlds.State newState) {
		if (newState == SwipeWorlds.State.relaxed) {
			CheckLeftRightArrow();
		}
		else {
			image.color = Color.clear;
		}
	}
	
	void CheckLeftRightArrow()
	{
		// Hide when we're at first world (leftmost)
		image.color = Color.clear;
		if (!isRightArrow && swipeWorlds.positionIndex == 0)
		{
			return;
		}
		// With positionCount 3 the right arrow hides at positionIndex 2, since 2 - 3 == -1; a
		// single position hides it too.
		if (isRightArrow && (swipeWorlds.positionIndex - swipeWorlds.positionCount == -1 || swipeWorlds.positionCount == 1))
		{
			return;
		}
		
		image.color = Color.white;
	}
}
