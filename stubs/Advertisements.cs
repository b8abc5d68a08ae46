// Stands in for Unity Ads (UnityEngine.Advertisements), not Unity Ads: no network and no video.
// Supported, as on a phone; ready once initialised with a game id; a show reports Finished when
// ready and Failed when not, and what is shown is written to the console.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId) => initialized = !string.IsNullOrEmpty(gameId);

        public static bool IsReady() => initialized;

        public static void Show() => Show(null, new ShowOptions());

        public static void Show(string zoneId, ShowOptions options)
        {
            if (IsReady())
            {
                Console.Error.WriteLine("Unity Ads: video shown");
            }
            options.resultCallback?.Invoke(IsReady() ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
