/*
 * Builds the level selection grid from saved progress. The first GameLevel buttons get their level
 * image, and every button whose sprite is not named button_lock gets a click handler that enters
 * that level.
 */
using LitJson;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 选择游戏界面
/// </summary>
public class SelGameWnd : WindowRoot
{
    public Transform Content;
    public Button QuitBtn;
    AnalysisJson analysisJson = new AnalysisJson();
    //单例模式
    public static SelGameWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }


    public void Init()
    {
        EnableLevel();
        QuitBtn.onClick.AddListener(()=> {mainCityUISys.CloseSelGame(); audioSrc.UIPlayAudio("MenuCancel"); });
    }

    public void EnableLevel()
    {
        PropData propData  = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);

        // The cap applies only to this local copy; the saved value is not rewritten.
        if(propData.GameLevel > 40)     //判断是否解锁过隐藏关卡
        {
            propData.GameLevel = 40;
        }

        for (int i = 0; i < propData.GameLevel; i++)
        {
            // Level images are 1-based: GameLevel 3 gives children 0 to 2 the images for levels 1
            // to 3.
            Content.GetChild(i).GetComponent<Image>().sprite = resSrc.SelectLevelImg(i+1);
        }

        for (int i = 0; i < Content.childCount; i++)
        {
            Transform levelBtn = Content.GetChild(i);
            if (levelBtn.GetComponent<Image>().sprite.name != "button_lock" )
            {
                // Skips buttons that are already wired, so EnableLevel can run again without
                // doubling handlers.
                if( levelBtn.GetComponent<MyEventSystem>() == null )
                {
                    MyEventSystem levelEvent = levelBtn.gameObject.AddComponent<MyEventSystem>();
                    // Copied into a local so that each closure keeps its own level instead of the
                    // final value of i.
                    int level = i + 1;
                    levelEvent.SelLevel += () => 
                    {
                        resSrc.EnterBattle(level);
                        audioSrc.UIPlayAudio("Click");
                    };
                }
            }
        }
    }
}
