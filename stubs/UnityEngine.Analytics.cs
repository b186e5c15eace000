// Stand-in for Unity Analytics (UnityEngine.Analytics): each event is logged with its data and kept
// in a list that tests read; nothing leaves the machine.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<string> events = new List<string>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var fields = new List<string>();
            foreach (var pair in eventData) fields.Add(pair.Key + "=" + pair.Value);
            string sent = customEventName + ": " + string.Join(", ", fields);
            events.Add(sent);
            Debug.Log("Analytics " + sent);
        }
    }

    public static class AnalyticsEvent
    {
        public static void LevelStart(string levelName, int levelIndex)
        {
            Analytics.CustomEvent("level_start", new Dictionary<string, object> { { "level_name", levelName }, { "level_index", levelIndex } });
        }
    }
}
