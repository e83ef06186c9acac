/*
 * Static developer flags. The dev-mode choice is saved to PlayerPrefs as 1 or 0, and each HideUI
 * call raises OnHideUI with the new value.
 */
using System;
using UnityEngine;

public static class DeveloperMode
{
  public static event Action<bool> OnHideUI;

	public static bool isDevMode { get; private set; }

	public static bool hideUI { get; private set; }

  public static void EnableDevMode(bool setDevMode)
  {
		isDevMode = setDevMode;
		PlayerPrefs.SetInt("DevMode", setDevMode ? 1 : 0);
	}
	public static void HideUI(bool setHide)
	{
		hideUI = setHide;
		OnHideUI?.Invoke(hideUI);
	}
}
