/*
 * Fills a dropdown from configured languages, stores the chosen language code in PlayerPrefs
 * "Lang", applies it through LanguageManager and notifies listeners through a static event.
 */
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguageSwitcher : MonoBehaviour
{
    [SerializeField] private Dropdown dropdown;
    [SerializeField] private LangInfo[] languages;

    [SerializeField] private Text emptyLangMessage;
    [SerializeField] private GameObject emptyLangMessageBox;

    public delegate void ChangeLang();
    public static event ChangeLang OnLangChanged;

    private void Start()
    {
        Debug.Log(GetLang());
        List<string> langsList = new List<string>();
        for (int i = 0; i < languages.Length; i++)
        {
            if (languages[i].haveTranslate)
            {
                langsList.Add(languages[i].langName);
            }else
            {
                // Languages without a translation are still listed, wrapped in a rich-text color
                // tag.
                langsList.Add("<color=#32323232>" + languages[i].langName +"</color>");
            }
        }
        dropdown.AddOptions(langsList);
        SetDropdownMenu();
    }

    public static string GetLang()
    {
        string lang = "en";
        if (!PlayerPrefs.HasKey("Lang"))
        {
            // On first use this stores "en" and also applies it through LanguageManager.
            SetLang(lang);
        }

        lang = PlayerPrefs.GetString("Lang");
        return lang;
    }

    public static void SetLang(string lang)
    {
        PlayerPrefs.SetString("Lang", lang);
        LanguageManager.Instance.ChangeLanguage(lang);
    }

    public void ChangeLanguage(string lang)
    {
        SetLang(lang);

        // Only ChangeLanguage raises the event; calling SetLang directly does not notify
        // listeners.
        if (OnLangChanged != null)
        {
            OnLangChanged();
        }
    }

    public void SwitchLanguage()
    {
        if (languages[dropdown.value].haveTranslate)
        {
            ChangeLanguage(languages[dropdown.value].langId);
        }else
        {
            // Untranslated entries show their message and leave the language unchanged.
            ShowEmptyLangMessage(languages[dropdown.value].emptyLangMessage);
        }

        Debug.Log(dropdown.value);

        // Moves the dropdown back to the entry for the active language, which undoes an
        // untranslated pick.
        SetDropdownMenu();
    }

    void SetDropdownMenu()
    {
        // These fixed indices expect the languages array in the order en, ru, de, fr, es, it,
        // because SwitchLanguage reads languages[dropdown.value]. Any other code leaves the value
        // as it is.
        if (GetLang() == "en")
        {
            dropdown.value = 0;
        }
        if (GetLang() == "ru")
        {
            dropdown.value = 1;
        }
        if (GetLang() == "de")
        {
            dropdown.value = 2;
        }
        if (GetLang() == "fr")
        {
            dropdown.value = 3;
        }
        if (GetLang() == "es")
        {
            dropdown.value = 4;
        }
        if (GetLang() == "it")
        {
            dropdown.value = 5;
        }
    }

    public void ShowEmptyLangMessage(string message)
    {
        emptyLangMessageBox.SetActive(true);
        emptyLangMessage.text = message;
    }
}

[System.Serializable]
class LangInfo
{
    public string langName;
    public string langId;
    public bool haveTranslate;
    [TextArea]
    public string emptyLangMessage;
}
