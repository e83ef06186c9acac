/*
 * Clicking sets the I2 Localization current language to this button's language string.
 */
using I2.Loc;
using UnityEngine;

public class ChooseLanguageButton : MonoBehaviour
{
    public string language;

    public void Click()
    {
        LocalizationManager.CurrentLanguage = language;
    }
}
