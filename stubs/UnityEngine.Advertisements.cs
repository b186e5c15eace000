// Stand-in for the Unity Ads service (UnityEngine.Advertisements): a shown video ends on a later
// frame, finished, and answers the caller's result callback; when no video is ready (tests clear
// ready), Show answers failed at once.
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
        public static bool ready = true;

        public static void Show(string placementId, ShowOptions options)
        {
            if (!ready)
            {
                options.resultCallback(ShowResult.Failed);
                return;
            }
            Debug.Log("Unity ad " + placementId + " playing");
            Engine.Later(() => options.resultCallback(ShowResult.Finished));
        }
    }
}
