/*
 * Runs the weapon reroll window: it shows the three extra properties of the weapon selected in the
 * main city, lets the player lock up to two of them with toggles, and on confirm rerolls the rest
 * for a stone cost. SpendPropTxt holds the working state as "cost/owned" text, which the toggle
 * handlers rewrite and the confirm handler parses back. Confirming reads the pack JSON, rerolls
 * through WpnData, restores locked entries, deducts stones from the pack item with imgNumber 101,
 * writes the file and calls UpdatePlane(true). The toggle handlers need UpdatePlane to have run
 * first, since they rely on spendStoneCount and on the slash in the text.
 */
using LitJson;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class PropChgeWnd : WindowRoot
{
    public Button QuitBtn;                     //退出按钮
    public Image WpnImg;                       //当前武器图片
    public Toggle[] Prop;                      //属性栏
    public Text SpendPropTxt;                  //洗练石数量
    public Button ConfirmBtn;                  //确定按钮
    /// <summary>
    /// Number of locked toggles. It stays between 0 and 2 because reaching 3 unchecks another
    /// toggle, and that toggle's own handler then decrements it.
    /// </summary>
    int toggleCount;                  //点击的toggle数量
    /// <summary>
    /// Per-roll base cost, chosen from the weapon level in UpdatePlane. The cost shown is this
    /// value times one plus the locked count.
    /// </summary>
    int spendStoneCount;              //洗练消耗洗练石的数量
    AnalysisJson analysisJson =new AnalysisJson();  

    //单例模式
    public static PropChgeWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }


    public void Init()
    {
        AddEvent();
    }

    public void AddEvent()
    {
        QuitBtn.onClick.AddListener(() => OnClkQuitBtn() );
        // Toggle 0 has its own handler so that, when it is the third lock, it unchecks toggle 1
        // instead of itself.
        Prop[0].onValueChanged.AddListener((bool toggle) => {  OnClkFirstToggle(toggle); });
        Prop[1].onValueChanged.AddListener((bool toggle)  => {  OnClkToggle(toggle); });
        Prop[2].onValueChanged.AddListener((bool toggle)  => {   OnClkToggle(toggle); });
        ConfirmBtn.onClick.AddListener(() => OnClkCfmBtn());
    }


    //点击toggle计算占用洗练数值
    void OnClkToggle(bool toggle)
    {
        audioSrc.UIPlayAudio("Click");
        
        //点击了toggle
        if(toggle)
        {
            toggleCount++;
        }
        //放弃了toggle
        else
        {
            toggleCount--;
        }

        // A third lock is refused by unchecking toggle 0. Setting isOn fires that toggle's
        // listener, which brings toggleCount back to 2 and rewrites the text before this call
        // continues.
        if(toggleCount == 3)
        {
            Prop[0].isOn = false;
        }

        string[] spendPropArr = SpendPropTxt.text.Split('/');
        // Keeps the owned part and replaces the cost: with spendStoneCount 2 and two locks, the
        // text becomes 6/owned.
        SpendPropTxt.text = (spendStoneCount * (toggleCount + 1)).ToString() + "/" + spendPropArr[1];
    }

    //点击toggle计算占用洗练数值
    void OnClkFirstToggle(bool toggle) 
    {
        audioSrc.UIPlayAudio("Click");

        //点击了toggle
        if (toggle)
        {
            toggleCount++;
        }
        //放弃了toggle
        else
        {
            toggleCount--;
        }

        // Same cap as OnClkToggle, but toggle 1 is the one unchecked when toggle 0 is the third
        // lock.
        if (toggleCount == 3)
        {
            Prop[1].isOn = false;
        }

        string[] spendPropArr = SpendPropTxt.text.Split('/');
        SpendPropTxt.text = (spendStoneCount * (toggleCount + 1)).ToString() + "/" + spendPropArr[1];
    }

    //点击确定按钮
    void OnClkCfmBtn()
    {
        audioSrc.UIPlayAudio("Change");

        string[] spendPropArr = SpendPropTxt.text.Split('/');
        // Compares owned (right of the slash) with cost (left). An exact match is allowed and
        // leaves zero stones.
        if( int.Parse(spendPropArr[1]) < int.Parse(spendPropArr[0]) )
        {
            mainCityUISys.Tips("洗练石不足");
            audioSrc.UIPlayAudio("ErrorTips");
            return;
        }

        /*****************************消耗洗练石*************************/
        PackData packData = analysisJson.ReadJson<PackData>( DataPath.SvPckWpnJs );              //分析武器数据
        WpnData wpnData = packData.packWpnAry[mainCityUISys.GetCurrentClkWpn()];                 //读取当前界面的武器
        // Copies the current extra properties before the reroll overwrites them, so locked entries
        // can be restored.
        string[] extra = new string[3];                                                          //之前数据的副本
        for (int i = 0; i < 3; i++)
        {
            extra[i] = wpnData.ExtraProp[i];
        }
        wpnData.GetPropValue(true);                                                              //初始化武器洗练墙
        /**************************************************************/
        for (int i = 0; i < 3; i ++)
        {
            // A checked toggle marks a locked property: it gets its saved string back, and only
            // unlocked ones animate.
            if( Prop[i].isOn )
            {
                wpnData.ExtraProp[i] = extra[i];      //洗练失败的属性回到开始洗练时的值
            }
            else
            {
                /*************************增值特效******************************/
                string[] attr = wpnData.ExtraProp[i].Split('*');

                Sequence seq = DOTween.Sequence();
                seq.Append(Prop[i].transform.GetChild(0).DOScale( 0f, 0.1f ));
                seq.Append(Prop[i].transform.GetChild(0).DOScale( 1f, 0.5f ));

                if ( attr[0] == "红色" )
                {
                    audioSrc.UIPlayAudio("FlashLight");
                    // Red results spawn a flare under the toggle's second child. It is scaled up
                    // and moved, with its children, to layer 5 (Unity's UI layer) so it draws with
                    // the interface, and it is removed after two seconds.
                    GameObject effect = Instantiate(resSrc.BattleEfctPre("FlareLight"), Prop[i].transform.GetChild(1));
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = new Vector3(300, 300, 300);
                    effect.layer = 5;
                    for (int j = 0; j < effect.transform.childCount; j++)
                    {
                        effect.transform.GetChild(j).gameObject.layer = 5;
                    }
                    Destroy(effect, 2f);
                }
                /***************************************************************/ 
            }
        }

        /****************************更新洗练石数量**************************/
        foreach (WpnData wpn in packData.packWpnAry)
        {
            // The pack entry with imgNumber 101 stores the reroll stone count. If there is none,
            // no stones are deducted and the text keeps the old count.
            if( wpn != null && wpn.imgNumber == 101 )
            {
                wpn.StoneCount = int.Parse(spendPropArr[1]) - int.Parse(spendPropArr[0]);

                // The cost part is kept, so repeated rerolls with the same locks need no new
                // toggle clicks.
                SpendPropTxt.text = spendPropArr[0] + "/" + wpn.StoneCount.ToString();
                break;
            }
        }
        /******************************************************************/
        analysisJson.WriteJson<PackData>(packData, DataPath.SvPckWpnJs);        //写入数据
        
        mainCityUISys.ChangePropHundred();    //刷新百分比属性（洗练过后武器属性会有变化）

        // Passing true keeps the toggles and the cost as they are, so only the property labels and
        // the image are refreshed.
        UpdatePlane(true);
    }


    void OnClkQuitBtn()
    {
        // Pushes the saved weapon data to the main city view before closing.
        mainCityUISys.UpdateChangeWpn(mainCityUISys.GetCurrentClkWpn());    //关闭之前同步武器数据
        mainCityUISys.CloseChangeProp();
    }

    /********************************数据刷新*****************************/
    public void UpdatePlane(bool ContinChangeProp = false)
    {
        PackData packData = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);              //分析武器数据
        WpnData wpnData = packData.packWpnAry[mainCityUISys.GetCurrentClkWpn()];                 //读取当前界面的武器

        WpnImg.sprite = resSrc.PackWpnImg(wpnData.imgNumber);
        // Labels pair with toggles by index, so ExtraProp can have no more entries than Prop.
        for ( int i = 0; i < wpnData.ExtraProp.Length; i ++ )
        {
            string[] extraProp = wpnData.ExtraProp[i].Split('*');
            SelColor(extraProp[0], Prop[i].transform.GetChild(0).GetComponent<Text>());
            // Shows the name and value as name+value after four spaces of padding; for example,
            // parts white*A*12 give "    A+12".
            Prop[i].transform.GetChild(0).GetComponent<Text>().text = "    "+extraProp[1] + '+' + extraProp[2];
        }

        /************判断，连续洗练时 消耗洗练石数量 不变**************/
        if( !ContinChangeProp )
        {
            // Clearing the toggles fires their listeners, which lower toggleCount by one for each
            // toggle that was on, back to 0.
            for (int i = 0; i < 3; i++)
            {
                Prop[i].isOn = false;
            }
            int StoneCount = 0;
            foreach (WpnData wpn in packData.packWpnAry)
            {
                if (wpn != null && wpn.imgNumber == 101)
                {
                    StoneCount = wpn.StoneCount;
                    break;
                }
            }

            // Only levels 1, 10, 20, 30 and 40 set the cost; any other level keeps the value from
            // the previous call.
            switch (wpnData.Lv)
            {
                case 1:
                    spendStoneCount = 1;
                    break;
                case 10:
                    spendStoneCount = 2;
                    break;
                case 20:
                    spendStoneCount = 3;
                    break;
                case 30:
                    spendStoneCount = 4;
                    break;
                case 40:
                    spendStoneCount = 5;
                    break;
                default:
                    break;
            }
            // Resets the text to the base cost for zero locks; for example, level 20 with 7 stones
            // shows 3/7.
            SpendPropTxt.text = spendStoneCount.ToString() + "/" + StoneCount.ToString();
        }
        /***********************************************************/
    }
    /*******************************************************************/



    //取色
    public void SelColor(string color, Text textColor)
    {
        // Unknown color names leave the text color unchanged.
        switch(color)
        {
            case "白色":
                textColor.color = DataMsg.White;
                break;
            case "粉色":
                textColor.color = DataMsg.Pink;
                break;
            case "黄色":
                textColor.color = DataMsg.Yellow;
                break;
            case "红色":
                textColor.color = DataMsg.Red;
                break;
            default:
                break;
        }
    }
}
