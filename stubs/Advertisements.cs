// Stand-in for the Unity Ads service (not the service): an ad is always ready and a shown video ends
// Finished, unless a test sets ready or result.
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
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() { return ready; }
        public static bool IsReady(string placementId) { return ready; }
        public static void Show() { Debug.Log("Ad shown"); }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Video shown: " + result);
            options.resultCallback(result);
        }
    }
}
