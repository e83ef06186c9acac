/*
 * Restarts by loading the scene named Main, which replaces all loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartGameButton : MonoBehaviour
{
  public void Click()
  {
    SceneManager.LoadScene("Main");
  }
}
