using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Prefabs from the skill, UI, drop and effect folders share one cache keyed by their path. A
/// missing asset is cached as null and never retried.
/// </summary>
public class ResSrc : MonoBehaviour {


    [Header("设置加载场景")]
    /// <summary>
    /// 设置加载场景
    /// </summary>
    public GameObject LevelLoad;
    public static ResSrc Instance;
    /// <summary>
    /// 更新加载进度条
    /// </summary>
    private Action UpdateLoadBar;
    public void AwakeInstance()
    {
        Instance = this;
    }

    /// <summary>
    /// 加载预制物键值对字典
    /// </summary>
    private Dictionary<string, GameObject> LoadPreDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// 加载音频片段键值对字典
    /// </summary>
    private Dictionary<string, AudioClip> LoadClipDic = new Dictionary<string, AudioClip>();
    public void Init()
    {

    }
    /// <summary>
    /// 隔帧对象加载
    /// </summary>
    void Update()
    {
        // Runs the loading bar callback each frame, but only while EnterBattle has one set.
        if (UpdateLoadBar != null)
        {
            UpdateLoadBar();
        }
    }
    /// <summary>
    /// 异步加载战斗区域
    /// </summary>
    /// <param name="level"></param>
    public void EnterBattle(int level)
    {
        //角色切换
        GameRoot.Instance.DisableWnd(0);
        //打开场景切换进度条--->加载场景
        MainCityUISys.Instance.OpenLoadPanel();
        //异步加载战斗地图
        AsyncOperation loadOperation = SceneManager.LoadSceneAsync("PlayGameScene");
        //设置进度条加载参数，this是关卡加载；
        UpdateLoadBar = () =>
        {
            //将当前加载的进度赋值给barValue
            float barValue = loadOperation.progress;

            //UI组件赋值，给战斗场景为barValue,
            LoadWnd.Instance.LoadBarImg.fillAmount = barValue;
            // Exact compare to 1; only on that frame is the callback cleared and the load panel
            // closed.
            if (barValue == 1)
            {
                //更新加载战斗地图加载设置为null
                UpdateLoadBar = null;
                //加载窗口设置//-->False
                MainCityUISys.Instance.CloseLoadPanel();
            }
        };//更新加载战斗地图速度
        //加载的名字为名字
        LevelLoad = Resources.Load("ResPrefabs\\BattlePrefs\\BattleScenes\\" + level) as GameObject;
    }
    /// <summary>
    /// 进入主城
    /// </summary>
    public void EnterMainCity()
    {
        // Unity finishes this load on the next frame, so the calls below run before the new scene
        // is in place.
        SceneManager.LoadScene("MainScene");
        //游戏跟；
        GameRoot.Instance.DisableWnd(0);
        //主界面打开
        MainCityUISys.Instance.OpenMainCity();
    }
    /// <summary>
    /// 主角选择加载
    /// </summary>
    /// <returns>返回骑士游戏对象</returns>
    public GameObject KnightLoad()
    {
        return Resources.Load("ResPrefabs\\Knight") as GameObject;
    }

    /// <summary>
    /// 怪物选择加载
    /// </summary>
    /// <param name="MonName"></param>
    /// <returns></returns>
    public GameObject MonsterLoad(string MonName)
    {
        return Resources.Load("ResPrefabs\\BattlePrefs\\MonsterPre\\" + MonName) as GameObject;
    }

    /// <summary>
    /// 加载UIwnd预制物
    /// </summary>
    /// <param name="UIWndName"></param>
    /// <returns></returns>
    public GameObject LoadBattleUI(string UIWndName)
    {
        return Resources.Load("ResPrefabs\\BattlePrefs\\BattleUIWnd\\" + UIWndName) as GameObject;
    }

    /// <summary>
    /// 技能加载
    /// </summary>
    /// <param name="SkillName">技能名字</param>
    /// <returns></returns>
    public GameObject SkillEffect(string SkillName)
    {
        GameObject SkillObj;
        string path = "ResSkills\\SkillEffect\\" + SkillName;
        //如果有这个对象；----加载
        if (LoadPreDic.TryGetValue(path, out SkillObj))
        {
            return SkillObj;
        }
        //创一个技能对象加载这个名字；
        SkillObj = Resources.Load(path) as GameObject;
        //加载这个对象，设置为字典对象；
        LoadPreDic.Add(path, SkillObj);
        //返回该字典中该项的值；
        return LoadPreDic[path];
    }

    /// <summary>
    /// 战斗中UI预制物加载
    /// </summary>
    /// <param name="UIPreName"></param>
    /// <returns></returns>
    public GameObject LoadUIPre(string UIPreName)
    {
        GameObject UiObj;
        string path = "ResPrefabs\\UIPre\\" + UIPreName;
        if (LoadPreDic.TryGetValue(path, out UiObj))
        {
            return UiObj;
        }
        UiObj = Resources.Load(path) as GameObject;
        LoadPreDic.Add(path, UiObj);    
        return LoadPreDic[path];
    }
    
    /// <summary>
    /// 加载掉落物预制体
    /// </summary>
    /// <param name="FallPreName"></param>
    /// <returns></returns>
    public GameObject LoadFallPre(string FallPreName)
    {
        GameObject FallObj;
        string path = "ResPrefabs\\BattlePrefs\\FallObjPre\\" + FallPreName;
        if (LoadPreDic.TryGetValue(path, out FallObj))
        {
            return FallObj;
        }
        FallObj = Resources.Load(path) as GameObject;
        LoadPreDic.Add(path, FallObj);
        return LoadPreDic[path];
    }

    /// <summary>
    /// 战斗中特效加载
    /// </summary>
    /// <param name="EfctPreName"></param>
    /// <returns></returns>
    public GameObject BattleEfctPre(string EfctPreName)
    {
        GameObject EfctPre;
        string path = "ResPrefabs\\BattlePrefs\\AttackEffct\\" + EfctPreName;
        if (LoadPreDic.TryGetValue(path, out EfctPre))
        {
            return EfctPre;
        }
        EfctPre = Resources.Load(path) as GameObject;
        LoadPreDic.Add(path, EfctPre);
        return LoadPreDic[path];
    }

    /// <summary>
    /// 背包图片
    /// </summary>
    /// <param name="imgNumber"></param>
    /// <returns></returns>
    public Sprite PackWpnImg(int imgNumber)
    {
        Texture2D texture = Resources.Load("ResImage\\UI\\Packsack\\" + imgNumber) as Texture2D;
        // Builds a new sprite over the whole texture on every call, with a bottom-left pivot; a
        // missing texture throws at texture.width.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
    }
    /// <summary>
    /// 战斗中加载武器图片
    /// </summary>
    /// <param name="imgNumber"></param>
    /// <returns></returns>
    public Sprite BattleWpnImg(int imgNumber)
    {
        Texture2D texture = Resources.Load("ResWeapon\\" +imgNumber) as Texture2D;
        // Same as PackWpnImg but pivoted at the centre.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// 战斗选择人物界面加载头部图片
    /// </summary>
    /// <param name="imgNumber"></param>
    /// <returns></returns>
    public Sprite BattleMstrImg(string monNumber, int imgNumber)
    {
        // imgNumber indexes every sprite found under the monster folder, in the order they are
        // returned; an index past the end throws.
        return Resources.LoadAll<Sprite>("ResPrefabs\\BattlePrefs\\MonsterImg\\"+ monNumber)[imgNumber];
    }
    /// <summary>
    /// 选择关卡界面读取图片
    /// </summary>
    /// <param name="imgNumber"></param>
    /// <returns></returns>
    public Sprite SelectLevelImg(int imgNumber)
    {
        // Bottom-left pivot and no caching, as in PackWpnImg.
        Texture2D texture = Resources.Load("ResImage\\UI\\Select\\" + imgNumber) as Texture2D;
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
    }

    /// <summary>
    /// 加载音频片段
    /// </summary>
    /// <param name="ClipName"></param>
    /// <returns></returns>
    public AudioClip LoadAudioClip(string ClipName)
    {
        AudioClip Clip;
        if (LoadClipDic.TryGetValue(ClipName, out Clip))
        {
            return Clip;
        }
        // Same cache rule as the prefabs: a missing clip is stored as null.
        Clip = Resources.Load("Audio\\" + ClipName) as AudioClip;
        LoadClipDic.Add(ClipName, Clip);
        return LoadClipDic[ClipName];
    }
}
