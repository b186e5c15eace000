// Stand-in for the Unity Ads service (UnityEngine.Advertisements): a shown video ends on a later
// frame, finished, and answers the caller's result callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity ad " + placementId + " playing");
            Engine.Later(() => options.resultCallback(ShowResult.Finished));
        }
    }
}
