/*
 * Drives the comic scene. Becoming visible hides the cutscene objects, zooms the comic camera out,
 * turns the main camera off and raises OnSetVisible. Becoming invisible turns the main camera back
 * on and raises OnSetInvisible. ExitComic runs the exit: it folds out the arm, plays a sound,
 * zooms in, waits timeToLoadGame real seconds, runs the transition, despawns the book's pages and
 * goes back a scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class InSceneComic : InScene
{
	public ComicCam comicCam;
	public ArmTarget robotArmTarget;
	public Transform foldOutTarget;
	public GameObject cutsceneStuff;
	public Transform zoomInTransform;
	public Book book;
	
	[Header("Properties")]
	public float timeToLoadGame;

	public static event Action<InSceneComic> OnSetVisible;
	public static event Action OnSetInvisible;

	
	public override Coroutine SetVisibility (bool setVisible)
	{
		if (setVisible)
		{
			cutsceneStuff.SetActive(false);
			comicCam.ZoomOut();
			// !setVisible is false inside this branch, so the main camera is switched off while
			// the comic camera shows.
			CameraManager.instance.cam.enabled = !setVisible;
			
			if (OnSetVisible != null)
			{
				OnSetVisible(this);
			}
		}
		else
		{
			cutsceneStuff.SetActive(false);
			CameraManager.instance.cam.enabled = true;
			
			if (OnSetInvisible != null)
			{
				OnSetInvisible();
			}
		}
		
		// Returns no coroutine, so callers have nothing to wait on.
		return null;
	}

	public void ExitComic()
	{
		StartCoroutine(ExitComicCr());
	}

	IEnumerator ExitComicCr()
	{
		cutsceneStuff.SetActive(true);
		yield return robotArmTarget.FoldOut();
		Audio.Event("ui_ymer_dive_in");
		comicCam.ZoomIn(zoomInTransform.position);
		// Real-time wait, so a timeScale of zero does not stall the exit.
		yield return new WaitForSecondsRealtime(timeToLoadGame);
		yield return TransitionCanvas.instance.ActivateTransition(true, true);
		book.DespawnPages();
		yield return null;
		SceneLoader.instance.Back(false);
	}
}
