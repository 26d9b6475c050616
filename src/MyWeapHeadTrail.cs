/*
 * Drives a WeaponTrail in LateUpdate using fixed 0.003-second sub-steps, so the trail is sampled
 * evenly at any frame rate. HeroHeadAttack starts a trail and HeroHeadIdle clears it.
 */
using UnityEngine;

public class MyWeapHeadTrail:MonoBehaviour
{
    /// <summary>
    /// 武器拖尾
    /// </summary>
    public  WeaponTrail myTrail;
    /// <summary>
    /// 英雄头动画
    /// </summary>
    private Animator animator;
    /// <summary>
    /// 0.033
    /// </summary>
    float t = 0.033f;
    float tempT;
    float animationIncrement = 0.003f;
    void Start()
    {
        animator = GetComponent<Animator>();
        //初始化英雄头移动拖尾
        myTrail.SetTime(0, 0, 1);
    }

    void LateUpdate()
    {
        //返回给定Time.deltatime到min和max范围内的Time.deltatime.
        t = Mathf.Clamp(Time.deltaTime, 0, 0.066f);
        //Time.deltatime表示上一帧渲染所花费的时间；
        if (t > 0)
        {
            //动画速度循环小于渲染虚拟动画
            while (tempT < t)
            {
                tempT += animationIncrement;
                //如果英雄头拖尾创建超过0时；
                if (myTrail.time > 0)
                {
                    //调用weaponTrail的
                    //Time.time表示游戏开始剔出的时间；
                    myTrail.Itterate(Time.time - t + tempT);
                }
                else
                {//如果拖尾小于0 则清除
                    myTrail.ClearTrail();
                }
            }
            // Example: with t = 0.016 and tempT starting at 0, the loop runs six steps to reach
            // 0.018. The leftover 0.002 carries into the next frame, so steps stay 0.003 apart
            // across frames.
            tempT -= t; //减去当前游戏开始剔出的时间；

            //如果时间大于0
            if (myTrail.time > 0)
            {
                myTrail.UpdateTrail(Time.time, t);
            }
        }
    }
    public void HeroHeadAttack()
    {
        //设置武器拖尾；
        myTrail.SetTime(2, 0, 1);
        myTrail.StartTrail(0.5f, 0.4f);
    }
    public void HeroHeadIdle()
    {
        //清除武器拖尾；
        myTrail.ClearTrail();
    }
}
