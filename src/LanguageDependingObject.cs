/*
 * Shows or hides a target object based on whether the current language is in a configured list. It
 * runs on Start and whenever LanguageSwitcher raises its change event.
 */
using SmartLocalization;
using UnityEngine;

public class LanguageDependingObject : MonoBehaviour
{
    enum ActionType
    {
        none,
        hide,
        show
    }

    [SerializeField] private ActionType actionOnLangChanged;
    [SerializeField] private string[] targetLanguages;

    [SerializeField] private GameObject targetObject;

    private void OnEnable()
    {
        LanguageSwitcher.OnLangChanged += OnLangChanged;
    }

    void OnLangChanged()
    {
        ObjectAction();
    }

    void ObjectAction()
    {
        // First sets the default state: for hide, the object becomes visible, and for show, it is
        // hidden. The loop then flips the state if the current language matches. Example: hide
        // with the list ["ru"] hides the object only in Russian.
        if (actionOnLangChanged != ActionType.none) { targetObject.SetActive(actionOnLangChanged == ActionType.hide); }
        for (int i = 0; i < targetLanguages.Length; i++)
        {
            if (LanguageSwitcher.GetLang() == targetLanguages[i] && actionOnLangChanged == ActionType.hide)
            {
                targetObject.SetActive(false);
                break;
            }
            if (LanguageSwitcher.GetLang() == targetLanguages[i] && actionOnLangChanged == ActionType.show)
            {
                targetObject.SetActive(true);
                break;
            }
        }
    }

    private void OnDisable()
    {
        LanguageSwitcher.OnLangChanged -= OnLangChanged;
    }

    void Start()
    {
        ObjectAction();
    }
}
