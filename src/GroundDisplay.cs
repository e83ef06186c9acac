/*
 * Scales the object at Start so it spans the camera's full view width and height in world units.
 */
using UnityEngine;

public class GroundDisplay : MonoBehaviour
{
	void Start()
	{
		transform.localScale = new Vector3(2f*CameraManager.instance.cam.orthographicSize * CameraManager.instance.cam.aspect, 2f*CameraManager.instance.cam.orthographicSize);
	}

}
