/*
 * Wraps the Mintegral ad SDK for one rewarded-video unit and one app-wall unit. Start initialises
 * the SDK, hooks PlayComplete to the video-completed event and requests a first video.
 * PlayRewardedVideo shows the video when it is ready and asks for the next one five seconds later
 * through TimeTool. PlayComplete then hands the reward to the store or battle-end window named in
 * DataMsg.AdsName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyAds : MonoBehaviour
{
    int _selectedToggleIndex = 0;

    string[] _AdUnits;

    public Button ShowWall;

    public Text LoadAds;

    const string RewardVideo = "RewardVideo";
    const string AppWall = "AppWall";

    public const string MTGSDKAppIDForAndroid = "YOUR_MTG_APP_ID";
    public const string MTGSDKApiKeyForAndroid = "YOUR_MTG_API_KEY";

    int GDPR_ON = 1;
    int GDPR_OFF = 0;

    public bool LoadingVideo;

    /// <summary>
    /// Unit IDs per ad format; Init passes null to the SDK for any format whose key is absent.
    /// </summary>
    Dictionary<string, string[]> _adUnitDict = new Dictionary<string, string[]>
    {
        { RewardVideo,  new string[] { "YOUR_REWARDED_VIDEO_UNIT_ID" } }, //激励视频
        { AppWall, new string[] {"YOUR_APP_WALL_UNIT_ID"} } //积分墙
    };

     public static MyAds Instance;

    static bool IsAdUnitArrayNullOrEmpty(string[] adUnitArray)
    {
        return adUnitArray == null || adUnitArray.Length == 0;
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Init();
        Mintegral.cleanAllVideoFileCache("YOUR_REWARDED_VIDEO_UNIT_ID");
        Mintegral.requestRewardedVideo("YOUR_REWARDED_VIDEO_UNIT_ID");
        LoadingVideo = true;
    }

    public void Init()
    {
        Mintegral.setConsentStatusInfoType(GDPR_ON);
        Mintegral.initMTGSDK(MTGSDKAppIDForAndroid, MTGSDKApiKeyForAndroid);
        // Each call to Init adds another handler, so PlayComplete runs once per Init call for
        // every completed video.
        Mintegral.onRewardedVideoCompleted += PlayComplete;

        Mintegral.loadRewardedVideoPluginsForAdUnits(_adUnitDict.ContainsKey(RewardVideo) ? _adUnitDict[RewardVideo] : null);
        Mintegral.loadAppWallPluginsForAdUnits(_adUnitDict.ContainsKey(AppWall) ? _adUnitDict[AppWall] : null);
    }

    public void PlayRewardedVideo()
    {
        if (Mintegral.isVideoReadyToPlay("YOUR_REWARDED_VIDEO_UNIT_ID"))
        {
            Mintegral.showRewardedVideo("YOUR_REWARDED_VIDEO_UNIT_ID", "rewardid", "userId");
            // Needs a live TimeTool.Instance; the re-request waits five seconds of unscaled real
            // time.
            TimeTool.Instance.AddTimeTask(5f, () =>
            {
                Mintegral.requestRewardedVideo("YOUR_REWARDED_VIDEO_UNIT_ID");
            });
        }
        else
        {
            // When no video is ready, plays the error sound and shows a loading tip instead.
            AudioSrc.Instance.UIPlayAudio("ErrorTips");
            TipsWnd.Instance.Tips("视频正在加载中......");
        }
    }

    public void PlayComplete()
    {
        // The reward goes to the window that asked for the video.
        if (DataMsg.AdsName == "StoreWnd")
            StroeWnd.Instance.AdsBuyComplete();
        else if (DataMsg.AdsName == "BattleEndWnd")
            BattleEndWnd.Instance.AdsBuyComplete();
    }

    public void LoadVideoAds()
    {

    }

    public void LoadComplete()
    {

    }

    public void ShowAppWall()
    {
        Mintegral.showAppWallAd("YOUR_APP_WALL_UNIT_ID");
    }

    public void ClickAdsBtn()
    {
        PlayRewardedVideo();
    }
}
