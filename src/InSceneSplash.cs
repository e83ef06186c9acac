/*
 * After SetVisibility(true), Update waits splashTime seconds of scaled time, then replaces the
 * scene with sceneToLoad and clears _ready so this happens once per showing.
 */
using UnityEngine;

public class InSceneSplash : InScene
{
	public float splashTime;
	public SceneSO sceneToLoad;

	float _startTime;
	bool _ready;
	
	public override Coroutine SetVisibility (bool setVisible)
	{
		if (setVisible)
		{
			_startTime = Time.time;
			_ready = true;
		}
		return null;
	}

	void Update()
	{
		if (_ready && Time.time - _startTime > splashTime)
		{
			SceneLoader.instance.ReplaceScene(sceneToLoad);
			_ready = false;
		}
	}
}
