/*
 * Exposes a loading bar image and registers itself as the static Instance when awakened.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadWnd : WindowRoot {
    public Image LoadBarImg;
    public static LoadWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }
    public void Init(){

    }


}
