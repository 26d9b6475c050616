// Stand-in for the Mintegral ad SDK: no ad network; a video is ready only when a test readies one.
using System;
using System.Collections.Generic;

public static class Mintegral
{
    /// <summary>Raised when a shown rewarded video has been watched to the end.</summary>
    public static event Action onRewardedVideoCompleted;

    public static void initMTGSDK(string appId, string apiKey) { MintegralHost.AdService.Initialized = true; }

    public static void setConsentStatusInfoType(int status) { MintegralHost.AdService.ConsentStatus = status; }

    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds) { }

    public static void loadAppWallPluginsForAdUnits(string[] adUnitIds) { }

    /// <summary>No video files are ever downloaded here, so there is nothing to clean.</summary>
    public static void cleanAllVideoFileCache(string adUnitId) { }

    /// <summary>Counted; no network answers, so no video becomes ready.</summary>
    public static void requestRewardedVideo(string adUnitId) { MintegralHost.AdService.VideoRequests++; }

    public static bool isVideoReadyToPlay(string adUnitId) { return MintegralHost.AdService.ready.Contains(adUnitId); }

    /// <summary>Shows a ready video, which uses it up and reports it watched; does nothing otherwise.</summary>
    public static void showRewardedVideo(string adUnitId, string rewardId, string userId)
    {
        if (!MintegralHost.AdService.ready.Remove(adUnitId)) return;
        MintegralHost.AdService.VideosShown++;
        onRewardedVideoCompleted?.Invoke();
    }

    public static void showAppWallAd(string adUnitId) { MintegralHost.AdService.AppWallShows++; }

    internal static void ClearCallbacks() { onRewardedVideoCompleted = null; }
}

namespace MintegralHost
{
    /// <summary>The test's side of the ad service: readies videos and tells what the game asked for.</summary>
    public static class AdService
    {
        internal static readonly HashSet<string> ready = new HashSet<string>();

        public static bool Initialized { get; internal set; }
        public static int ConsentStatus { get; internal set; }
        public static int VideoRequests { get; internal set; }
        public static int VideosShown { get; internal set; }
        public static int AppWallShows { get; internal set; }

        static AdService() { UnityHost.Engine.Resetting += Reset; }

        /// <summary>Makes one video of this ad unit ready to play.</summary>
        public static void MakeVideoReady(string adUnitId) { ready.Add(adUnitId); }

        public static void Reset()
        {
            ready.Clear();
            Initialized = false;
            ConsentStatus = 0;
            VideoRequests = VideosShown = AppWallShows = 0;
            Mintegral.ClearCallbacks();
        }
    }
}
