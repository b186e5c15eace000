/*
 * Swaps a Text between its scene text and engText, using English only when LanguageSwitcher
 * reports "en", and checks again on each OnLangChanged while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateText : MonoBehaviour
{
    [SerializeField]
    private string engText;
    private string defaultText;

    void OnEnable()
    {
        LanguageSwitcher.OnLangChanged += ChangeText;
    }

    void OnDisable()
    {
        LanguageSwitcher.OnLangChanged -= ChangeText;
    }

    // Start is called before the first frame update
    private void Start()
    {
        // The scene text is saved before ChangeText first runs, so it can be restored later.
        defaultText = GetComponent<Text>().text;
        ChangeText();
    }

    private void ChangeText()
    {
        if (LanguageSwitcher.GetLang() == "en")
            GetComponent<Text>().text = engText;
        else
            GetComponent<Text>().text = defaultText;
    }
}
