/*
 * Base class for windows: AwakeInstance caches shared resource, UI system and audio singletons;
 * subclasses set Instance, then call base.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowRoot : MonoBehaviour
{
    protected ResSrc resSrc;

    protected MainCityUISys mainCityUISys;

    protected BattleUISys battleUISys;

    protected AudioSrc audioSrc;

    public Button[] SelfUIBtn;

    public virtual void AwakeInstance() 
    {
        resSrc = ResSrc.Instance;
        mainCityUISys = MainCityUISys.Instance;
        battleUISys = BattleUISys.Instance;
        audioSrc = AudioSrc.Instance;
    }
}
