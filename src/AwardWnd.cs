/*
 * Shows a reward slot. GetAward puts the item's pack sprite and count into the window and, unless
 * isEffect is false, plays a short flash effect parented under AwardSoltImg. The effect prefab
 * depends on the item number. Each copy destroys itself after one second, so calls less than a
 * second apart show overlapping copies.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardWnd : WindowRoot
{

    /*-------确认按钮--->接收父类的*/
    public Button ConfrimBtn;
    /// <summary>
    /// 背包武器图片
    /// </summary>
    public GameObject PackWeap;
    /// <summary>
    /// 当前数量
    /// </summary>
    public Text CountText;
    /// <summary>
    /// 奖励界面确认的父级；
    /// </summary>
    public GameObject AwardSoltImg;
    public static AwardWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;//子类的引用；
        base.AwakeInstance();
    }
    public void Init()
    {

    }
    /// <summary>
    /// 获取奖励
    /// </summary>
    /// <param name="imgNumber"></param>
    /// <param name="count"></param>
    /// <param name="isEffect"></param>
    public void GetAward(int imgNumber, int count = 0, bool isEffect = true, bool isWhiteWpn = false)
    {
        //播放特效
        if (isEffect)
        {
            // Numbers 101, 103 and 104, and any white weapon, use the UI AwardEffect prefab at
            // scale 300. Number 102 gets the pink flare and every other number gets the plain
            // flare, both at scale 1000.
            if (imgNumber == 101 || imgNumber == 103 || imgNumber == 104 || isWhiteWpn)
            {
                GameObject awardEffect = Instantiate<GameObject>(resSrc.LoadUIPre("AwardEffect"), AwardSoltImg.transform);
                awardEffect.transform.localPosition = Vector3.zero;
                awardEffect.transform.localScale = new Vector3(300, 300, 300);
                Destroy(awardEffect, 1);
            }
            else if (imgNumber == 102)
            {
                GameObject awardEffect = Instantiate<GameObject>(resSrc.BattleEfctPre("FlareLightPink"), AwardSoltImg.transform);
                awardEffect.transform.localPosition = Vector3.zero;
                awardEffect.transform.localScale = new Vector3(1000, 1000, 1000);
                // Layer 5 is Unity's built-in UI layer. Only the root and its direct children are
                // moved to it, so deeper descendants keep their layer.
                awardEffect.layer = 5;
                for (int i = 0; i < awardEffect.transform.childCount; i++)
                {
                    awardEffect.transform.GetChild(i).gameObject.layer = 5;
                }
                Destroy(awardEffect, 1);
            }
            else
            {
                GameObject awardEffect = Instantiate<GameObject>(resSrc.BattleEfctPre("FlareLight"), AwardSoltImg.transform);
                awardEffect.transform.localPosition = Vector3.zero;
                awardEffect.transform.localScale = new Vector3(1000, 1000, 1000);
                awardEffect.layer = 5;
                for (int i = 0; i < awardEffect.transform.childCount; i++)
                {
                    awardEffect.transform.GetChild(i).gameObject.layer = 5;
                }
                Destroy(awardEffect, 1);
            }
        }
        PackWeap.GetComponent<Image>().sprite = resSrc.PackWpnImg(imgNumber);
        // A count of 0, the default, clears the label instead of showing 0.
        if (count == 0)
            CountText.text = null;
        else
            CountText.text = count.ToString();
    }
}
