/*
 * Each time it is enabled, fills the stats image to ProgressLoaderSaver's total progress.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class StatsProgress : MonoBehaviour
{
	[Header("References")]
	public Image statsImage;
	
	public Localize localize;

	private void OnEnable() {
		statsImage.fillAmount = ProgressLoaderSaver.GetTotalProgress();
	}
	
}
