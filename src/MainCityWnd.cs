/*
 * Shows the player's level and coins in the main city and opens the six feature windows. Init
 * reads SelfUIBtn, so the six buttons must be in place before it runs; it hooks each to a
 * MainCityUISys opener plus a click sound, then calls UpdateMainPanel, which can be called again
 * to refresh both texts from the property JSON.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面：显示等级和金币，六个按钮打开各个面板
/// </summary>
public class MainCityWnd : WindowRoot
{
    public Text LvTxt;
    public Text CoinTxt;

    AnalysisJson analysisJson = new AnalysisJson();

    public static MainCityWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }

    public void Init()
    {
        // SelfUIBtn: 0 选关, 1 背包, 2 技能, 3 属性, 4 任务, 5 商店
        SelfUIBtn[0].onClick.AddListener(() => { mainCityUISys.OpenSelGame(); audioSrc.UIPlayAudio("Click"); });
        SelfUIBtn[1].onClick.AddListener(() => { mainCityUISys.OpenPack(); audioSrc.UIPlayAudio("Click"); });
        SelfUIBtn[2].onClick.AddListener(() => { mainCityUISys.OpenSkill(); audioSrc.UIPlayAudio("Click"); });
        SelfUIBtn[3].onClick.AddListener(() => { mainCityUISys.OpenRoleProp(); audioSrc.UIPlayAudio("Click"); });
        SelfUIBtn[4].onClick.AddListener(() => { mainCityUISys.OpenTask(); audioSrc.UIPlayAudio("Click"); });
        SelfUIBtn[5].onClick.AddListener(() => { mainCityUISys.OpenStore(); audioSrc.UIPlayAudio("Click"); });
        UpdateMainPanel();
    }

    /// <summary>
    /// 从属性文件读取等级和金币并显示
    /// </summary>
    public void UpdateMainPanel()
    {
        // The file is read afresh on each call; a level of 3 shows as LV3.
        PropData propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
        LvTxt.text = "LV" + propData.Lv;
        CoinTxt.text = propData.Money.ToString();
    }
}
