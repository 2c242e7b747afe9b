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
        /// <summary>How many ads have been shown.</summary>
        public static int shown;

        public static bool IsReady() { return ready; }
        public static bool IsReady(string placementId) { return ready; }
        public static void Show() { shown++; }

        public static void Show(string placementId, ShowOptions options)
        {
            shown++;
            options.resultCallback(result);
        }
    }
}
