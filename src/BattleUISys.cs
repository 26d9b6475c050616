/*
 * Manages the battle window pair. Init sets up BattleWnd and BattleEndWnd through their static
 * instances, the end screen is shown or hidden by toggling its object, and DeleteUIWnd destroys
 * both objects.
 */
using UnityEngine;

public class BattleUISys: MonoBehaviour
{
    /// <summary>
    /// St勇士，拖动到ResSrc-->kinght对象--->拿到英雄的其他组件
    /// </summary>
    [Header("设置St勇士")]
    public GameObject Kinght;
    public static BattleUISys Instance;
    public void AwakeInstance()
    {
        Instance = this;
    }
    public void Init()
    {
        BattleWnd.Instance.Init();
        BattleEndWnd.Instance.Init();

    }

    public void OpenBattleEnd()
    {
        BattleEndWnd.Instance.gameObject.SetActive(true);
    }
    public void CloseBattleEnd()
    {
        BattleEndWnd.Instance.gameObject.SetActive(false);
    }
    public void DeleteUIWnd()
    {
        Destroy(BattleWnd.Instance.gameObject);
        Destroy(BattleEndWnd.Instance.gameObject);
    }
}
