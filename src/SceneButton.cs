/*
 * Loads gotoScene when clicked, optionally setting CurrentLevel first, and ignores clicks while
 * SceneLoader or TransitionCanvas is busy.
 */
using DG.Tweening;
using UnityEngine;

public class SceneButton : MonoBehaviour
{
    public SceneSO gotoScene;
    public bool doesSetLevel;
    public LevelInfo levelInfo;
    public bool doTransition;

    public void Click()
    {
        if (SceneLoader.instance.isWorking)
            return;

        if (TransitionCanvas.instance.isWorking) return;

        if (doesSetLevel)
        {
            CurrentLevel.SetLevel(levelInfo);
        }

        // SetUpdate(true) keeps the feedback tween running while timeScale is 0.
        transform.DOPunchScale(-0.1f * Vector3.one, 0.2f, 3, 0f).SetUpdate(true);

        SceneLoader.instance.LoadScene(gotoScene, doTransition);
    }
}
