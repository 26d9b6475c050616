/*
 * Runs a backpack window whose slot contents live in PackWpnAry. That array is loaded from and
 * written back to the pack JSON file, while the worn slot, level and money live in a separate
 * property JSON file. Init wires the buttons, loads the weapon config, builds slot objects through
 * UpdatePack and then places the worn marker, so UpdatePack must run before WearWpnInit. Items
 * with imgNumber above 100 are stackable stones counted by StoneCount, and the rest are weapons.
 * The button actions work on CurrentClkObj, and the confirm-based ones share one confirm window
 * whose listeners are replaced on each use. Dragging moves or swaps slot data and objects, then
 * saves both files.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PacksackWnd : WindowRoot
{
    /// <summary>
    /// Slot i is child i of this transform, and an item's object is the first child of its slot;
    /// every index lookup in this class relies on that layout.
    /// </summary>
    public Transform PackSolts;
    public GameObject WpnItemProp;
    public GameObject StoneItemProp;
    /// <summary>
    /// Marker shown on the worn weapon; it is parented to that item's object, so it follows the
    /// item when the item is dragged.
    /// </summary>
    public Transform WearWpnImg;

    public Text WpnNameTxt;
    public Text WpnLvTxt;
    public Text KindTxt;
    public Text QualityTxt;
    public Text WpnAtkTxt;
    public Text[] WpnPropTxt;
    public Text wpnContentTxt;
    public Text wpnIntroduceTxt;
    public Text WpnSellTxt;
    public Image WpnImg;

    public Text StoneNameTxt;
    public Text StoneIntroduceTxt;
    public Text StoneTipsTxt;
    public Text StoneSellTxt;
    
    /// <summary>
    /// Weapon templates from the config file, looked up by imgNumber when new items are added to
    /// the pack.
    /// </summary>
    private WpnData[] wpnCfgDatas;
    /// <summary>
    /// Slot the dragged object came from, so it can be put back.
    /// </summary>
    private Transform OriginParent;
    private ConfirmWnd confirmWnd;

    /// <summary>
    /// Slot index of the last clicked or dropped item. It starts at 0, so the action buttons act on
    /// slot 0 until an item is clicked.
    /// </summary>
    public int CurrentClkObj;
    /// <summary>
    /// Slot index of the worn weapon, mirrored into PropData.CurrentWearWpn whenever it changes.
    /// </summary>
    public int CurrentWearWpn;
    public Text CoinTxt;

    public AnalysisJson AlysWpnJs = new AnalysisJson(); //解析武器包数据类

    /// <summary>
    /// Reused wrapper that UpdateObjAry and GetPackObj fill with the array before writing the pack
    /// file.
    /// </summary>
    PackData mypackData = new PackData();
    /// <summary>
    /// Replaced by the array read from the pack file in UpdatePack and GetPackObj, so its length
    /// then follows the saved data.
    /// </summary>
    public WpnData[] PackWpnAry = new WpnData[32];
    
    public static PacksackWnd Instance = null;
    public override void AwakeInstance()
    {
        // Static handle so other code can reach this window.
        Instance = this;
        base.AwakeInstance();
    }

    public void Init()
    {
        // Taken before any button can open the confirm window, since the handlers write to it
        // directly.
        confirmWnd = mainCityUISys.confirmWnd;

        AddClickEvent();
        //将配置数据保存下来，方便以后实例化物体
        wpnCfgDatas = AlysWpnJs.ReadJson<WpnData[]>(DataPath.ReadWpnCfgPath);
        // Slot objects must exist before WearWpnInit, which parents the marker to the worn slot's
        // item object.
        UpdatePack();
        WearWpnInit();
    }

    public void AddClickEvent()
    {
        SelfUIBtn[0].onClick.AddListener(OnclickQuit);
        SelfUIBtn[1].onClick.AddListener(OnclickWear);
        SelfUIBtn[2].onClick.AddListener(OnclkChangeProp);
        SelfUIBtn[3].onClick.AddListener(OnClkQutyChange);
        SelfUIBtn[4].onClick.AddListener(OnclkSplit);
        SelfUIBtn[5].onClick.AddListener(OnclkSellWpn);
    }

    //点击退出
    void OnclickQuit()
    {
        mainCityUISys.ClosePack();
        audioSrc.UIPlayAudio("MenuCancel");
    }
    
    //点击穿戴
    void OnclickWear()
    {
        // Same index means the clicked item is already the worn one.
        if (CurrentClkObj == CurrentWearWpn)
        {
            mainCityUISys.Tips("该武器已装备");
            audioSrc.UIPlayAudio("ErrorTips");
            return;
        }
        
        // Level and pack are read from disk here rather than from PackWpnAry, so the saved state
        // decides the check.
        PropData propData = AlysWpnJs.ReadJson<PropData>(DataPath.PropertyJs);
        PackData packData = AlysWpnJs.ReadJson<PackData>(DataPath.SvPckWpnJs);
        // A weapon whose level is above the player's level cannot be worn; equal levels pass.
        if (packData.packWpnAry[CurrentClkObj].Lv > propData.Lv)
        {
            mainCityUISys.Tips("等级不足");
            audioSrc.UIPlayAudio("ErrorTips");
            return;
        }

        audioSrc.UIPlayAudio("Click");
        
        CurrentWearWpn = CurrentClkObj;
        
        // The marker goes under the item object, not the slot, so later drags carry it along.
        WearWpnImg.SetParent(PackSolts.GetChild(CurrentWearWpn).GetChild(0));
        WearWpnImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-25, 25);

        propData.CurrentWearWpn = CurrentWearWpn;
        // Attack is recalculated from the newly worn weapon before the property file is saved.
        propData.UpdateAtk(packData.packWpnAry[CurrentWearWpn]);
        AlysWpnJs.WriteJson<PropData>(propData, DataPath.PropertyJs);
    }
    //点击更换属性
    void OnclkChangeProp()
    {
        audioSrc.UIPlayAudio("Click");
        mainCityUISys.OpenChangeProp();
    }

    //点击提升槽品质
    void OnClkQutyChange()
    {
        audioSrc.UIPlayAudio("Click");
        
        int stoneCount = 0;
        // Cost in quality stones by weapon level: 1→1, 10→2, 20→3, 30→4, 40→5. Any other level
        // leaves the cost at 0.
        switch (PackWpnAry[CurrentClkObj].Lv)
        {
            case 1:
                stoneCount = 1;
                break;
            case 10:
                stoneCount = 2;
                break;
            case 20:
                stoneCount = 3;
                break;
            case 30:
                stoneCount = 4;
                break;
            case 40:
                stoneCount = 5;
                break;
        }
        
        mainCityUISys.OpenConfirm();
        confirmWnd.CfmContentTxt.text = "确认花费" + stoneCount + "个品质石对装备进行品质调整吗？";

        // The confirm window is shared by several actions, so old listeners are removed before new
        // ones are added; otherwise a click would also run earlier actions.
        confirmWnd.ConfrimBtn.onClick.RemoveAllListeners();
        confirmWnd.CfmQuitBtn.onClick.RemoveAllListeners();
        confirmWnd.ConfrimBtn.onClick.AddListener(() =>
        {
            // The lambda captures stoneCount, so the cost is fixed when the dialog opens.
            CfmChangeQuty(stoneCount);
        });
        confirmWnd.CfmQuitBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseConfirm();
            audioSrc.UIPlayAudio("Click");
        });
    }

    public void CfmChangeQuty(int stoneCount)
    {
        // Uses the first stack of stone 103 that holds at least the cost, and shows the shortage
        // tip only if no stack qualifies.
        for (int i = 0; i < PackWpnAry.Length; i++)
        {
            //如果背包中品质石数量大于宝石需求数量
            if (PackWpnAry[i] != null && PackWpnAry[i].imgNumber == 103 && PackWpnAry[i].StoneCount >= stoneCount)
            {
                //先得到装备的真实攻击值
                PackWpnAry[CurrentClkObj].GetRealAtk();
                //消耗品质石
                PackWpnAry[i].StoneCount -= stoneCount;
                // Saved before UpdatePack, which reloads the array from the file; a stack that
                // reaches 0 is then removed there.
                UpdateObjAry(PackWpnAry);
                    
                UpdatePack();
                // Refreshes the detail panel with the saved values; this also sets CurrentClkObj
                // again and plays the click sound.
                ValueToPanel(CurrentClkObj);
                mainCityUISys.CloseConfirm();
                
                //提升品质动效
                Sequence s = DOTween.Sequence();
                // Pulse on the quality text: up to 1.5x in 0.5 s, then back to 1x in 0.5 s.
                s.Append(QualityTxt.transform.DOScale(1.5f, 0.5f));
                s.Append(QualityTxt.transform.DOScale(1f, 0.5f));
                
                audioSrc.UIPlayAudio("Change");

                //如果武器品质为红色，粉色特效
                if (AlysWpnJs.ReadJson<PackData>(DataPath.SvPckWpnJs).packWpnAry[CurrentClkObj].wpnQuality.Split('*')[0] == "红色")
                {
                    audioSrc.UIPlayAudio("FlashLight");
                    //特效
                    GameObject ef = GameObject.Instantiate(resSrc.BattleEfctPre("FlareLightPink"),QualityTxt.transform);
                    ef.transform.localPosition = Vector3.zero;
                    ef.transform.localScale = new Vector3(500,500,500);
                    // Layer 5 is Unity's built-in UI layer; the effect and its direct children are
                    // moved there so the UI camera renders them.
                    ef.layer = 5;
                    for (int j = 0; j < ef.transform.childCount; j++)
                    {
                        ef.transform.GetChild(j).gameObject.layer = 5;
                    }
                    // The effect object is removed after 2 seconds.
                    GameObject.Destroy(ef, 2);
                }
                return;
            }
        }
        
        mainCityUISys.Tips("品质石不足");
        audioSrc.UIPlayAudio("ErrorTips");
    }
    
    //点击分解
    void OnclkSplit()
    {
        if (CurrentClkObj == CurrentWearWpn)
        {
            mainCityUISys.Tips("装备武器不能分解");
            audioSrc.UIPlayAudio("ErrorTips");
            return;
        }
        audioSrc.UIPlayAudio("Click");
        
        int stoneCount = 0;
        // Stones returned by level and kind: 普通 gives 5 per tier, 神器 twice that, 史诗 three times,
        // with tiers 1–5 for levels 1, 10, 20, 30 and 40. For example, a level-20 神器 gives 30. Any
        // other level or kind gives 0.
        switch (PackWpnAry[CurrentClkObj].Lv)
        {
            case 1:
                if (PackWpnAry[CurrentClkObj].wpnKind == "普通")
                {
                    stoneCount = 5;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "神器")
                {
                    stoneCount = 10;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "史诗")
                {
                    stoneCount = 15;
                }
                break;
            case 10:
                if (PackWpnAry[CurrentClkObj].wpnKind == "普通")
                {
                    stoneCount = 10;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "神器")
                {
                    stoneCount = 20;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "史诗")
                {
                    stoneCount = 30;
                }
                break;
            case 20:
                if (PackWpnAry[CurrentClkObj].wpnKind == "普通")
                {
                    stoneCount = 15;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "神器")
                {
                    stoneCount = 30;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "史诗")
                {
                    stoneCount = 45;
                }
                break;
            case 30:
                if (PackWpnAry[CurrentClkObj].wpnKind == "普通")
                {
                    stoneCount = 20;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "神器")
                {
                    stoneCount = 40;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "史诗")
                {
                    stoneCount = 60;
                }
                break;
            case 40:
                if (PackWpnAry[CurrentClkObj].wpnKind == "普通")
                {
                    stoneCount = 25;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "神器")
                {
                    stoneCount = 50;
                }
                else if (PackWpnAry[CurrentClkObj].wpnKind == "史诗")
                {
                    stoneCount = 75;
                }
                break;
        }
        mainCityUISys.OpenConfirm();
        confirmWnd.CfmContentTxt.text = "确认分解吗？";
        confirmWnd.ConfrimBtn.onClick.RemoveAllListeners();
        confirmWnd.CfmQuitBtn.onClick.RemoveAllListeners();
        confirmWnd.ConfrimBtn.onClick.AddListener(() =>
        {
            // Pays out in stone 101, the item the split converts into.
            CfmSplit(101, stoneCount);
            audioSrc.UIPlayAudio("GetAward");
        });
        confirmWnd.CfmQuitBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseConfirm();
            audioSrc.UIPlayAudio("Click");
        });
    }
    
    public void CfmSplit(int imgNumber, int count)
    {
        //获得奖励
        mainCityUISys.OpenAward();
        // The award window only displays the reward; the stones are added to the pack by
        // GetPackObj below.
        mainCityUISys.awardWnd.GetAward(imgNumber, count, false, false);
        //将武器销毁
        Destroy(PackSolts.GetChild(CurrentClkObj).GetChild(0).gameObject);
        WpnItemProp.SetActive(false);
        
        //包裹中武器置空，且获得同等数量的品质石
        PackWpnAry[CurrentClkObj] = null;
        // Must be saved before GetPackObj, because GetPackObj reloads the array from the file and
        // would otherwise bring the weapon back.
        UpdateObjAry(PackWpnAry);
        GetPackObj(101, count);
        //进度条
        mainCityUISys.SplitWpnFifty();
        UpdatePack();
        
        // Added without clearing earlier listeners on the award confirm button.
        mainCityUISys.awardWnd.ConfrimBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseAward();
            mainCityUISys.CloseConfirm();
            audioSrc.UIPlayAudio("Click");
        });
    }

    //点击出售
    void OnclkSellWpn()
    {
        // The worn weapon cannot be sold, just as it cannot be split.
        if (CurrentClkObj == CurrentWearWpn)
        {
            mainCityUISys.Tips("装备武器不能出售");
            audioSrc.UIPlayAudio("ErrorTips");
            return;
        }
        audioSrc.UIPlayAudio("Click");
        
        mainCityUISys.OpenConfirm();
        confirmWnd.CfmContentTxt.text = "确认出售吗？";
        confirmWnd.ConfrimBtn.onClick.RemoveAllListeners();
        confirmWnd.CfmQuitBtn.onClick.RemoveAllListeners();
        confirmWnd.ConfrimBtn.onClick.AddListener(CfmSell);
        confirmWnd.CfmQuitBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseConfirm();
            audioSrc.UIPlayAudio("Click");
        });
    }
    
    /// <summary>
    /// 确认出售操作
    /// </summary>
    public void CfmSell()
    {
        audioSrc.UIPlayAudio("GetAward");
        
        PropData propData = AlysWpnJs.ReadJson<PropData>(DataPath.PropertyJs);
        mainCityUISys.OpenAward();
        // Shows the sale price as item 104 in the award window; the money itself is added to
        // PropData below.
        mainCityUISys.awardWnd.GetAward(104, PackWpnAry[CurrentClkObj].SellPrice,false, false);
        //将武器销毁
        Destroy(PackSolts.GetChild(CurrentClkObj).GetChild(0).gameObject);
        WpnItemProp.SetActive(false);

        //包裹中武器置空
        propData.Money += PackWpnAry[CurrentClkObj].SellPrice;
        PackWpnAry[CurrentClkObj] = null;
        CoinTxt.text = propData.Money.ToString();
        UpdateObjAry(PackWpnAry);
        UpdatePack();
        // The property file is written last, after the pack file has been saved with the empty
        // slot.
        AlysWpnJs.WriteJson<PropData>(propData, DataPath.PropertyJs);
        
        mainCityUISys.awardWnd.ConfrimBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseAward();
            mainCityUISys.CloseConfirm();
            audioSrc.UIPlayAudio("Click");
        });
    }
    
    /// <summary>
    /// 获取物体位置
    /// </summary>
    /// <param name="wpnData"></param>
    /// <returns></returns>
    public int GetSoltNbr(WpnData wpnData)
    {
        // Matches with ==, so it finds the slot holding this exact object and returns -1 when no
        // slot holds it.
        for (int i = 0; i < PackWpnAry.Length; i++)
        {
            if (wpnData==PackWpnAry[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取武器以及宝石装备到包裹里
    /// </summary>
    /// <param name="imgNumber"></param>
    /// <param name="stoneCount"></param>
    public bool GetPackObj(int imgNumber, int stoneCount = 0)
    {
        // Reloads from the file, so any unsaved change in PackWpnAry is discarded. Callers must
        // save first and call UpdatePack afterwards to show the result.
        PackData packData = AlysWpnJs.ReadJson<PackData>(DataPath.SvPckWpnJs);
        PackWpnAry = packData.packWpnAry;
        //如果是宝石类型,加上原有数量
        if (imgNumber > 100)
        {
            for (int i = 0; i < PackWpnAry.Length; i++)
            {
                if (PackWpnAry[i] != null && PackWpnAry[i].imgNumber == imgNumber)
                {
                    PackWpnAry[i].StoneCount += stoneCount;
                    mypackData.packWpnAry = PackWpnAry;
                    AlysWpnJs.WriteJson<PackData>(mypackData, DataPath.SvPckWpnJs);
                    return true;
                }
            }
            //如果不存在宝石为止直接生成新宝石，检测有没有位置
            for (int i = 0; i < PackWpnAry.Length; i++)
            {
                if (PackWpnAry[i] == null)
                {
                    foreach (WpnData wpnData in wpnCfgDatas)
                    {
                        if (wpnData.imgNumber == imgNumber)
                        {
                            // The template is copied through a LitJson serialize and parse round
                            // trip, so setting StoneCount does not change the config entry.
                            PackWpnAry[i] = LitJson.JsonMapper.ToObject<WpnData>(LitJson.JsonMapper.ToJson(wpnData));
                            PackWpnAry[i].StoneCount = stoneCount;
                            break;
                        }
                    }
                    mypackData.packWpnAry = PackWpnAry;
                    AlysWpnJs.WriteJson<PackData>(mypackData, DataPath.SvPckWpnJs);
                    return true;
                }
            }

            // No empty slot for a new stack.
            return false;
        }
        
        // Weapons never stack and take the first empty slot.
        for (int i = 0; i < PackWpnAry.Length; i++)
        {
            if (PackWpnAry[i] == null)
            {
                foreach (WpnData wpnData in wpnCfgDatas)
                {
                    if (wpnData.imgNumber == imgNumber)
                    {
                        PackWpnAry[i] = wpnData;
                        break;
                    }
                }
                // Attack and extra properties are computed on the new entry before it is saved.
                PackWpnAry[i].GetRealAtk();
                PackWpnAry[i].GetPropValue(false);
                UpdateObjAry(PackWpnAry);
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// 更新对象数组
    /// </summary>
    /// <param name="wpnDatas"></param>
    public void UpdateObjAry(WpnData[] wpnDatas)
    {
        // Overwrites the whole pack file with the given array.
        mypackData.packWpnAry = wpnDatas;
        AlysWpnJs.WriteJson<PackData>(mypackData, DataPath.SvPckWpnJs);
    }

    /// <summary>
    ///  更新背包画面
    /// </summary>
    public void UpdatePack()
    {
        //读取路径文件
        PackData packData = AlysWpnJs.ReadJson<PackData>(DataPath.SvPckWpnJs);
        // A missing or unreadable pack file leaves the current display as it is.
        if (packData == null)
            return;
        PackWpnAry = packData.packWpnAry;
        //物体生成
        for (int i = 0; i < PackWpnAry.Length; i++)
        {
            // Only slots without an object get one. Slots that already have an object are not
            // rebuilt, so callers that empty a slot destroy its object themselves.
            if (PackWpnAry[i] != null && PackSolts.GetChild(i).childCount == 0)
            {
                GameObject go = Instantiate(resSrc.LoadUIPre("PackWeap"), PackSolts.GetChild(i));
                go.GetComponent<Image>().sprite = resSrc.PackWpnImg(PackWpnAry[i].imgNumber);
                if (PackWpnAry[i].imgNumber > 100)
                {
                    // The block below overwrites this text in the same pass, because the new
                    // object already makes childCount greater than zero.
                    go.transform.GetChild(0).GetComponent<Text>().text = (PackWpnAry[i].StoneCount + 1).ToString();
                }

                go.AddComponent<MyEventSystem>();
                // SoltNumber tells the click and drag callbacks which array index this object
                // represents; the drop handlers rewrite it when the item moves.
                go.GetComponent<MyEventSystem>().SoltNumber = i;
                go.GetComponent<MyEventSystem>().ClickObj += ValueToPanel;
                go.GetComponent<MyEventSystem>().DragPackObj += DragPackObj;
                go.GetComponent<MyEventSystem>().DragEndPackObj += DragEndPackObj;
                go.GetComponent<MyEventSystem>().DragBeginPackObj += DragBeginPackObj;
            }

            if (PackWpnAry[i] != null && PackSolts.GetChild(i).childCount > 0)
            {
                if (PackWpnAry[i].imgNumber > 100)
                {
                    // An empty stack is removed from both the display and the saved file.
                    if (PackWpnAry[i].StoneCount == 0)
                    {
                        Destroy(PackSolts.GetChild(i).GetChild(0).gameObject);
                        PackWpnAry[i] = null;
                        UpdateObjAry(PackWpnAry);
                    }
                    else
                    {
                        PackSolts.GetChild(i).GetChild(0).GetChild(0).GetComponent<Text>().text = PackWpnAry[i].StoneCount.ToString();
                    }
                }
                
            }
        }
    }
    
    /// <summary>
    /// 点击武器信息数值到面板
    /// </summary>
    public void ValueToPanel(int slotNbr)
    {
        audioSrc.UIPlayAudio("Click");
        
        // Clicking an item makes it the target of the action buttons.
        CurrentClkObj = slotNbr;
        //如果是宝石
        if (PackWpnAry[slotNbr] != null && PackWpnAry[slotNbr].imgNumber > 100)
        {
            WpnItemProp.SetActive(false);
            StoneItemProp.SetActive(true);
            StoneNameTxt.text = PackWpnAry[slotNbr].wpnName;
            StoneIntroduceTxt.text = PackWpnAry[slotNbr].wpnContent;
            StoneTipsTxt.text = PackWpnAry[slotNbr].wpnIntroduce;
            StoneSellTxt.text = PackWpnAry[slotNbr].SellPrice.ToString();
        }
        else
        {
            WpnItemProp.SetActive(true);
            StoneItemProp.SetActive(false);

            // 武器种类描述
            switch (PackWpnAry[slotNbr].wpnKind)
            {
                case "普通":
                    KindTxt.color = DataMsg.White;
                    WpnNameTxt.color = DataMsg.White;
                    break;
                case "神器":
                    KindTxt.color = DataMsg.Pink;
                    WpnNameTxt.color = DataMsg.Pink;
                    break;
                case "史诗":
                    KindTxt.color = DataMsg.Yellow;
                    WpnNameTxt.color = DataMsg.Yellow;
                    break;
            }
    
            WpnNameTxt.text = PackWpnAry[slotNbr].wpnName;
            KindTxt.text = PackWpnAry[slotNbr].wpnKind;
            WpnLvTxt.text = PackWpnAry[slotNbr].Lv.ToString();
            // 武器品质描述
            string[] quality = PackWpnAry[slotNbr].wpnQuality.Split('*');
            SelColor(quality[0], QualityTxt);
            QualityTxt.text = quality[1];
            WpnAtkTxt.text = PackWpnAry[slotNbr].realAtkValue.ToString();
            // 武器添加属性描述
            for (int i = 0; i < PackWpnAry[slotNbr].ExtraProp.Length; i++)
            {
                // Each extra property has the form colour*name*value and is shown as name+value.
                // WpnPropTxt needs at least as many entries as ExtraProp.
                string[] prop = PackWpnAry[slotNbr].ExtraProp[i].Split('*');
                SelColor(prop[0], WpnPropTxt[i]);
                WpnPropTxt[i].text = prop[1] + "+" + prop[2];
            }
            wpnContentTxt.text = PackWpnAry[slotNbr].wpnContent;
            wpnIntroduceTxt.text = PackWpnAry[slotNbr].wpnIntroduce;
            WpnSellTxt.text = PackWpnAry[slotNbr].SellPrice.ToString();
            WpnImg.sprite = resSrc.PackWpnImg(PackWpnAry[slotNbr].imgNumber);
        }
    }


    public void SelColor(string color, Text textColor)
    {
        // Maps a colour name to a DataMsg colour; any other name leaves the text colour unchanged.
        switch (color)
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
        }
    }

    #region 对背包物体拖动

    public void DragBeginPackObj(PointerEventData eventData, GameObject go)
    {
        OriginParent = go.transform.parent;
    }

    public void DragPackObj(PointerEventData eventData, GameObject go)
    {
        // Reparented to the window so it draws above every slot while it moves.
        go.transform.SetParent(GameObject.Find("PacksackWnd").transform);
        go.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 anchoredPos = go.GetComponent<RectTransform>().anchoredPosition3D;
        // The z of the anchored position is reset to 0 so the object stays on the canvas plane
        // after the camera conversion.
        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(anchoredPos.x, anchoredPos.y, 0);

        // With raycasts off, the drop raycast hits whatever is under the pointer instead of the
        // dragged object.
        go.GetComponent<Image>().raycastTarget = false;
    }

    public void DragEndPackObj(PointerEventData eventData, GameObject go)
    {
        Sequence goSeq = DOTween.Sequence();
        Sequence eventObjSeq = DOTween.Sequence();

        // What sits under the pointer at release decides the outcome: an empty slot, another item,
        // the pack background or anything else.
        GameObject eventObj = eventData.pointerCurrentRaycast.gameObject;
        if(eventObj != null && eventObj.tag == "slot")
        {
            go.transform.SetParent(eventObj.transform);
            go.transform.localPosition = new Vector3(0, 0, 0);
            goSeq.Append(go.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.3f));
            goSeq.Append(go.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f));

            int nbr = go.GetComponent<MyEventSystem>().SoltNumber;
            // Slot objects are named by their index, and int.Parse on the name gives the target
            // index. The source is cleared only when the target differs, so a drop back onto the
            // same slot keeps the item.
            PackWpnAry[int.Parse(eventObj.name)] = PackWpnAry[nbr];
            if (int.Parse(eventObj.name) != nbr)
                PackWpnAry[nbr] = null;

            CurrentClkObj = int.Parse(eventObj.name);

            // The worn index follows the worn weapon to its new slot.
            if (CurrentWearWpn == go.GetComponent<MyEventSystem>().SoltNumber)
            {
                CurrentWearWpn = int.Parse(eventObj.name);
            }
            
            go.GetComponent<MyEventSystem>().SoltNumber = int.Parse(eventObj.name);
            
            //写入文件
            UpdateObjAry(PackWpnAry);
            //显示
            UpdatePack();
        }
        else if (eventObj != null && eventObj.tag == "PackObj")
        {
            // Swap: the dragged object takes the target's slot, and the target object goes to the
            // slot the drag started from.
            go.transform.SetParent(eventObj.transform.parent);
            go.transform.localPosition = new Vector3(0, 0, 0);
            goSeq.Append(go.transform.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.2f));
            goSeq.Append(go.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f));

            eventObj.transform.SetParent(OriginParent);
            eventObj.transform.localPosition = new Vector3(0, 0, 0);
            eventObjSeq.Append(eventObj.transform.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.2f));
            eventObjSeq.Append(eventObj.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f));

            int nbr = go.GetComponent<MyEventSystem>().SoltNumber;
            int eventObjNbr = eventObj.GetComponent<MyEventSystem>().SoltNumber;

            // Held in a temporary so the two entries can be swapped. For example, dragging the
            // worn item in slot 3 onto slot 7 sets CurrentWearWpn to 7, swaps entries 3 and 7 and
            // their SoltNumbers, and sets CurrentClkObj to 7.
            WpnData nbrWpn = PackWpnAry[nbr];

            if (CurrentWearWpn == go.GetComponent<MyEventSystem>().SoltNumber)
            {
                CurrentWearWpn = eventObjNbr;
            }
            else if (CurrentWearWpn == eventObj.GetComponent<MyEventSystem>().SoltNumber)
            {
                CurrentWearWpn = nbr;
            }
            
            PackWpnAry[nbr] = PackWpnAry[eventObjNbr];
            go.GetComponent<MyEventSystem>().SoltNumber = eventObjNbr;

            PackWpnAry[eventObjNbr] = nbrWpn;
            eventObj.GetComponent<MyEventSystem>().SoltNumber = nbr;

            CurrentClkObj = eventObjNbr;
            
            //写入文件
            UpdateObjAry(PackWpnAry);
            //显示
            UpdatePack();
        }
        else if (eventObj != null && eventObj.tag == "Pack")
        {
            // A drop on the pack background only snaps the object back, with no data change.
            go.transform.SetParent(OriginParent);
            go.transform.localPosition = new Vector3(0, 0, 0);
        }
        else //舍弃物体
        {
            // Any other drop asks to discard the item, except for the worn weapon, which is
            // snapped back.
            if (CurrentWearWpn == go.GetComponent<MyEventSystem>().SoltNumber)
            {
                mainCityUISys.Tips("装备武器不允许丢弃");
                AbandonQuit(go);
            }
            else
            {
                mainCityUISys.OpenConfirm();
                confirmWnd.CfmContentTxt.text = "确认丢弃物品吗？";

                confirmWnd.ConfrimBtn.onClick.RemoveAllListeners();
                confirmWnd.CfmQuitBtn.onClick.RemoveAllListeners();
                // While this dialog is open, the dragged object stays parented to the window at
                // its drop position.
                confirmWnd.ConfrimBtn.onClick.AddListener(() =>
                {
                    AbandonObj(go);
                });
                confirmWnd.CfmQuitBtn.onClick.AddListener(() =>
                {
                    AbandonQuit(go);
                });
            }
        }
        // The worn index is saved on every drop, whichever branch ran.
        PropData propData = AlysWpnJs.ReadJson<PropData>(DataPath.PropertyJs);
        propData.CurrentWearWpn = CurrentWearWpn;
        AlysWpnJs.WriteJson<PropData>(propData, DataPath.PropertyJs);
        
        if (go != null)
            go.transform.GetComponent<Image>().raycastTarget = true;
        
        audioSrc.UIPlayAudio("MoveWpn");
    }

    /// <summary>
    /// 丢弃操作 确认
    /// </summary>
    public void AbandonObj(GameObject go)
    {
        audioSrc.UIPlayAudio("Click");
        
        int nbr = go.GetComponent<MyEventSystem>().SoltNumber;
        // The slot comes from the object's SoltNumber, so it stays correct after earlier moves.
        PackWpnAry[nbr] = null;
        Destroy(go);

        // Saved before UpdatePack, which reloads the array from the file.
        UpdateObjAry(PackWpnAry);
        UpdatePack();
        WpnItemProp.SetActive(false);
        StoneItemProp.SetActive(false);
        mainCityUISys.CloseConfirm();
    }

    /// <summary>
    /// 丢弃操作 退出
    /// </summary>
    public void AbandonQuit(GameObject go)
    {
        audioSrc.UIPlayAudio("Click");
        
        go.transform.SetParent(OriginParent);
        go.transform.localPosition = new Vector3(0, 0, 0);
        // Also closes the confirm window; that call is reached from the worn-weapon branch too,
        // where no dialog was opened.
        mainCityUISys.CloseConfirm();
    }
    #endregion

    //已装备初始化
    public void WearWpnInit()
    {
        PropData propData = AlysWpnJs.ReadJson<PropData>(DataPath.PropertyJs);
        CurrentWearWpn = propData.CurrentWearWpn;
        // Needs an item object in the worn slot, so UpdatePack has to have built the slot objects
        // first.
        WearWpnImg.SetParent(PackSolts.GetChild(CurrentWearWpn).GetChild(0));
        WearWpnImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(-25, 25);
        
        //刷新金币
        CoinTxt.text =  propData.Money.ToString();
    }
}
