/*
 * Toggles the settings canvas and, when a ShotTimeManager instance exists, passes the same
 * visibility to StartStopTime; no coroutine is returned.
 */
using UnityEngine;

public class InSceneSettings : InScene
{
	public GameObject canvas;

	public override Coroutine SetVisibility (bool setVisible)
	{
		canvas.SetActive(setVisible);

		if (ShotTimeManager.instance)
		{
			ShotTimeManager.instance.StartStopTime(setVisible);
		}

		return null;
	}
}
