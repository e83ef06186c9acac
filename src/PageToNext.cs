/*
 * The first time local z drops below 0 after each enable, this calls ExitComic on the current
 * scene, whose cast requires an InSceneComic.
 */
using UnityEngine;

public class PageToNext : MonoBehaviour
{
	bool _isTriggered;

	void OnEnable()
	{
		_isTriggered = false;
	}

	void Update ()
	{
		if (!_isTriggered)
		{
			if (transform.localPosition.z < 0)
			{
				_isTriggered = true;
				
				((InSceneComic) SceneBehaviour.current.inScene).ExitComic();
			}
		}
	}
}
