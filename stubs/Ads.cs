// Stand-ins for the ad services (the ADManager plug-in, Unity Ads and Heyzap). No ad is shown
// here: ADManager's calls do nothing, no video is ready and no Heyzap ad is available unless a
// test says so, and Show hands the callback or the display listener the result that the test chose.
using System;

public static class ADManager
{
    public static bool showInterstitial;

    public static void HideAllADS() { }
    public static void HideBanner() { }
    public static void ShowBanner(int position) { }
    public static void ShowNativeBanner_Small(int width, int height, int position, string id) { }
    public static void ShowNativeBanner_Large(int position) { }
    public static void ShowNativeBanner_Large(int width, int height, int position, string id) { }
    public static void HideNativeBanner(string id) { }
    public static void BackPress() { }
    public static void Paused() { }
    public static void Failed() { }
    public static void Cleared() { }
    public static void ShowInterstitial() { }
}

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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Set by a test only: null means no video is ready, else how the viewer ends it.</summary>
        public static ShowResult? readyVideo;

        public static bool IsReady(string placementId) { return readyVideo != null; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (readyVideo != null) showOptions.resultCallback(readyVideo.Value);
        }
    }
}

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        /// <summary>Set by a test only: whether an ad is ready, and whether the viewer watches it to the end.</summary>
        public static bool available, watched;
        internal static AdDisplayListener listener;

        public static void Fetch() { }
        public static bool IsAvailable() { return available; }
        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void Show()
        {
            if (listener != null) listener(watched ? "incentivized_result_complete" : "incentivized_result_incomplete", "default");
        }
    }
}
