// Stand-in for the ad network's SDK (no ad network here): whether an ad is loaded is a setting,
// the environment variable ADS_LOADED=1 (none loaded by default; a test may set isLoaded), and
// Show plays the ad at once and reports it watched to the end.
using System;

namespace Ads
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public static class Advertisement
    {
        public static bool isLoaded = Environment.GetEnvironmentVariable("ADS_LOADED") == "1";

        public static bool IsReady() => isLoaded;

        public static void Show(Action<ShowResult> callback)
        {
            Console.WriteLine(isLoaded ? "ad: shown" : "ad: none loaded");
            callback(isLoaded ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
