/*
 * Sets up a battle scene and acts as its static access point. In Awake it registers itself and the
 * animation, battle UI and skill-effect singletons on the same object, so that Start can use their
 * Instance fields. Start then builds the scene in order: level prefab and music, the knight with
 * its equipped weapon sprite, the battle and end-of-battle windows under the Canvas, the
 * singletons' Init calls, and the layer collision settings. HurtStone passes stone hits on to the
 * SceneRoot of the object tagged CurrentBattleScene.
 */
using System.Collections.Generic;
using UnityEngine;
using Thor;

public class BattleSys : MonoBehaviour
{
    public GameObject Knight;
    /// <summary>
    /// Filled only through SaveMonsters.
    /// </summary>
    public List<GameObject> Monsters = new List<GameObject>();
    AnalysisJson analysisJson = new AnalysisJson();
    public static BattleSys Instance;

    private void Awake()
    {
        AwakeInstance();

    }
    void Start()
    {
        Init();
    }
    private void AwakeInstance()
    {
        Instance = this;
        GetComponent<KniAniMng>().AwakeInstance();
        GetComponent<BattleUISys>().AwakeInstance();
        GetComponent<KniSkillEffect>().AwakeInstance();
    }
    /// <summary>
    /// The order matters: KnightIns writes to BattleUISys.Instance, and PlayerControl.Init needs
    /// the knight to exist already.
    /// </summary>
    private void Init()
    {
        battleSceIns();
        KnightIns();
        Knight.GetComponent<PlayerControl>().Init();
        BattleUIIns();
        BattleEndUIIns();
        KniAniMng.Instance.Init();
        BattleUISys.Instance.Init();
        KniSkillEffect.Instance.Init();
      
        // Stops collisions between each of these layer pairs. The pairs 8-8, 10-10 and 14-14 also
        // stop objects on the same layer from hitting each other.
        Physics2D.IgnoreLayerCollision(8, 9);
        Physics2D.IgnoreLayerCollision(8, 8);
        Physics2D.IgnoreLayerCollision(8, 10);
        Physics2D.IgnoreLayerCollision(9, 10);
        Physics2D.IgnoreLayerCollision(10, 10);
        Physics2D.IgnoreLayerCollision(8, 14);
        Physics2D.IgnoreLayerCollision(14, 14);

    }


    private void battleSceIns()//战斗场景实例化
    {
      
        Instantiate(ResSrc.Instance.LevelLoad);
        AudioSrc.Instance.BGMPlayAudio("Monster");
    }
    private void KnightIns()//骑士实例化
    {
        Knight = Instantiate(ResSrc.Instance.KnightLoad());
        Knight.name = "Knight";
        PropData prop = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
        PackData packData = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);
        // CurrentWearWpn is an index into the saved weapon pack, and that entry's imgNumber
        // selects the battle weapon sprite.
        int WpnID = packData.packWpnAry[prop.CurrentWearWpn].imgNumber;
        // The weapon SpriteRenderer lives on the first child of the knight's second child.
        Knight.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(WpnID);
        BattleUISys.Instance.Kinght = Knight;
    }
    private void BattleUIIns()//战斗UI实例化
    {
        GameObject canvas = GameObject.Find("Canvas");
        GameObject battleWnd = Instantiate(ResSrc.Instance.LoadBattleUI("BattleWnd"), canvas.transform);
        // Canvas children draw in sibling order, so index 9 puts the end window above this one.
        battleWnd.transform.SetSiblingIndex(8);
        battleWnd.GetComponent<BattleWnd>().AwakeInstance();
    }
    private void BattleEndUIIns()//战斗结束UI实例化
    {
        GameObject canvas = GameObject.Find("Canvas");
        GameObject battleEndWnd = Instantiate(ResSrc.Instance.LoadBattleUI("BattleEndWnd"), canvas.transform);
        battleEndWnd.transform.SetSiblingIndex(9);
        // AwakeInstance runs while the window is still active, so BattleEndWnd.Instance is set
        // before the window is hidden until a battle ends.
        battleEndWnd.GetComponent<BattleEndWnd>().AwakeInstance();
        battleEndWnd.SetActive(false);
    }
    public void HurtStone(GameObject targetGo, float playerDir)
    {
        GameObject CurrentBattleScene = GameObject.FindWithTag("CurrentBattleScene");
        Debug.Log(CurrentBattleScene.name);
        CurrentBattleScene.GetComponent<SceneRoot>().HurtStone(targetGo, playerDir);
    }
    public void SaveMonsters(GameObject go)//存取怪物
    {
        Monsters.Add(go);
    }
}
