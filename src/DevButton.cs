/*
 * Awake hides the dev panel and the button's text; Click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevButton : MonoBehaviour
{
	[Header("References")]
	public GameObject devPanel;
	public Text buttonText;
	private void Awake()
	{
		devPanel.SetActive(false);
		buttonText.enabled = false;
	}
	public void Click()
	{
	}
}
