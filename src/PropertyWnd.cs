/*
 * Shows the character's attribute panel and lets the player spend talent points on four base stats
 * before saving them. Each plus or minus button changes propData directly and counts the pending
 * change in an add field; UpdatePropPanel(false) then recomputes the derived values without
 * reloading. Confirming writes propData to the property JSON, while quitting reloads it, which
 * drops unsaved changes. Resetting spends one stone from the pack item with imgNumber 102 and
 * restores the base stats. Confirm and reset share the confirm dialog from mainCityUISys and
 * rewire its buttons on each use.
 */
using LitJson;
using UnityEngine.UI;
using UnityEngine;

public class PropertyWnd : WindowRoot
{
    /// <summary>
    /// In-memory attributes. They can hold unsaved point changes until they are confirmed or
    /// reloaded.
    /// </summary>
    public PropData propData;
    public ConfirmWnd confirmWnd;
    public Text TalentTxt;         //天赋点

    public Text StrengthTxt;       //力量值
    public Text PowerTxt;          //活力值
    public Text MindTxt;           //心智值
    public Text ArmorTxt;          //装甲值

    public Text AttackTxt;         //攻击力
    public Text HpTxt;             //生命值
    public Text MpTxt;             //魔力值
    public Text DefenceTxt;        //武防
    public Text MoveSpdTxt;        //移速
    public Text DoubleTxt;          //暴击
    public Text DodgeTxt;          //闪避

    public Button[] LeftBtn;       //左按钮
    public Button[] RightBtn;      //右按钮
    
    public Button ResetBtn;        //数值重置按钮
    public Button ConfirmBtn;      //确定分配按钮
    public Button QuitBtn;         //退出按钮

    /// <summary>
    /// Points added to each stat since the last save or reload. The minus button can only undo
    /// these, so a stat never drops below its saved value.
    /// </summary>
    int addStrength;               //记录临时新增数值
    int addPower;
    int addMind;
    int addArmor;
    public AnalysisJson analysis = new AnalysisJson();          //打开文件对象

    //单例模式
    public static PropertyWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }



    public void Init()
    {
        AddClickEvent();
        confirmWnd = mainCityUISys.confirmWnd;
    }

    public void AddClickEvent()
    {
        ConfirmBtn.onClick.AddListener(() => OnClkConfirm() );
        QuitBtn.onClick.AddListener(() => OnClkQuit());
        ResetBtn.onClick.AddListener(() => OnClkResetBtn());
        // propData is read on each click, so the ref targets the fields of whichever PropData
        // UpdatePropPanel last loaded.
        LeftBtn[0].onClick.AddListener(() => OnClkLeft( StrengthTxt, ref addStrength, ref propData.StrengthSelf ));
        LeftBtn[1].onClick.AddListener(() => OnClkLeft( PowerTxt, ref addPower, ref propData.PowerSelf ));
        LeftBtn[2].onClick.AddListener(() => OnClkLeft( MindTxt, ref addMind, ref propData.MindSelf ));
        LeftBtn[3].onClick.AddListener(() => OnClkLeft( ArmorTxt, ref addArmor, ref propData.ArmorSelf ));
        RightBtn[0].onClick.AddListener(() => OnClkRight( StrengthTxt, ref addStrength, ref propData.StrengthSelf ));
        RightBtn[1].onClick.AddListener(() => OnClkRight( PowerTxt, ref addPower, ref propData.PowerSelf ));
        RightBtn[2].onClick.AddListener(() => OnClkRight( MindTxt, ref addMind, ref propData.MindSelf ));
        RightBtn[3].onClick.AddListener(() => OnClkRight( ArmorTxt, ref addArmor, ref propData.ArmorSelf ));
    }

    void OnClkQuit()
    {
        audioSrc.UIPlayAudio("MenuCancel");

        // Reloads propData from JSON, which discards pending points. The add counters and
        // highlight colors are then cleared to match.
        UpdatePropPanel();

        StrengthTxt.color = DataMsg.Blue;
        PowerTxt.color = DataMsg.Blue;
        MindTxt.color = DataMsg.Blue;
        ArmorTxt.color = DataMsg.Blue;
        addStrength = 0;
        addPower = 0;
        addMind = 0;
        addArmor = 0;
        mainCityUISys.CloseRoleProp();
    }

    void OnClkConfirm()
    {
        // With nothing pending, the click does nothing, not even a sound.
        if ( addStrength != 0 || addPower != 0 || addMind != 0 || addArmor != 0)
        {
            audioSrc.UIPlayAudio("Click");

            mainCityUISys.OpenConfirm();
            confirmWnd.CfmContentTxt.text = "确认分配天赋点吗";
            // Listeners are removed first because the reset flow reuses the same dialog; without
            // this, one click would also run the handlers from earlier opens.
            confirmWnd.ConfrimBtn.onClick.RemoveAllListeners();
            confirmWnd.CfmQuitBtn.onClick.RemoveAllListeners();
            confirmWnd.ConfrimBtn.onClick.AddListener(() =>
            {
                audioSrc.UIPlayAudio("PropComfrim");

                mainCityUISys.CloseConfirm();
                // Saves first and then reloads, so the panel shows what was written.
                UpdatePropData();
                UpdatePropPanel();
                StrengthTxt.color = DataMsg.Blue;
                PowerTxt.color = DataMsg.Blue;
                MindTxt.color = DataMsg.Blue;
                ArmorTxt.color = DataMsg.Blue;
                addStrength = 0;
                addPower = 0;
                addMind = 0;
                addArmor = 0;
            });
            confirmWnd.CfmQuitBtn.onClick.AddListener(() =>
            {
                audioSrc.UIPlayAudio("Click");

                mainCityUISys.CloseConfirm();
            });
        }
    }


    public void OnClkResetBtn()
    {
        audioSrc.UIPlayAudio("Click");

        mainCityUISys.OpenConfirm();
        confirmWnd.CfmContentTxt.text = "确认花费1颗属性石重置属性吗";
        confirmWnd.ConfrimBtn.onClick.RemoveAllListeners();
        confirmWnd.CfmQuitBtn.onClick.RemoveAllListeners();
        confirmWnd.ConfrimBtn.onClick.AddListener(CfmReset);
        confirmWnd.CfmQuitBtn.onClick.AddListener(QuitReset);
    }


    public void CfmReset()
    {
        PackData packData = analysis.ReadJson<PackData>(DataPath.SvPckWpnJs);
        for(int i = 0; i < packData.packWpnAry.Length; i++ )
        {
            // Looks for the pack item with imgNumber 102 that holds at least one stone. Only the
            // first match is charged.
            if( packData.packWpnAry[i] != null && packData.packWpnAry[i].imgNumber == 102 && packData.packWpnAry[i].StoneCount >= 1 )
            {
                packData.packWpnAry[i].StoneCount--;
                analysis.WriteJson<PackData>(packData, DataPath.SvPckWpnJs);

                // Talent is rebuilt from level, and each base stat goes back to 10; for example, a
                // level 5 character gets 10 points.
                propData.Talent = propData.Lv * 2;
                propData.StrengthSelf = 10;
                propData.PowerSelf = 10;
                propData.MindSelf = 10;
                propData.ArmorSelf = 10;

                StrengthTxt.color = DataMsg.Blue;
                PowerTxt.color = DataMsg.Blue;
                MindTxt.color = DataMsg.Blue;
                ArmorTxt.color = DataMsg.Blue;
                addStrength = 0;
                addPower = 0;
                addMind = 0;
                addArmor = 0;

                // Writes the reset stats and reloads them before the second attribute panel is
                // refreshed.
                UpdatePropData();
                UpdatePropPanel();

                //刷新属性2界面
                UpdatePropData();
                mainCityUISys.ResetPropTwo();

                mainCityUISys.CloseConfirm();
                audioSrc.UIPlayAudio("PropComfrim");
                return;
            }
        }
        // Reached only when no item qualified. Nothing is changed and the dialog stays open.
        mainCityUISys.Tips("属性石不足");
        audioSrc.UIPlayAudio("ErrorTips");
    }

    public void QuitReset()
    {
        mainCityUISys.CloseConfirm();
        audioSrc.UIPlayAudio("Click");
    }


    void OnClkLeft( Text text, ref int add, ref int stat)
    {
        // This guard keeps a stat from dropping below its saved value, and each undone point goes
        // back to Talent.
        if( add > 0 )
        {
            audioSrc.UIPlayAudio("Click");

            stat = stat - 1;
            add = add - 1;
            propData.Talent ++;
            // Passing false keeps the edited propData instead of reloading the file.
            UpdatePropPanel(false);
            if(add == 0)
            {
                text.color = DataMsg.Blue;
            }
        }
    }

    void OnClkRight(Text text, ref int add, ref int stat)
    {
        // Each point costs one talent; for example, with Talent 2, a third click shows the
        // shortage tip.
        if ( propData.Talent > 0 )
        {
            audioSrc.UIPlayAudio("Click");

            stat = stat + 1;
            add = add + 1;
            text.color = DataMsg.Cyan;
            propData.Talent--;
            UpdatePropPanel(false);
        }
        else
        {
            mainCityUISys.Tips("天赋点不足");
            audioSrc.UIPlayAudio("ErrorTips");
        }
    }


    /********************************数据刷新*****************************/
    public void UpdatePropData()
    {
        // Only propData is saved here. The pack file is written separately by the callers that
        // change it.
        analysis.WriteJson<PropData>( propData, DataPath.PropertyJs);
    }

    public void UpdatePropPanel( bool isJsonUpdate = true )
    {
        if (isJsonUpdate)
        {
            propData = analysis.ReadJson<PropData>(DataPath.PropertyJs);              //分析人物属性数据
        }
        PackData            curPackData     =   analysis.ReadJson<PackData>(DataPath.SvPckWpnJs);           //分析人物当前链接的武器数据
        // Derived stats depend on the worn weapon, which is found by using CurrentWearWpn as an
        // index into the pack array.
        WpnData             curWpnData      =   curPackData.packWpnAry[propData.CurrentWearWpn];
        propData.UpdateAtk(curWpnData);

        TalentTxt.text = propData.Talent.ToString();            // 拿到文本 组件 赋上值

        StrengthTxt.text = propData.StrengthPlane.ToString();
        PowerTxt.text = propData.PowerPlane.ToString();
        MindTxt.text = propData.MindPlane.ToString();
        ArmorTxt.text = propData.ArmorPlane.ToString();

        AttackTxt.text = propData.Attack.ToString();
        HpTxt.text = propData.HP.ToString();
        MpTxt.text = propData.MP.ToString();
        // Defence is a fraction shown as a truncated percent; for example, 0.257 gives 减伤25%.
        DefenceTxt.text = "减伤"+((int)(propData.Defence * 100)).ToString() + "%";
        MoveSpdTxt.text = "+"+( propData.MoveSpeed * 100 ).ToString() + "%";
        DoubleTxt.text = ( propData.DoubleAtk * 100 ).ToString() + "%";
        DodgeTxt.text = ( propData.Dodge * 100 ).ToString() + "%";

        // Also swaps the sword sprite of the scene character, found by path, so the weapon shown
        // matches curWpnData.
        GameObject.Find("Camera/KnightPanel/body upper/sword").GetComponent<SpriteRenderer>().sprite = resSrc.BattleWpnImg(curWpnData.imgNumber);
    }
    /*******************************************************************/
}
