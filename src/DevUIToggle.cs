/*
 * Writing Change forwards the flag to DeveloperMode.HideUI.
 */
using UnityEngine;

public class DevUIToggle : MonoBehaviour
{
	public bool Change
	{
		set
		{
			DeveloperMode.HideUI(value);
		}
	}
}
