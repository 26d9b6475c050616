/*
 * A store window that sells a random reward chest, either for coins or for watching an ad. Init
 * wires the buttons and loads the time of the last ad chest. UpdateStore must run before any
 * purchase, because it fills in the price text and the level-based ranges that CfmBuy and
 * ObjectProb read. Both purchase paths go through CfmBuy, which checks coins and pack space, opens
 * the award window, rolls the reward and, for coin purchases only, deducts the price and saves.
 * Every frame, Update calls ToBoxTime to show a 180-second cooldown on the ad button, and
 * AdsBuyComplete restarts that cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;

public class StroeWnd : WindowRoot
{
    public Text CoinTotalTxt;

    public Text SellCoinTxt;

    public Button CionBuyBtn;

    public Button AdsBtn;

    public Button QuitBtn;

    public AwardWnd awardWnd;

    public ConfirmWnd confirmWnd;

    /// <summary>
    /// Multiplier for the stone reward counts in ObjectProb, set by UpdateStore to 1 through 4 by
    /// level band.
    /// </summary>
    int lvRange;

    /// <summary>
    /// These six fields are inclusive item id ranges for each weapon rarity, filled by UpdateStore
    /// and read by ObjectProb.
    /// </summary>
    int minYellowWpn;

    int maxYellowWpn;

    int minWhiteWpn;

    int maxWhiteWpn;

    int minPinkWpn;

    int maxPinkWpn;

    /// <summary>
    /// Unix seconds of the last ad chest, loaded from the save in Init and renewed by
    /// AdsBuyComplete.
    /// </summary>
    uint ClickBoxTime;

    uint currentTime;

    /// <summary>
    /// Remaining cooldown seconds, split into minute and second for the button label.
    /// </summary>
    int time;

    int minute;

    int second;

    public static StroeWnd Instance;

    public AnalysisJson analysisJson = new AnalysisJson();

    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }

    public void Init()
    {
        awardWnd = mainCityUISys.awardWnd;

        confirmWnd = mainCityUISys.confirmWnd;

        CionBuyBtn.onClick.AddListener(OnClkCoinBtn);

        AdsBtn.onClick.AddListener(AdsBuy);

        QuitBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseStore();
            audioSrc.UIPlayAudio("MenuCancel");
        });

        // Loading the saved time here lets the cooldown carry across restarts.
        JsToClickBoxTime();
    }

    /// <summary>
    /// Refreshes the cooldown every frame. AdsBuyComplete also reads currentTime, which is only set
    /// here.
    /// </summary>
    private void Update()
    {
        ToBoxTime();
    }

    public void AdsBuy()
    {
        // Tags the ad request with this window's name before the ad flow starts.
        DataMsg.AdsName = "StoreWnd";

        MyAds.Instance.ClickAdsBtn();
    }

    /// <summary>
    /// The ad path skips both the coin check and the coin deduction. When a chest was given it
    /// stores the current time in memory and in the save file, which starts the 180-second cooldown.
    /// </summary>
    public void AdsBuyComplete()
    {
        if (!CfmBuy(true))
            return;

        PropData propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);

        // The same timestamp goes into the field, which the next frame's check reads, and into the
        // save, which Init reads later.
        ClickBoxTime = currentTime;

        propData.ClickBoxTime = currentTime;

        analysisJson.WriteJson<PropData>(propData, DataPath.PropertyJs);
    }

    //UI交互部分
    private void OnClkCoinBtn()
    {
        audioSrc.UIPlayAudio("Click");

        mainCityUISys.OpenConfirm();

        // The prompt quotes the current price text, which is the same value CfmBuy later parses
        // and deducts.
        confirmWnd.CfmContentTxt.text = "确定花费" + SellCoinTxt.text + "金币购买宝箱吗？";

        // The listeners are cleared first so that repeated opens don't stack handlers and run
        // CfmBuy more than once per click.
        confirmWnd.ConfrimBtn.onClick.RemoveAllListeners();

        confirmWnd.CfmQuitBtn.onClick.RemoveAllListeners();

        confirmWnd.ConfrimBtn.onClick.AddListener(() =>
        {
            CfmBuy();
        });

        confirmWnd.CfmQuitBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseConfirm();
            audioSrc.UIPlayAudio("Click");
        });
    }

    //数值交互
    public bool CfmBuy(bool isAdsBuy = false)
    {
        // The check parses the two displayed texts, so UpdateStore must already have filled them
        // with plain integers.
        if (!isAdsBuy && (int.Parse(CoinTotalTxt.text) < int.Parse(SellCoinTxt.text)))
        {
            mainCityUISys.Tips("金币不足");

            audioSrc.UIPlayAudio("ErrorTips");

            return false;
        }

        PackData packData = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);

        bool hasFreeSlot = false;

        // The purchase continues only when at least one slot is null.
        foreach (WpnData item in packData.packWpnAry)
        {
            if (item == null)
            {
                hasFreeSlot = true;
            }
        }

        if (!hasFreeSlot)
        {
            mainCityUISys.Tips("背包已满，请清理背包");

            audioSrc.UIPlayAudio("ErrorTips");
            return false;
        }

        // The reward is rolled only after both checks pass, so a refused purchase shows nothing
        // and costs nothing.
        mainCityUISys.CloseConfirm();

        mainCityUISys.OpenAward();

        ObjectProb();

        if (!isAdsBuy)
        {
            // The save is read fresh, so the price comes off the stored balance, not the label.
            // For example, a balance of 1200 minus a price of 300 writes and shows 900.
            PropData propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);

            propData.Money -= int.Parse(SellCoinTxt.text);

            CoinTotalTxt.text = propData.Money.ToString();

            analysisJson.WriteJson<PropData>(propData, DataPath.PropertyJs);
        }

        // The award window's button is rebound so it only closes the window.
        awardWnd.ConfrimBtn.onClick.RemoveAllListeners();
        awardWnd.ConfrimBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseAward();
            audioSrc.UIPlayAudio("Click");
        });
        return true;
    }

    //概率处理
    public void ObjectProb()
    {
        // Values run from 0 to 99, giving these shares: 0–44 gives item 101 (45%), 45–54 gives
        // item 103 (10%), 55–84 a white weapon (30%), 85–91 a pink weapon (7%), 92–98 a yellow
        // weapon (7%) and 99 one item 102 (1%).
        int probNumber = UnityEngine.Random.Range(0, 100);

        if (probNumber < 45)
        {
            audioSrc.UIPlayAudio("OpenBox");

            // The int Range excludes its upper bound, so at lvRange 2 the count is 8 to 23.
            int count = UnityEngine.Random.Range(4 * lvRange, 12 * lvRange);

            awardWnd.GetAward(101, count, true);

            mainCityUISys.GetPackObj(101, count);
        }
        else if (probNumber >= 45 && probNumber < 55)
        {
            audioSrc.UIPlayAudio("OpenBox");

            int count = UnityEngine.Random.Range(1 * lvRange, 5 * lvRange);

            awardWnd.GetAward(103, count, true);

            mainCityUISys.GetPackObj(103, count);
        }
        else if (probNumber >= 55 && probNumber < 85)
        {
            audioSrc.UIPlayAudio("OpenBox");

            // The +1 makes the maximum id reachable. At levels below 10 this picks an id from 4 to
            // 7.
            int whiteWpn = UnityEngine.Random.Range(minWhiteWpn, maxWhiteWpn + 1);

            awardWnd.GetAward(whiteWpn, 0, true, true);

            mainCityUISys.GetPackObj(whiteWpn, 0);
        }
        else if (probNumber >= 85 && probNumber < 92)
        {
            audioSrc.UIPlayAudio("OpenBox");

            int pinkWpn = UnityEngine.Random.Range(minPinkWpn, maxPinkWpn + 1);

            awardWnd.GetAward(pinkWpn, 0, true, true);

            mainCityUISys.GetPackObj(pinkWpn, 0);
        }
        else if (probNumber >= 92 && probNumber < 99)
        {
            audioSrc.UIPlayAudio("FlashLight");

            int yellowWpn = UnityEngine.Random.Range(minYellowWpn, maxYellowWpn + 1);

            awardWnd.GetAward(yellowWpn, 0, true);

            mainCityUISys.GetPackObj(yellowWpn, 0);

        }
        else if (probNumber == 99)
        {
            audioSrc.UIPlayAudio("FlashLight");
            awardWnd.GetAward(102, 1, true);

            mainCityUISys.GetPackObj(102, 1);
        }
    }

    //根据角色等级的数值确定
    public void UpdateStore()
    {
        PropData propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);

        // Price and ranges step at levels 10, 20 and 30. Levels above 40 match no branch, so the
        // previous values stay in place.
        if (propData.Lv < 10)
        {
            SellCoinTxt.text = "300";

            lvRange = 1;

            minYellowWpn = 1;

            maxYellowWpn = 3;

            minWhiteWpn = 4;

            maxWhiteWpn = 7;

            minPinkWpn = 4;

            maxPinkWpn = 5;
        }
        else if (propData.Lv >= 10 && propData.Lv < 20)
        {
            SellCoinTxt.text = "500";

            lvRange = 2;

            minYellowWpn = 8;

            maxYellowWpn = 10;

            minWhiteWpn = 13;

            maxWhiteWpn = 17;

            minPinkWpn = 11;

            maxPinkWpn = 12;
        }
        else if (propData.Lv >= 20 && propData.Lv < 30)
        {
            SellCoinTxt.text = "800";

            lvRange = 3;

            minYellowWpn = 18;

            maxYellowWpn = 20;

            minWhiteWpn = 23;

            maxWhiteWpn = 26;

            minPinkWpn = 21;

            maxPinkWpn = 22;
        }
        else if (propData.Lv >= 30 && propData.Lv <= 40)
        {
            SellCoinTxt.text = "1000";

            lvRange = 4;

            minYellowWpn = 27;

            maxYellowWpn = 36;

            minWhiteWpn = 39;

            maxWhiteWpn = 43;

            minPinkWpn = 37;

            maxPinkWpn = 38;
        }

        // The coin label is refreshed from the save on every call, and CfmBuy compares against it.
        CoinTotalTxt.text = propData.Money.ToString();
    }

    
    //点击宝箱的时间判定是否可用广告宝箱
    public void JsToClickBoxTime()
    {
        PropData propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);

        // A save that has never stored a time gives 0 here, so the cooldown check sees a huge gap
        // and the button starts enabled.
        ClickBoxTime = propData.ClickBoxTime;
    }

    public void ToBoxTime()
    {
        // The subtraction gives the time elapsed since the Unix epoch in UTC, matching the units
        // stored in ClickBoxTime.
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);

        // 之后获取1970年1月1日 到现在间隔的秒数，然后强制转化为uint类型
        currentTime = Convert.ToUInt32(ts.TotalSeconds);

        // The subtraction is unsigned, so a stored time later than now wraps to a large value and
        // falls into the enabled branch. For example, with ClickBoxTime 1000 and currentTime 1050,
        // time is 130, which gives minute 2 and second 10.
        if ((currentTime - ClickBoxTime) < 180)
        {
            time = 180 - (int)(currentTime - ClickBoxTime);

            minute = time / 60;

            second = time - minute * 60;

            if (second < 10)
            {
                // A second value under 10 gets a leading zero, so 125 seconds shows as 00:02:05.
                AdsBtn.transform.GetChild(1).GetComponent<Text>().text = "00:0" + minute + ":0" + second;
            }
            else
            {
                AdsBtn.transform.GetChild(1).GetComponent<Text>().text = "00:0" + minute + ":" + second;
            }

            // Child 0 is the normal face of the button and child 1 the countdown text. They swap
            // while the cooldown runs.
            AdsBtn.transform.GetChild(0).gameObject.SetActive(false);

            AdsBtn.transform.GetChild(1).gameObject.SetActive(true);

            AdsBtn.GetComponent<Button>().enabled = false;
        }
        else
        {
            AdsBtn.transform.GetChild(0).gameObject.SetActive(true);

            AdsBtn.transform.GetChild(1).gameObject.SetActive(false);

            AdsBtn.GetComponent<Button>().enabled = true;
        }
    }

}
