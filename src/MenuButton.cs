/*
 * Clicking loads the level-select scene through SceneLoader without a transition.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour
{
    public SceneSO levelSelectScene;

    public void Click()
    {
        SceneLoader.instance.LoadScene(levelSelectScene, false);
    }
}
