/*
 * Each menu button records an analytics level-start event and then loads the scene for that game
 * mode. Each scene name must be included in the build to load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class MenuScreenController : MonoBehaviour
{
    public void StartGame()
    {
        AnalyticsEvent.LevelStart("30 seconds game mode", 1);
        SceneManager.LoadScene("Game");
    }

    public void StartSurviveGame()
    {
        AnalyticsEvent.LevelStart("Survival game mode", 2);
        SceneManager.LoadScene("Survival");
    }

    public void StartSpeedGame()
    {
        // Speed, Hardcore and Shadows all report index 3, so analytics can tell them apart only by
        // name.
        AnalyticsEvent.LevelStart("Speed game mode", 3);
        SceneManager.LoadScene("Speed");
    }

    public void StartHardcoreGame()
    {
        AnalyticsEvent.LevelStart("Hardcore game mode", 3);
        SceneManager.LoadScene("Hardcore");
    }

    public void StartShadowsGame()
    {
        AnalyticsEvent.LevelStart("Shadows game mode", 3);
        SceneManager.LoadScene("Shadows");
    }

}
