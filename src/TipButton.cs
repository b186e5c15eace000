/*
 * Hides a level's tip tooltip for good once the tip is requested, then plays a rewarded video.
 */
using UnityEngine;

public class TipButton : MonoBehaviour
{
    [SerializeField]
    private GameObject tipTooltip;

    // Use this for initialization
    void Start()
    {
        // The key starts with the level index, so each level keeps its own flag.
        if (PlayerPrefs.GetInt(Application.loadedLevel + "tipTooltipShowed") == 1)
        {
            this.HideToolTip();
        }
    }
    public void ShowTip()
    {
        HideToolTip();
        FindObjectOfType<AdManager>().ShowGoogleRewardedVideo();
    }
    void HideToolTip()
    {
        PlayerPrefs.SetInt(Application.loadedLevel + "tipTooltipShowed", 1);
        tipTooltip.SetActive(false);
    }
}
