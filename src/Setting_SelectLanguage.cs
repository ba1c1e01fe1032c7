/*
 * A click makes LanguageTarget the current and saved language, then sends updateLanguage to this
 * object and its parents.
 */
using UnityEngine;

public class Setting_SelectLanguage : MonoBehaviour
{
    public string LanguageTarget;

    void OnClick()
    {
        Master.CurrentLanguage = LanguageTarget;
        Localization.language = LanguageTarget;
        PlayerPrefs.SetString("Language", LanguageTarget);
        SendMessageUpwards("updateLanguage");
    }
}
