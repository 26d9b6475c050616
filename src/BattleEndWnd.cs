/*
 * Runs the end-of-battle window. Init wires the win and lose buttons to go back to the main city,
 * replay the current battle or load the next one, and makes the reward boxes clickable. Each time,
 * the battle number comes from the name of the object tagged CurrentBattleScene, with "(Clone)"
 * removed. Opening a box checks the saved pack for a free slot; BoxLevel then sets the tier fields
 * that ObjectProb reads to roll one award. ExpAndCoin works out the clear experience and coins,
 * adds a bonus for the worn weapon and passes both on to BattleWnd.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BattleEndWnd : WindowRoot
{
    public GameObject WinPanel;
    public GameObject LoserPanel;
    public Button LoserGoHomeBtn;
    public Button LoserAgainBtn;
    public Button WinGoHomeBtn;
    public Button WinAginBtn;
    public Button WinNextBtn;
    public Image[] BoxImg;
    public Text ExpTxt;
    public Text AddExpTxt;
    public Text CoinTxt;
    public Text AddCoinTxt;
    public GameObject Box;
    public int BoxNumber;
    /// <summary>
    /// Written by BoxLevel and read by ObjectProb, so BoxLevel must run first. They start at 0, and
    /// a level that matches no BoxLevel branch keeps the earlier values.
    /// </summary>
    private int lvRange = 0;
    private int minWpn = 0;
    private int maxWpn = 0;

    public AnalysisJson analysisJson = new AnalysisJson();
    public AwardWnd awardWnd;
    /// <summary>
    /// Set in AwakeInstance, so it stays null until this window has woken.
    /// </summary>
    public static BattleEndWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }

    public void Init()
    {
        // Cached here, so AwardWnd.Instance must already be set when Init runs.
        awardWnd = AwardWnd.Instance;
        LoserGoHomeBtn.onClick.AddListener(() =>
        {
            // The lose path sets Time.timeScale back to 1 before it leaves.
            Time.timeScale = 1;
            resSrc.EnterMainCity();
            audioSrc.BGMPlayAudio("MainCity");
            audioSrc.UIPlayAudio("Click");
            battleUISys.DeleteUIWnd();
        });
        LoserAgainBtn.onClick.AddListener(Again);

        WinGoHomeBtn.onClick.AddListener(() =>
        {
            resSrc.EnterMainCity();
            // Resets the boxes so they are closed and clickable the next time the window shows.
            UpdateBox();
            audioSrc.BGMPlayAudio("MainCity");
            audioSrc.UIPlayAudio("Click");
            battleUISys.DeleteUIWnd();
        });
        WinAginBtn.onClick.AddListener(() =>
        {
            Again();
            UpdateBox();
        });
        WinNextBtn.onClick.AddListener(() =>
        {
            string sceneName = GameObject.FindGameObjectWithTag("CurrentBattleScene").name;
            // Battle 40 is the highest number, so Next does nothing there. A name that does not
            // parse to an int makes int.Parse throw.
            if (int.Parse(sceneName.Replace("(Clone)", "")) == 40)
            {
                return;
            }
            audioSrc.UIPlayAudio("Click");
            audioSrc.BGMPlayAudio("Monster");
            battleUISys.DeleteUIWnd();
            // For example, "12(Clone)" becomes 12, and this loads battle 13.
            resSrc.EnterBattle(int.Parse(sceneName.Replace("(Clone)", "")) + 1);
            battleUISys.CloseBattleEnd();
            UpdateBox();
        });
        for (int i = 0; i < BoxImg.Length; i++)
        {
            BoxImg[i].gameObject.AddComponent<MyEventSystem>();
            // The index comes back to ClickBox and AdsBuy as boxNumber.
            BoxImg[i].gameObject.GetComponent<MyEventSystem>().BoxNumber = i;
            // Only box 0 opens directly and also disables its own raycasts via CloseRay; the other
            // boxes open only through AdsBuyComplete.
            if (i == 0)
            {
                BoxImg[i].gameObject.GetComponent<MyEventSystem>().ClickBox += (go, n) => ClickBox(go, n);
                BoxImg[i].gameObject.GetComponent<MyEventSystem>().CloseRay += CloseRay;
            }
            else if (i > 0)
            {
                BoxImg[i].gameObject.GetComponent<MyEventSystem>().ClickBox += AdsBuy;
            }
        }
    }
    public void AdsBuy(GameObject go, int boxNumber)
    {
        // Kept so AdsBuyComplete opens the same box the player clicked.
        Box = go;
        BoxNumber = boxNumber;
        // Tells the ad side which window asked for the ad.
        DataMsg.AdsName = "BattleEndWnd";
        MyAds.Instance.ClickAdsBtn();
    }
    public void AdsBuyComplete()
    {
        // A full pack gives nothing, so the box stays open to another try.
        if (!ClickBox(Box, BoxNumber))
            return;
        // Turns off clicks on the box and its first child, so it can't be opened again until
        // UpdateBox.
        Box.GetComponent<Image>().raycastTarget = false;
        Box.transform.GetChild(0).GetComponent<Image>().raycastTarget = false;
    }
    private void Again()
    {
        Time.timeScale = 1;
        audioSrc.UIPlayAudio("Click");
        audioSrc.BGMPlayAudio("Monster");
        // Read before DeleteUIWnd, then used to reload the same battle number.
        string sceneName = GameObject.FindGameObjectWithTag("CurrentBattleScene").name;
        battleUISys.DeleteUIWnd();
        resSrc.EnterBattle(int.Parse(sceneName.Replace("(Clone)", "")));
        battleUISys.CloseBattleEnd();
    }
    /// <summary>
    /// Returns false and changes nothing when the pack has no null slot. Otherwise it shows
    /// PackWpnImg 106, 107 or 108 on boxes 0 to 2, opens the award window and rolls one reward.
    /// AdsBuyComplete uses the result to decide whether to lock the box.
    /// </summary>
    public bool ClickBox(GameObject go, int boxNumber)
    {

        // The pack is read again from the save file on each click, so it reflects items already
        // granted.
        PackData pack = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);
        bool hasFreeSlot = false;
        // The early return below happens only when every slot is occupied.
        foreach (var item in pack.packWpnAry)
        {
            if (item == null)
            {
                hasFreeSlot = true;
            }
        }
        if (!hasFreeSlot)
        {
            mainCityUISys.Tips("背包已满，无法领取");
            audioSrc.UIPlayAudio("ErrorTips");
            return false;
        }
        if (boxNumber == 0)
        {
            BoxImg[boxNumber].sprite = resSrc.PackWpnImg(106);
        }
        else if (boxNumber == 1)
        {
            BoxImg[boxNumber].sprite = resSrc.PackWpnImg(107);
        }
        else if (boxNumber == 2)
        {
            BoxImg[boxNumber].sprite = resSrc.PackWpnImg(108);
        }
        // The same battle number sets the reward tier below.
        int level = int.Parse(GameObject.FindGameObjectWithTag("CurrentBattleScene").name.Replace("(Clone)", ""));
        mainCityUISys.OpenAward();
        BoxLevel(level);
        ObjectProb(lvRange, minWpn, maxWpn);
        // Clearing first keeps repeated opens from stacking handlers on the confirm button.
        awardWnd.ConfrimBtn.onClick.RemoveAllListeners();
        awardWnd.ConfrimBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseAward();
            audioSrc.UIPlayAudio("Click");
        });
        return true;
    }
    public void CloseRay(GameObject go)
    {
        go.GetComponent<Image>().raycastTarget = false;
        go.transform.GetChild(0).GetComponent<Image>().raycastTarget = false;
    }
    private void UpdateBox()
    {
        // Re-enables clicks on every box and its first child, which CloseRay and AdsBuyComplete
        // turned off.
        for (int i = 0; i < BoxImg.Length; i++)
        {
            BoxImg[i].GetComponent<Image>().raycastTarget = true;
            BoxImg[i].transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
        }
        // Needs at least three entries in BoxImg.
        BoxImg[0].GetComponent<Image>().sprite = resSrc.PackWpnImg(109);
        BoxImg[1].GetComponent<Image>().sprite = resSrc.PackWpnImg(110);
        BoxImg[2].GetComponent<Image>().sprite = resSrc.PackWpnImg(111);
    }
    //击败章节后物品概率
    public void ObjectProb(int lv, int minWpn, int maxWpn)//lv是奖励的范围,minWpn，maxWpn是武器id范围
    {
        // The integer Random.Range leaves out its upper bound, so the roll is 0 to 99. That gives
        // 55% for item 101, 25% for 103, 19% for a weapon and 1% for 102.
        int random = Random.Range(0, 100);
        if (random < 55)
        {
            audioSrc.UIPlayAudio("OpenBox");
            // With lv 2 the amount is 8..23; the same value is shown and put in the pack.
            int count = Random.Range(4 * lv, 12 * lv);
            awardWnd.GetAward(101, count, true, false);
            mainCityUISys.GetPackObj(101, count);
        }
        else if (random >= 55 && random < 80)
        {
            audioSrc.UIPlayAudio("OpenBox");
            // The upper bound is left out here too. With lv 3 this gives 3 to 14.
            int count = Random.Range(lv, 5 * lv);
            awardWnd.GetAward(103, count, true, false);
            mainCityUISys.GetPackObj(103, count);
        }
        else if (random >= 80 && random < 99)
        {
            audioSrc.UIPlayAudio("FlashLight");
            // The +1 makes maxWpn included. Tier 4 rolls 27 to 36.
            int wpnId = Random.Range(minWpn, maxWpn + 1);
            awardWnd.GetAward(wpnId, 0, true, false);
            mainCityUISys.GetPackObj(wpnId, 0);
        }
        else if (random == 99)
        {
            audioSrc.UIPlayAudio("FlashLight");
            awardWnd.GetAward(102, 1, true, false);
            mainCityUISys.GetPackObj(102, 1);
        }
    }
    /// <summary>
    /// Levels below 10 get tier 1, 10 to 19 tier 2, 20 to 29 tier 3 and 30 to 40 tier 4. Above 40
    /// nothing is assigned.
    /// </summary>
    public void BoxLevel(int currentLevel)//奖励武器的范围
    {
        if (currentLevel < 10)
        {
            lvRange = 1;
            minWpn = 1;
            maxWpn = 3;
        }
        else if (currentLevel >= 10 && currentLevel < 20)
        {
            lvRange = 2;
            minWpn = 8;
            maxWpn = 10;
        }
        else if (currentLevel >= 20 && currentLevel < 30)
        {
            lvRange = 3;
            minWpn = 18;
            maxWpn = 20;
        }
        else if (currentLevel >= 30 && currentLevel <= 40)
        {
            lvRange = 4;
            minWpn = 27;
            maxWpn = 36;
        }
    }
    public void ExpAndCoin()
    {
        int level = int.Parse(GameObject.FindWithTag("CurrentBattleScene").name.Replace("(Clone)", ""));
        int exp = 0;
        int coin = 0;
        // Coin bands differ from BoxLevel's. Level 10 gets 300 coins here but tier 2 boxes. Levels
        // outside 0 to 40 keep coin at 0.
        if (level <= 10)
        {
            coin = 300;
        }
        else if (level > 10 && level <= 20)
        {
            coin = 500;
        }
        else if (level > 20 && level <= 30)
        {
            coin = 800;
        }
        else if (level > 30 && level <= 40)
        {
            coin = 1000;
        }
        // For example, level 12 gives 3600 experience.
        exp = level * 300;
        ExpTxt.text = "+" + exp;
        CoinTxt.text = "+" + coin;
        PropData propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
        PackData packData = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);
        // CurrentWearWpn indexes the pack array. That slot's imgNumber picks the bonus case.
        int wpnID = packData.packWpnAry[propData.CurrentWearWpn].imgNumber;
        switch (wpnID)
        {
            case 11:
                // A 50% experience bonus. At level 12 it shows +1800, and exp becomes 5400.
                AddExpTxt.text = "额外加成+" + (exp / 2);
                AddCoinTxt.text = "额外加成+" + 0;
                exp = (int)(exp * 1.5f);
                break;
            case 12:
                AddExpTxt.text = "额外加成+" + 0;
                AddCoinTxt.text = "额外加成+" + coin / 2;
                coin = (int)(coin * 1.5f);
                break;
            case 21:
                AddExpTxt.text = "额外加成+" + exp;
                AddCoinTxt.text = "额外加成+" + 0;
                exp *= 2;
                break;
            case 22:
                AddExpTxt.text = "额外加成+" + 0;
                AddCoinTxt.text = "额外加成+" + coin;
                coin *= 2;
                break;
            case 37:
                // The shown bonus is a float product, while exp is truncated to an int below.
                AddExpTxt.text = "额外加成+" + exp * 1.5f;
                AddCoinTxt.text = "额外加成+" + 0;
                exp = (int)(exp * 2.5f);
                break;
            case 38:
                AddExpTxt.text = "额外加成+" + 0;
                AddCoinTxt.text = "额外加成+" + coin * 1.5f;
                coin = (int)(coin * 2.5f);
                break;
            default:
                AddExpTxt.text = "额外加成+" + 0;
                AddCoinTxt.text = "额外加成+" + 0;
                break;
        }
        // Experience is divided by 20 before it is passed on (5400 becomes 270), while coins pass
        // unchanged.
        BattleWnd.Instance.UpdateKniEXP(exp / 20, coin);
    }
}
