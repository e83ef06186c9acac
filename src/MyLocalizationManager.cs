/*
 * Supplies I2 Localization parameter values. LEVEL_NUM is the one-based level number. PROGRESS is
 * a whole-number percentage: total progress 0.456 gives "46". Other names return null. Registering
 * on Awake relocalizes everything, and the manager is removed on destroy.
 */
using UnityEngine;
using I2.Loc;

public class MyLocalizationManager : MonoBehaviour, ILocalizationParamsManager
{
	public void Awake()
	{
    LocalizationManager.ParamManagers.Add(this);
		LocalizationManager.LocalizeAll(true);
	}

	void OnDestroy()
	{
		LocalizationManager.ParamManagers.Remove(this);
	}

  public virtual string GetParameterValue(string ParamName)
  {
    if (ParamName == "LEVEL_NUM")
    {
      return (CurrentLevel.levelInfo.levelNum + 1).ToString();
    }
    if (ParamName == "PROGRESS")
    {
      return (100f*ProgressLoaderSaver.GetTotalProgress()).ToString("F0");
    }

    return null;
  }
}
