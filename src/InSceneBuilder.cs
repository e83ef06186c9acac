/*
 * Runs the level-builder scene. Showing it loads the base scene, builds the current section,
 * starts shot time and enters edit mode. Hiding it leaves test mode, removes the section and stops
 * shot time. Testing toggles between the LevelEditor and live play: Bubble deaths schedule
 * respawns, and reaching the win zone toggles back to editing. OnChangeTestState reports every
 * switch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InSceneBuilder : InScene
{
  public static InSceneBuilder instance;
  public static event System.Action<bool> OnChangeTestState;

  public LevelInfo editorLevel;
  public LevelGenerator levelGenerator;
  public GameObject[] objectsToControl;
  public SceneSO baseScene;

  bool _isTesting = false;

  public override Coroutine SetVisibility(bool setVisible)
  {
    return StartCoroutine(SetVisibilityCr(setVisible));
  }

  IEnumerator SetVisibilityCr(bool setVisible)
  {
    if (setVisible)
    {
      // With exactly two scenes loaded, the builder's own editorLevel is selected before the base
      // scene loads.
      if (SceneManager.sceneCount == 2)
        CurrentLevel.SetLevel(editorLevel);
      yield return SceneLoader.instance.LoadScene(baseScene, false);
      yield return levelGenerator.BuildCurrentSection();
      SetTesting(false);
      ShotTimeManager.instance.StartStopTime(true);
      instance = this;
    }
    else
    {
      if (_isTesting)
        SetTesting(false);
      yield return levelGenerator.RemoveCurrentSection();
      ShotTimeManager.instance.StartStopTime(false);
      instance = null;
    }

    // Null entries in objectsToControl are skipped.
    for (int i = 0; i < objectsToControl.Length; i++)
    {
      if (objectsToControl[i])
        objectsToControl[i].SetActive(setVisible);
    }

    // Waits one frame after toggling the objects. Then, only when showing, it waits on the
    // TransitionCanvas call with both flags false.
    yield return null;
    if (setVisible)
    {
      yield return TransitionCanvas.instance.ActivateTransition(false, false);
    }
  }

  public void ToggleTesting()
  {
    SetTesting(!_isTesting);
  }
  void OnDestroy()
  {
    Bubble.OnDie -= HandleDie;
    WinZone.OnWinLevel -= ToggleTesting;
  }
  void HandleDie()
  {
    BubbleSpawnController.instance.ScheduleRespawn();
  }
  void SetTesting(bool doTest)
  {
    // Every switch resets and realigns the section first, so each test run starts from the layout
    // as edited.
    levelGenerator.currentSection.ResetSection();
    levelGenerator.currentSection.RealignSection();

    // The death and win handlers are added only on entering test mode and removed on leaving.
    // Entering also hides the editor and stops shot time; leaving kills the Bubble and restores
    // both.
    if (doTest)
    {
      Bubble.OnDie += HandleDie;
      WinZone.OnWinLevel += ToggleTesting;
      BubbleSpawnController.instance.enabled = true;
      BubbleSpawnController.instance.ScheduleRespawn();
      LevelEditor.instance.gameObject.SetActive(false);
      ShotTimeManager.instance.StartStopTime(false);
    }
    else
    {
      Bubble.OnDie -= HandleDie;
      WinZone.OnWinLevel -= ToggleTesting;
      BubbleSpawnController.instance.enabled = false;
      Bubble.instance.Kill();
      LevelEditor.instance.gameObject.SetActive(true);
      ShotTimeManager.instance.StartStopTime(true);
    }

    _isTesting = doTest;
    OnChangeTestState?.Invoke(_isTesting);
  }
}
