/*
 * Clicking retracts the pause animation, then steps back a scene through SceneLoader.
 */
using UnityEngine;

public class BgButton : MonoBehaviour
{
    [Header("References")]
    public PauseAnimation pauseAnimation;

    public void Click()
    {
        pauseAnimation.Retract(() =>
        {
            SceneLoader.instance.Back(false);
        });
    }
}
