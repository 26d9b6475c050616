/*
 * Spawns short-lived floating UI text under this window: general tips, damage numbers, role state
 * labels and dropped weapon names. Each method instantiates a prefab from resSrc, sets its text
 * and colour, places it, moves it with DOTween and destroys it on a timer. When a label is placed
 * at a world object's position, its anchored z is reset to 0 so it stays on the canvas plane.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipsWnd : WindowRoot
{
    private Camera UICamera;

    public static TipsWnd Instance;

    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }

    public void Init()
    {
        // Init must run before the camera field is read.
        UICamera = GameObject.Find("UICamera").GetComponent<Camera>();
    }

    //金币不足 背包已满提示
    public void Tips(string tips)
    {
        Sequence sequence = DOTween.Sequence();

        GameObject go = GameObject.Instantiate(resSrc.LoadUIPre("TipsImg"), transform);

        go.transform.GetChild(0).GetComponent<Text>().text = tips;

        // Both move targets are computed from the starting position when the sequence is built.
        // The second move therefore ends 3 units above the start, only 1 unit past the first.
        sequence.Append(go.transform.DOMove(go.transform.position + new Vector3(0, 2, 0), 0.3f));

        sequence.AppendInterval(0.5f);

        sequence.Append(go.transform.DOMove(go.transform.position + new Vector3(0, 3, 0), 0.2f));

        // The lifetime of 1 second equals the sequence length of 0.3 + 0.5 + 0.2 seconds.
        UnityEngine.GameObject.Destroy(go, 1);
    }

    //伤害数值
    public void HurtValue(GameObject go, int Value, bool isDouble)
    {
        GameObject hurtTxt = GameObject.Instantiate(resSrc.LoadUIPre("HurtValue"), transform);

        hurtTxt.GetComponent<Text>().text = Value.ToString();

        // For objects tagged "Knight", the number appears 0.6 above child 7 and is red. Any other
        // object gets it at its own position in the prefab colour.
        if (go.tag == "Knight")
        {
            hurtTxt.transform.position = go.transform.GetChild(7).position + new Vector3(0, 0.6f, 0);

            Vector3 vec = hurtTxt.GetComponent<RectTransform>().anchoredPosition3D;

            hurtTxt.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vec.x, vec.y, 0);

            hurtTxt.GetComponent<Text>().color = DataMsg.Red;
        }
        else
        {
            hurtTxt.transform.position = go.transform.position;

            Vector3 vec = hurtTxt.GetComponent<RectTransform>().anchoredPosition3D;

            hurtTxt.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vec.x, vec.y, 0);
        }

        //暴击时候的视觉效果
        if (isDouble)
        {
            hurtTxt.GetComponent<Text>().fontStyle = FontStyle.Bold;

            hurtTxt.GetComponent<Text>().color = DataMsg.Yellow;

            hurtTxt.GetComponent<Text>().fontSize = 80;
        }

        hurtTxt.transform.DOMove(hurtTxt.transform.position + new Vector3(0, 2, 0), 1f);

        UnityEngine.GameObject.Destroy(hurtTxt, 1);
    }

    //状态效果
    public void RoleState(GameObject role, string state, float dir)
    {
        GameObject go = GameObject.Instantiate(resSrc.LoadUIPre("RoleState"), transform);

        go.GetComponent<Text>().text = state;

        // Like HurtValue's Knight branch, this needs the role to have at least eight children.
        go.transform.position = role.transform.GetChild(7).position + new Vector3(0, 0.6f, 0);

        Vector3 vec = go.GetComponent<RectTransform>().anchoredPosition3D;

        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vec.x, vec.y, 0);

        // The sign of dir sets the sideways drift of half a unit. Zero drifts straight up.
        go.transform.DOMove(go.transform.position + new Vector3(0.5f * dir, 2, 0), 1f);

        UnityEngine.GameObject.Destroy(go, 1);
    }

    //掉落武器名称
    public void FallWpnName(GameObject go, WpnData wpnData, float time)
    {
        GameObject nameTxt = GameObject.Instantiate(resSrc.LoadUIPre("FallWpnTxt"), transform);

        //跟随目标移动
        TimeTool.Instance.AddTimeTask(0, () =>
        {
            if (go != null && nameTxt != null)
            {
                nameTxt.transform.position = go.transform.position + new Vector3(0, 0.3f, 0);

                Vector3 vec = nameTxt.GetComponent<RectTransform>().anchoredPosition3D;

                nameTxt.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(vec.x, vec.y, 0);
            }
            else
            {
                GameObject.Destroy(nameTxt);
            }
        }, 0.02f, 500);

        Text outLine = nameTxt.transform.GetChild(0).GetChild(0).GetComponent<Text>();

        // The name is padded with three spaces on each side, and the outline child gets the same
        // text so the two line up.
        nameTxt.GetComponent<Text>().text = "   " + wpnData.wpnName + "   ";
        
        outLine.text = "   " + wpnData.wpnName + "   ";

        // Only the outline colour depends on the weapon kind. Unknown kinds keep the prefab
        // colour.
        switch (wpnData.wpnKind)
        {
            case "普通":
                outLine.color = DataMsg.White;
                break;
            case "神器":
                outLine.color = DataMsg.Pink;
                break;
            case "史诗":
                outLine.color = DataMsg.Yellow;
                break;
            default:
                break;
        }
        // The label lives for the given time unless the follow task has already destroyed it.
        Destroy(nameTxt, time);
    }
}
