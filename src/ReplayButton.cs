/*
 * Ignored while SceneLoader is busy. Otherwise it punches its scale, either advances InSceneLevel
 * to the next level or schedules a bubble respawn, then retracts the pause animation and steps
 * back a scene.
 */
using DG.Tweening;
using UnityEngine;

public class ReplayButton : MonoBehaviour
{
    public bool doGotoNextLevel;
    public PauseAnimation pauseAnimation;

    public void Click()
    {
        if (SceneLoader.instance.isWorking) return;
        transform.DOPunchScale(-0.07f * Vector3.one, 0.1f, 10);
        if( doGotoNextLevel)
        {
            // The Unity null checks skip the step when the singleton is absent.
            if (InSceneLevel.instance)
                InSceneLevel.instance.GotoNextLevel();
        }
        else
        {
            if (BubbleSpawnController.instance)
                BubbleSpawnController.instance.ScheduleRespawn();
        }

        pauseAnimation.Retract(() =>
        {
            SceneLoader.instance.Back(false);
        });
    }
}
