/*
 * Runs delayed and repeating callbacks. AddTimeTask stores a due time on the unscaled real-time
 * clock, and each FixedUpdate runs every task whose time has passed, so timing is only as fine as
 * the physics step.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 延时事件
/// </summary>
public class TimeTool : MonoBehaviour
{

   

    public static TimeTool Instance;
    private void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        ExecuteTimeTask();
    }

    /// <summary>
    /// 执行延时 行为
    /// </summary>
    public void ExecuteTimeTask()
    {
        if (timeList != null && timeList.Count > 0)
        {
            for (int i = 0; i < timeList.Count; i++)
            {
                if (Time.realtimeSinceStartup > timeList[i].TargetTime)
                {
                    timeList[i].TimeFunc();
                    // Repeats are scheduled from the previous due time, not from now:
                    // AddTimeTask(5, f, 2, 3) at t=10 runs f after 15, 17 and 19. A loopCount of 0
                    // or 1 runs it once.
                    if (timeList[i].LoopCount > 1)
                    {
                        timeList[i].LoopCount--;
                        timeList[i].TargetTime += timeList[i].LoopTime;
                    }
                    else
                    {
                        timeList.Remove(timeList[i]);
                        // Steps back after the removal so the task that shifted into slot i is not
                        // skipped.
                        i--;
                    }
                }
            }
        }
    }

    List<TimeArg> timeList = new List<TimeArg>();
    /// <summary>
    /// 添加延时事件
    /// </summary>
    public void AddTimeTask(float time, Action action, float loopTime = 0, int loopCount = 1)
    {
        timeList.Add(new TimeArg() { TargetTime = (time + Time.realtimeSinceStartup), TimeFunc = action, LoopCount = loopCount, LoopTime = loopTime });
    }

}
/// <summary>
/// 延时参数
/// </summary>
public class TimeArg
{
    public float TargetTime;//目标时间
    public Action TimeFunc;//要执行的事件
    public float LoopTime;//重复执行的间隔时间
    public int LoopCount;//执行次数
}
