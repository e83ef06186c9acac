/*
 * Shows or hides the main menu one frame after SetVisibility is called. It toggles the canvas,
 * ymerStuff and the camera. On showing it also sets the garden music state and starts the
 * transition fade-out without waiting for it. It then raises OnSetVisible.
 */
using System;
using System.Collections;
using UnityEngine;

public class InSceneMenu : InScene
{
    /// <summary>
    /// A static field that any caller may invoke or replace, because it is not declared as an
    /// event.
    /// </summary>
    public static Action OnSetVisible;

    public GameObject canvas;
    public Camera cam;
    public GameObject ymerStuff;

    public override Coroutine SetVisibility (bool setVisible)
	{
        return StartCoroutine(SetVisibilityCr(setVisible));
	}

    IEnumerator SetVisibilityCr (bool setVisible)
    {
        // Wait one frame is a onSetVisible hook requires it
        yield return null;

		canvas.SetActive(setVisible);
		ymerStuff.SetActive(setVisible);

        if (setVisible)
        {
			Audio.State("state_world", "ymers_garden");
			Audio.SetMusic(true);
            cam.enabled = true;

			// Reactivate Transition
			TransitionCanvas.instance.ActivateTransition(false, false);
            if (OnSetVisible != null)
            {
                OnSetVisible();
            }
        }
        else
        {
            cam.enabled = false;
        }
    }
}
