/*
 * Writing Change copies the value into CameraManager.instance.doLockToBubble.
 */
using UnityEngine;

public class CamFollowSpitButton : MonoBehaviour
{
	public bool Change
	{
		set
		{
			CameraManager.instance.doLockToBubble = value;
		}
	}
}
