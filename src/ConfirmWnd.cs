/*
 * Holds a confirmation window's text and two buttons and publishes itself as the static Instance
 * on awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmWnd : WindowRoot {
    public Text CfmContentTxt;
    public Button ConfrimBtn;
    public Button CfmQuitBtn;
    public static ConfirmWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }
    public void Init(){

    }


}
