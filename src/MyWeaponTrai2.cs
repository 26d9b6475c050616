using UnityEngine;

public class MyWeaponTrai2 : MonoBehaviour
{
    /// <summary>
    /// 第二把武器拖尾
    /// </summary>
    public WeaponTrail myTrail;
    float t = 0.033f;
    float tempT;
    float animationIncrement = 0.003f;
    void Start()
    {
        //初始化武器拖尾
        myTrail.SetTime(0, 0, 1);
    }

    /// <summary>
    /// Steps the trail in fixed 0.003 s slices, as MyWeapHeadTrail does.
    /// </summary>
    void LateUpdate()
    {
        t = Mathf.Clamp(Time.deltaTime, 0, 0.066f);
        if (t > 0)
        {
            while (tempT < t)
            {
                tempT += animationIncrement;
                if (myTrail.time > 0)
                {
                    myTrail.Itterate(Time.time - t + tempT);
                }
                else
                {//如果拖尾小于0 则清除
                    myTrail.ClearTrail();
                }
            }
            tempT -= t;

            if (myTrail.time > 0)
            {
                myTrail.UpdateTrail(Time.time, t);
            }
        }
    }
    public void heroIdle2()
    {
        //清除武器拖尾；
        myTrail.ClearTrail();
    }
}
