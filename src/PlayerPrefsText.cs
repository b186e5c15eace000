/*
 * Shows the integer stored under the playerPref key in the attached Text once, on Awake; an absent
 * key shows 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPrefsText : MonoBehaviour
{
    [SerializeField]
    private string playerPref;

    private void Awake()
    {
        GetComponent<Text>().text = PlayerPrefs.GetInt(playerPref).ToString();
    }
}
