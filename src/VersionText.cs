/*
 * Shows the localized "unofficial" label followed by the app version, and rebuilds it at Start and
 * on each language change while enabled.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class VersionText : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        UpdateText();
    }
    private void OnEnable()
    {
        LanguageManager.Instance.OnChangeLanguage += UpdateText;
    }

    private void OnDisable()
    {
        LanguageManager.Instance.OnChangeLanguage -= UpdateText;
    }

    /// <summary>
    /// The parameter defaults to null, so Start can call this method with no argument while it
    /// still matches the event's signature.
    /// </summary>
    private void UpdateText(LanguageManager thisLanguageManager = null)
    {
        GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("unofficial") + " " + Application.version;
    }
}
