/*
 * Holds an inspector scene reference and two private counters; its Update does nothing.
 */
using UnityEngine;


public class TestScript : MonoBehaviour
{
  public SceneSO settingsSceneSo;

	float _devTime = 0f;
  int _screenshotCounter = 0;

  void Update()
  {
  }

}
