/*
 * Writing Change sets the camera's orthographic size through CameraManager.
 */
using UnityEngine;

public class DevZoomSlider : MonoBehaviour
{
	public float Change
	{
		set
		{
			CameraManager.instance.SetOrthographicSize(value);
		}
	}
}
