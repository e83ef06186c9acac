/*
 * Passes a click on to SwipeWorlds.ChangeScreen, using the direction set on this arrow.
 */
using UnityEngine;

public class ArrowClicker : MonoBehaviour
{
	public int direction;
	public SwipeWorlds swipeWorlds;
	
	public void Click()
	{
		swipeWorlds.ChangeScreen(direction);
	}
}
