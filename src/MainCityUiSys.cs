/*
 * Central switchboard for the main city windows. AwakeInstance registers each window's static
 * instance, and Init then caches and initialises them. The Open and Close pairs toggle window
 * objects, hiding the city particle effect behind full panels and restoring it on close. Some
 * methods only forward to PacksackWnd or TaskWnd, so other code can reach them through this one
 * instance. The call order is fixed: AwakeInstance, then Init, then any open or close.
 */
using UnityEngine;

public class MainCityUISys : MonoBehaviour
{
    #region 单例模式

    public static MainCityUISys Instance;

    #endregion
    public ConfirmWnd confirmWnd;
    public AwardWnd awardWnd;
    public void AwakeInstance()
    {
        Instance = this;
        // GameObject.Find returns only active objects, so every named window must be active in the
        // scene when this runs. A missing or inactive one returns null, and the GetComponent call
        // on it throws.
        GameObject.Find("SelGameWnd").GetComponent<SelGameWnd>().AwakeInstance();
        GameObject.Find("MainCityWnd").GetComponent<MainCityWnd>().AwakeInstance();
        GameObject.Find("TaskWnd").GetComponent<TaskWnd>().AwakeInstance();
        GameObject.Find("StroeWnd").GetComponent<StroeWnd>().AwakeInstance();
        GameObject.Find("PropertyWnd").GetComponent<PropertyWnd>().AwakeInstance();
        GameObject.Find("PropChgeWnd").GetComponent<PropChgeWnd>().AwakeInstance();
        GameObject.Find("PacksackWnd").GetComponent<PacksackWnd>().AwakeInstance();
        GameObject.Find("ConfirmWnd").GetComponent<ConfirmWnd>().AwakeInstance();
        GameObject.Find("SkillWnd").GetComponent<SkillWnd>().AwakeInstance();
        GameObject.Find("AwardWnd").GetComponent<AwardWnd>().AwakeInstance();
        GameObject.Find("TipsWnd").GetComponent<TipsWnd>().AwakeInstance();
        GameObject.Find("LoadWnd").GetComponent<LoadWnd>().AwakeInstance();
    }
    GameObject mainCityEfct;
    public void Init()
    {
        // Reads the instances registered in AwakeInstance, so that call must come first or these
        // fields stay null.
        confirmWnd = ConfirmWnd.Instance;//先初始化
        awardWnd = AwardWnd.Instance;
        MainCityWnd.Instance.Init();
        PacksackWnd.Instance.Init();
        SelGameWnd.Instance.Init();
        TaskWnd.Instance.Init();
        StroeWnd.Instance.Init();
        LoadWnd.Instance.Init();
        PropertyWnd.Instance.Init();
        PropChgeWnd.Instance.Init();
        ConfirmWnd.Instance.Init();
        SkillWnd.Instance.Init();
        AwardWnd.Instance.Init();
        TipsWnd.Instance.Init();
        // Found by name like the windows. If it is absent or inactive at this moment, every open
        // or close below that touches it throws.
        mainCityEfct = GameObject.Find("MainCityParticle");
    }

    /// <summary>
    /// 主界面面板的开启
    /// </summary>
    public void OpenMainCity()
    {
        MainCityWnd.Instance.gameObject.SetActive(true);
        mainCityEfct.SetActive(true);
        // The main panel is refreshed each time it opens, not only once in Init.
        MainCityWnd.Instance.UpdateMainPanel();
    }
    //关闭主界面面板
    public void CloseMainCity()
    {
        MainCityWnd.Instance.gameObject.SetActive(false);
    }
    /// <summary>
    /// 选择游戏界面的开启
    /// </summary>
    public void OpenSelGame()
    {
        SelGameWnd.Instance.gameObject.SetActive(true);
        SelGameWnd.Instance.EnableLevel();
        mainCityEfct.SetActive(false);
    }
    //关闭选择游戏面板
    public void CloseSelGame()
    {
        SelGameWnd.Instance.gameObject.SetActive(false);
        mainCityEfct.SetActive(true);

    }

    /// <summary>
    /// 背包的开启
    /// </summary>
    public void OpenPack()
    {
        PacksackWnd.Instance.gameObject.SetActive(true);
        PacksackWnd.Instance.WpnItemProp.SetActive(false);
        PacksackWnd.Instance.StoneItemProp.SetActive(false);
        // Both detail panes are hidden on every opening. The coin label is read fresh from the
        // property JSON file each time, not from a cached value.
        PropData propData = PacksackWnd.Instance.AlysWpnJs.ReadJson<PropData>(DataPath.PropertyJs);
        PacksackWnd.Instance.CoinTxt.text = propData.Money.ToString();
        PacksackWnd.Instance.UpdatePack();
        mainCityEfct.SetActive(false);
    }
    //关闭背包面板
    public void ClosePack()
    {
        PacksackWnd.Instance.gameObject.SetActive(false);
        mainCityEfct.SetActive(true);
        // Closing the pack, task and store panels refreshes the main panel; the other closes do
        // not.
        MainCityWnd.Instance.UpdateMainPanel();
    }

    /// <summary>
    /// 技能界面的开启
    /// </summary>
    public void OpenSkill()
    {
        SkillWnd.Instance.gameObject.SetActive(true);
        SkillWnd.Instance.SkillMsg.SetActive(false);
        mainCityEfct.SetActive(false);
    }
    //关闭技能面板
    public void CloseSkill()
    {
        SkillWnd.Instance.gameObject.SetActive(false);
        mainCityEfct.SetActive(true);
    }

    /// <summary>
    /// /属性界面开启
    /// </summary>
    public void OpenRoleProp()
    {
        PropertyWnd.Instance.gameObject.SetActive(true);
        PropertyWnd.Instance.UpdatePropPanel(true);
        mainCityEfct.SetActive(false);
    }

    //关闭属性界面
    public void CloseRoleProp()
    {
        PropertyWnd.Instance.gameObject.SetActive(false);
        mainCityEfct.SetActive(true);
    }

    /// <summary>
    /// 任务界面的开启
    /// </summary>
    public void OpenTask()
    {
        TaskWnd.Instance.gameObject.SetActive(true);
        TaskWnd.Instance.UpdateTask();
        mainCityEfct.SetActive(false);
    }

    //关闭任务面板
    public void CloseTask()
    {
        TaskWnd.Instance.gameObject.SetActive(false);
        mainCityEfct.SetActive(true);
        MainCityWnd.Instance.UpdateMainPanel();
    }
    /// <summary>
    /// 商店界面的开启
    /// </summary>
    public void OpenStore()
    {
        StroeWnd.Instance.gameObject.SetActive(true);
        StroeWnd.Instance.UpdateStore();//数据模型层的方法；
        mainCityEfct.SetActive(false);
    }
    //关闭商店面板
    public void CloseStore()
    {
        StroeWnd.Instance.gameObject.SetActive(false);
        mainCityEfct.SetActive(true);
        MainCityWnd.Instance.UpdateMainPanel();
    }
    /// <summary>
    /// Unlike the full panels, the change panel leaves the city effect as it is on both open and
    /// close.
    /// </summary>
    public void OpenChangeProp()
    {
        PropChgeWnd.Instance.gameObject.SetActive(true);
        PropChgeWnd.Instance.UpdatePlane(false);
    }
    public void CloseChangeProp()
    {
        PropChgeWnd.Instance.gameObject.SetActive(false);
    }
    /// <summary>
    /// 加载面板的开启
    /// </summary>
    public void OpenLoadPanel()
    {
        // Also called from ResSrc.EnterBattle, which closes this panel once the scene load reports
        // progress 1.
        LoadWnd.Instance.gameObject.SetActive(true);

    }
    //关闭加载面板
    public void CloseLoadPanel() {
        LoadWnd.Instance.gameObject.SetActive(false);
    }
    /// <summary>
    /// 确认界面的开启
    /// </summary>
    public void OpenConfirm()
    {
        ConfirmWnd.Instance.gameObject.SetActive(true);//设置为激活；
    }
    //关闭确认面板
    public void CloseConfirm()
    {
        ConfirmWnd.Instance.gameObject.SetActive(false);
    }
    /// <summary>
    /// 奖励界面的开启
    /// </summary>
    public void OpenAward()
    {
        // Only shows the window; AwardWnd.GetAward fills in its contents.
        AwardWnd.Instance.gameObject.SetActive(true);
    }
    //关闭奖励面板
    public void CloseAward()
    {
        AwardWnd.Instance.gameObject.SetActive(false);
    }
    /// <summary>
    /// 提示界面的开启
    /// </summary>
    public void OpenTips()
    {
        TipsWnd.Instance.gameObject.SetActive(true);
    }
    //关闭提示面板
    public void CloseTips()
    {
        TipsWnd.Instance.gameObject.SetActive(false);
    }
    /// <summary>
    /// 提示界面方法
    /// </summary>
    public void Tips(string tips)
    {
        // TipsWnd.Tips receives the text, while OpenTips only activates the window without setting
        // any text.
        TipsWnd.Instance.Tips(tips);//赋值为tips
    }
    //获取当前点击武器的编号
    public int GetCurrentClkWpn()
    {
        // Returns whatever PacksackWnd last stored as the clicked item number.
        return PacksackWnd.Instance.CurrentClkObj;
    }
    /// <summary>
    /// 替换武器
    /// </summary>
    /// <param name="slotNbr"></param>
    public void UpdateChangeWpn(int slotNbr)
    {
        // Rebuilds the pack before filling in slot slotNbr's details, so the panel reads the
        // updated contents.
        PacksackWnd.Instance.UpdatePack();
        PacksackWnd.Instance.ValueToPanel(slotNbr);
    }
    /// <summary>
    /// 获取武器或者道具--->外循环套内循环
    /// </summary>
    /// <param name="imgNumber"></param>
    /// <param name="stoneCount"></param>
    public bool GetPackObj(int imgNumber, int stoneCount = 0)
    {
        // Forwards the call unchanged; the result and the meaning of stoneCount come from
        // PacksackWnd.GetPackObj.
        return PacksackWnd.Instance.GetPackObj(imgNumber, stoneCount);
    }
    /// <summary>
    /// 武器淬炼方法--->完成100点任务；
    /// </summary>
    public void ChangePropHundred()
    {
        // This method and the two below only forward to TaskWnd, which holds the task logic.
        TaskWnd.Instance.ChangePropHundred();
    }

    /// <summary>
    /// 武器分解；--->50点任务
    /// </summary>
    public void SplitWpnFifty()
    {
        TaskWnd.Instance.SplitWpnFifty();
    }
    /// <summary>
    /// 重置积分方法
    /// </summary>
    public void ResetPropTwo()
    {
        TaskWnd.Instance.ResetPropTwo();
    }
}
