/*
 * Persistent root object: the first instance survives scene loads and brings up its sibling
 * resource, audio and main-city UI components, while later duplicates destroy themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameRoot : MonoBehaviour
{
    public static GameRoot Instance;
    public AnalysisJson analysisJson = new AnalysisJson();
    private void Awake()
    {
        if (Instance != null)
        {
            // Returns before AwakeInstance so a duplicate never initialises the sibling systems
            // again.
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
        AwakeInstance();
    }
    //跟目录执行加载启动函数
    private void Start()    
    {
        analysisJson.ConvertAndroid();
        Init();
    }

    private void AwakeInstance()
    {
        GetComponent<ResSrc>().AwakeInstance();
        GetComponent<AudioSrc>().AwakeInstance();
        GetComponent<MainCityUISys>().AwakeInstance();
    }
    //初始化
    public void Init()
    {   
        MainCityUISys.Instance.Init();
        ResSrc.Instance.Init();
        AudioSrc.Instance.Init();
        DisableWnd(1);
    }

    public void DisableWnd(int index)
    {
        // Hides children of the first child from index up to, but not including, the last one:
        // with five children, DisableWnd(1) hides 1..3.
        for (int i =index; i < transform.GetChild(0).childCount - 1; i++)
           transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
    }
}
