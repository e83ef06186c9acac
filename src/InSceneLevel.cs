/*
 * Drives the level scene. Showing it loads the base scene, picks music for the current world,
 * enables the controlled objects, builds the level section, and may play a comic; it then uncovers
 * the transition and zooms the hole in before scheduling the bubble spawn. Hiding it reverses
 * that. A win records stats, then either loads the complete-level scene or advances through
 * GotoNextLevelCr, which goes to level select when no next level exists. Static events let other
 * code react to visibility, level starts, transitions and comics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;

public class InSceneLevel : InScene {

  //***** - STATIC - *****//

  public static InSceneLevel instance;

  public static event Action OnSceneVisible;
  public static event Action OnSceneInvisible;

  public static event Action OnStartLevelTransition;
  public static event Action OnStartNewLevel;

  public static event Action OnStartComic;
  public static event Action OnEndComic;

  //***** - SERIALIZED - *****//

  [Header("References")]
  public LevelGenerator levelGenerator;
  public TutorialManager tutorialManager;
  public GameObject[] objectsToControl;
  public ComicLoader comicLoader;
  public Hole hole;
  public StatsRecorder statsRecorder;
  public LoadingEmojisController lodingEmojisController;

  [Header("Assets")]
  public SceneSO baseScene;
  public SceneSO levelSelectScene;
  public SceneSO comicScene;
  public SceneSO completeLevelScene;

  [Header("Single scene tools")]
  public PlayType playType;
  public LevelInfo levelInfo;
  public LevelInfo levelCapInfo;
  public bool screenShotAllLevels;

  //***** - NON-SERIALIZED - *****//

  private bool _isDoingComic;

  //***** - METHODS - *****//

  public override Coroutine SetVisibility(bool setVisible) {
    // Cancels any show or hide still in progress so the two sequences never interleave; this also
    // stops win and next-level coroutines on this component.
    StopAllCoroutines ();
    return StartCoroutine (SetVisibilityCr (setVisible));
  }

  IEnumerator SetVisibilityCr (bool setVisible) {

    yield return null; // to allow other start methods to run

    if (setVisible) {

      WinZone.OnWinLevel += HandleWin;
      Bubble.OnDie += HandleDie;

      // The inspector's playType and levelInfo seed CurrentLevel only when exactly two scenes are
      // loaded.
      if (UnityEngine.SceneManagement.SceneManager.sceneCount == 2) {
        CurrentLevel.playType = playType;
        CurrentLevel.SetLevel (levelInfo);
      }

      yield return SceneLoader.instance.LoadScene (baseScene, false);

      yield return null; // get objects references
      hole.SetZoom (false);

      string[] worldStrings = {
        "day_dream",
        "day_dream",
        "falling_in_love",
        "look_my_way",
        "microbe_in_love",
      };

      Audio.SetMusic (false);
      // Worlds past the end of the table reuse its last entry, e.g. worldNum 7 picks index 4.
      Audio.State("state_world", worldStrings [CurrentLevel.levelInfo.worldNum > worldStrings.Length - 1 ?  worldStrings.Length - 1 : CurrentLevel.levelInfo.worldNum]);
      Audio.SetMusic (true);

      Audio.Event ("i_drag_loop_start");

      if (OnSceneVisible != null) {
        OnSceneVisible ();
      }

      // instance is set only once the scene is visible and cleared when it is hidden.
      instance = this;

    } else {

      // Unsubscribed first, so no win or death is handled while the level is torn down.
      WinZone.OnWinLevel -= HandleWin;
      Bubble.OnDie -= HandleDie;

      Bubble.instance.HideAway ();
      tutorialManager.EndTutorial ();
      yield return levelGenerator.RemoveCurrentSection ();

      Audio.SetMusic (false);
      Audio.Event ("i_drag_loop_stop");

      if (OnSceneInvisible != null) {
        OnSceneInvisible ();
      }

      instance = null;

    }

    // Runs for both directions after the branch, and null entries are skipped.
    foreach (var s in objectsToControl) {
      if (s) {
        s.SetActive (setVisible);
      }
    }

    if (setVisible) {

      // The section is built and any comic finished before the screen uncovers. The spawn is
      // scheduled only after the zoom completes.
      yield return levelGenerator.BuildCurrentSection ();
      yield return CheckForComic ();

      yield return TransitionCanvas.instance.ActivateTransition (false, false);

      yield return hole.ZoomIn ();
      BubbleSpawnController.instance.ScheduleRespawn ();

      if (CurrentLevel.playType == PlayType.story) {
        tutorialManager.StartTutorial (CurrentLevel.levelInfo);
      }

      if (OnStartNewLevel != null) {
        OnStartNewLevel ();
      }

      Audio.Event ("lvl_begin");

      // The screenshot sweep needs three loaded scenes plus the screenShotAllLevels flag.
      if (SceneManager.sceneCount == 3 && screenShotAllLevels) {
        StartCoroutine (ScreenshotAllLevelsCr ());
      }

    }

  }

  void OnDestroy () {
    WinZone.OnWinLevel -= HandleWin;
    Bubble.OnDie -= HandleDie;
  }

  /// <summary>
  /// A death just schedules another respawn in the same level.
  /// </summary>
  void HandleDie () {
    BubbleSpawnController.instance.ScheduleRespawn ();
  }

  void Update(){

  }

  void HandleWin () {
    StartCoroutine (HandleWinCr ());
  }

  IEnumerator HandleWinCr () {
    Audio.Event ("lvl_complete");
    statsRecorder.CompleteLevel ();
    // Outside story play a win shows the complete-level scene instead of advancing.
    if (CurrentLevel.playType != PlayType.story) {
      SceneLoader.instance.LoadScene (completeLevelScene, false);
      yield break;
    }
    yield return GotoNextLevelCr ();
  }

  public void GotoNextLevel () {
    StartCoroutine (GotoNextLevelCr ());
  }

  IEnumerator GotoNextLevelCr () {
    
    // Kept for the loading emojis before NextLevel changes CurrentLevel.
    var lastLevel = CurrentLevel.levelInfo;

    bool isNextLevel = CurrentLevel.NextLevel();

    // Moving on to a level not yet completed switches to story play, so tutorials and comics apply
    // to it.
    if (isNextLevel && !CurrentLevel.progress.levelStats.isCompleted) {
      CurrentLevel.playType = PlayType.story;
    }

    // Decided from the new level before the transition starts, and only for story play.
    bool isComic = comicLoader.TrySetCurrentComic(CurrentLevel.levelInfo) && CurrentLevel.playType == PlayType.story;

    yield return hole.ZoomOut();

    if (OnStartLevelTransition != null) {
      OnStartLevelTransition ();
    }

    lodingEmojisController.Activate (lastLevel);

    tutorialManager.EndTutorial ();
    yield return levelGenerator.RemoveCurrentSection ();

    // With no next level, cover the screen, load level select and uncover, without building a
    // section.
    if (!isNextLevel) {
      yield return TransitionCanvas.instance.ActivateTransition (true, false);
      yield return SceneLoader.instance.LoadScene (levelSelectScene, false);
      yield return TransitionCanvas.instance.ActivateTransition (false, false);
      yield break;
    }

    yield return levelGenerator.BuildCurrentSection ();
    yield return new WaitForSecondsRealtime(0.01f);
    lodingEmojisController.Deactivate ();
    yield return CheckForComic ();

    yield return new WaitForSecondsRealtime(0.01f);
    Audio.Event ("lvl_begin");

    // After a comic, the uncovering starts without being awaited, and the zoom waits until
    // TransitionCanvas reports fading.
    if (isComic) {
      TransitionCanvas.instance.ActivateTransition (false, false);
      yield return new WaitUntil (() => TransitionCanvas.instance.isFading);
    }

    yield return hole.ZoomIn();
    BubbleSpawnController.instance.ScheduleRespawn();

    if (CurrentLevel.playType == PlayType.story) {
      tutorialManager.StartTutorial (CurrentLevel.levelInfo);
    }
    if (OnStartNewLevel != null) {
      OnStartNewLevel ();
    }

  }

  IEnumerator ScreenshotAllLevelsCr () {

    // Challenge play keeps CheckForComic from running, and every level is unlocked before the
    // sweep.
    CurrentLevel.playType = PlayType.challenge; 
    ProgressLoaderSaver.UnlockAll ();

    yield return null;

    // Runs from the inspector's levelInfo through the last level of the last world.
    for (int worldNum = levelInfo.worldNum; worldNum < BlueprintHolder.worldCount; worldNum++) {

      // The inspector's world starts at its level number, later worlds at zero.
      for (int levelNum = worldNum == levelInfo.worldNum ? levelInfo.levelNum : 0; levelNum < BlueprintHolder.levelCount [worldNum]; levelNum++) {

        CurrentLevel.SetLevel (new LevelInfo (worldNum, levelNum));
        tutorialManager.EndTutorial ();
        yield return levelGenerator.RemoveCurrentSection ();
        yield return new WaitForSeconds (0.05f);
        yield return levelGenerator.BuildCurrentSection ();
        yield return new WaitForSeconds (0.05f);

        // World and level are padded to three digits, e.g. world 2 level 15 gives 002_015.png,
        // captured over the whole screen.
        CameraManager.instance.OrderScreenshot ("C:/Spitkiss/" + worldNum.ToString ("000") + "_" + levelNum.ToString ("000") + ".png", new Rect (0f, 0f, Screen.width, Screen.height));

        Gem[] gems = (Gem[])GameObject.FindObjectsOfType (typeof(Gem));
        // Each level is expected to hold three gems and one enemy; any other count is logged.
        if (gems.Length != 3) {
          Debug.LogWarning ("Gems, there are " + gems.Length + " in level " + levelNum + " chapter " + worldNum);
        }

        Enemy[] enemies = (Enemy[])GameObject.FindObjectsOfType (typeof(Enemy));
        if (enemies.Length != 1) {
          Debug.LogWarning ("Enemies, there are " + enemies.Length + " in level " + levelNum + " chapter " + worldNum);
        }

        yield return new WaitForSeconds (0.05f);

      }

    }


  }

  /// <summary>
  /// Acts only in story play when comicLoader has a comic for the current level. It covers the
  /// screen, fires OnStartComic, loads the comic scene and uncovers, then waits until the comic
  /// scene has unloaded before firing OnEndComic.
  /// </summary>
  IEnumerator CheckForComic () {

    if (CurrentLevel.playType != PlayType.story) {
      yield break;
    }

    if (comicLoader.TrySetCurrentComic(CurrentLevel.levelInfo)) {

      _isDoingComic = true; 

      yield return TransitionCanvas.instance.ActivateTransition (true, false);

      if (OnStartComic != null) {
        OnStartComic ();
      }

      yield return SceneLoader.instance.LoadScene (comicScene, false);
  
      yield return TransitionCanvas.instance.ActivateTransition (false, false);
      yield return new WaitUntil (() => !SceneLoader.instance.IsLoaded (comicScene));

      _isDoingComic = false;

      if (OnEndComic != null) {
        OnEndComic ();
      }

    }


  }

}
