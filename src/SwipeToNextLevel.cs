/*
 * Goes back a scene the first time world x lies strictly between 0 and 30% of Screen.width, firing
 * once per instance.
 */
using UnityEngine;

public class SwipeToNextLevel : MonoBehaviour
{
	bool _isTriggered;
	
	void Update () {
		if (!_isTriggered)
		{
			if (transform.position.x > 0)
			{
				if (transform.position.x < Screen.width * .3f)
				{
					_isTriggered = true;
					
					SceneLoader.instance.Back(false);
				}
			}
		}
	}
}
