// Plain stand-in for the Unity Ads service: ready only when ADS_RESULT names a ShowResult
// (Finished, Skipped or Failed); every Show then ends with that result, and logs it.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool Configured(out ShowResult result) =>
            Enum.TryParse(Environment.GetEnvironmentVariable("ADS_RESULT"), out result) && Enum.IsDefined(result);

        public static bool IsReady() => Configured(out _);
        public static bool IsReady(string placementId) => Configured(out _);
        public static void Show() => Show("", null);

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = Configured(out var configured) ? configured : ShowResult.Failed;
            Debug.Log("Advertisement.Show '" + placementId + "': " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}
