/*
 * Tracks task progress stored in a JSON file as TaskData entries keyed by TaskNumber. Each entry
 * has one of three AwardState strings: not completed, unclaimed or claimed. UpdateTask first runs
 * the checks that recompute progress from the pack and the money, then builds or reuses ten rows,
 * sorts the tasks and fills each row through ValueToPanel. Counter tasks advance through
 * CommonTaskFunc when gameplay calls the small wrappers. A row's MyEventSystem calls GetAward,
 * which grants the reward, marks the task claimed, saves and refreshes the panel. Each helper
 * reads the file, changes one task and writes it back, so the helpers share no in-memory copies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskWnd : WindowRoot
{
    public Button QuitBtn;

    public Transform TaskFather;

    AwardWnd awardWnd;

    /// <summary>
    /// Row transforms, filled only when the rows are first built.
    /// </summary>
    Transform[] taskPre = new Transform[10];

    public static TaskWnd Instance;

    public AnalysisJson analysisJson = new AnalysisJson();

    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }

    public void Init()
    {
        awardWnd = mainCityUISys.awardWnd;

        QuitBtn.onClick.AddListener(OnClkQuitBtn);
    }

    private void OnClkQuitBtn()
    {
        audioSrc.UIPlayAudio("MenuCancel");
        mainCityUISys.CloseTask();
    }
    //执行任务函数
    public void UpdateTask()
    {
        // These run before the read below. Each one writes its own changes to the file, so the
        // sort sees the updated states.
        PackTask();
        FiveWpn();
        ThreeRedWpn();
        CoinCount();
        PerfectQuality();
        //初始化任务界面
        if (TaskFather.childCount == 0)
        {
            // The rows are built once. Later calls reuse them because TaskFather already has
            // children.
            for (int i = 0; i < 10; i++)
            {
                taskPre[i] = GameObject.Instantiate(resSrc.LoadUIPre("TaskPre"), TaskFather).transform;
            }
        }

        TaskData[] td = analysisJson.ReadJson<TaskData[]>(DataPath.TaskJs);
        //将任务按照 已完成未领取 > 未完成 > 已领取 的顺序排序
        List<TaskData> listTask = new List<TaskData>();
        // Three passes keep file order within each group. A task whose state matches none of the
        // three strings is left out.
        foreach (TaskData item in td)
        {
            if (item.AwardState == "未领取")
            {
                listTask.Add(item);
            }
        }
        foreach (TaskData item in td)
        {
            if (item.AwardState == "未完成")
            {
                listTask.Add(item);
            }
        }
        foreach (TaskData item in td)
        {
            if (item.AwardState == "已领取")
            {
                listTask.Add(item);
            }
        }


        // Exactly ten rows are filled, so the sorted list must hold at least ten tasks.
        for (int i = 0; i < 10; i++)
        {
            ValueToPanel(listTask[i], taskPre[i]);
        }


    }
    //数值变更
    public void ValueToPanel(TaskData taskData, Transform taskChild)
    {
        taskChild.GetChild(0).GetComponent<Text>().text = taskData.TaskHead;

        taskChild.GetChild(1).GetComponent<Image>().sprite = resSrc.PackWpnImg(taskData.AwardImg);

        taskChild.GetChild(2).GetComponent<Text>().text = taskData.AwardCtent;

        taskChild.GetChild(3).GetComponent<Text>().text = taskData.AwardMsg;

        // Casting to float before dividing avoids integer division. For example, 3 of 10 fills 0.3
        // of the bar.
        taskChild.GetChild(4).GetChild(0).GetComponent<Image>().fillAmount = (float)taskData.TaskProgress / taskData.TaskTotal;

        taskChild.GetChild(5).GetComponent<Text>().text = taskData.TaskProgress.ToString() + "/" + taskData.TaskTotal.ToString();

        // An unfinished task greys the button and removes its click component so it can't be
        // claimed. Destroy takes effect at the end of the frame.
        if (taskData.AwardState == "未完成")
        {
            taskChild.GetChild(6).GetComponent<Image>().color = new Color(0.37f, 0.35f, 0.35f);

            if (taskChild.GetChild(6).GetComponent<MyEventSystem>() != null)
            {
                UnityEngine.Object.Destroy(taskChild.GetChild(6).GetComponent<MyEventSystem>());
            }

        }

        if (taskData.AwardState == "未领取")
        {
            taskChild.GetChild(6).GetComponent<Image>().color = DataMsg.White;

            if (taskChild.GetChild(6).GetComponent<MyEventSystem>() == null)
                taskChild.GetChild(6).gameObject.AddComponent<MyEventSystem>();

            taskChild.GetChild(6).GetComponent<MyEventSystem>().TaskNumber = taskData.TaskNumber;

            // Clearing the delegate before adding GetAward keeps repeated refreshes from stacking
            // handlers on the same row.
            taskChild.GetChild(6).GetComponent<MyEventSystem>().OnClkTaskAward = null;

            taskChild.GetChild(6).GetComponent<MyEventSystem>().OnClkTaskAward += GetAward;
        }

        if (taskData.AwardState == "已领取")
        {
            if (taskChild.GetChild(6).GetComponent<MyEventSystem>() != null)
                UnityEngine.Object.Destroy(taskChild.GetChild(6).GetComponent<MyEventSystem>());

            // A claimed task shows image 105 on the button, enables its first child, and forces a
            // full bar and a total/total label, whatever progress was stored.
            taskChild.GetChild(6).GetComponent<Image>().sprite = resSrc.PackWpnImg(105);

            taskChild.GetChild(6).GetChild(0).GetComponent<Image>().enabled = true;

            taskChild.GetChild(4).GetChild(0).GetComponent<Image>().fillAmount = 1;

            taskChild.GetChild(5).GetComponent<Text>().text = taskData.TaskTotal.ToString() + "/" + taskData.TaskTotal.ToString();
        }
    }

    //执行领取奖励
    public void GetAward(int taskNbr)
    {
        audioSrc.UIPlayAudio("OpenBox");

        TaskData[] td = analysisJson.ReadJson<TaskData[]>(DataPath.TaskJs);

        PropData propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);

        TaskData targetTask = null;

        // No break, so if task numbers repeat, the last match wins.
        foreach (TaskData item in td)
        {
            if (item.TaskNumber == taskNbr)
            {
                targetTask = item;
            }
        }

        // AwardCtent holds a name and an amount joined by '×'. For example, "金币×500" gives a kind
        // of "金币" and an amount of 500.
        string[] itemData = targetTask.AwardCtent.Split('×');

        mainCityUISys.OpenAward();

        switch (itemData[0])
        {
            case "金币":

                awardWnd.GetAward(104, int.Parse(itemData[1]));

                // Coins go straight into the saved balance, while the stone types go to the pack
                // through GetPackObj.
                propData.Money += int.Parse(itemData[1]);

                analysisJson.WriteJson<PropData>(propData, DataPath.PropertyJs);

                break;
            case "洗练石":

                awardWnd.GetAward(101, int.Parse(itemData[1]));

                mainCityUISys.GetPackObj(101, int.Parse(itemData[1]));

                break;
            case "品质石":

                awardWnd.GetAward(103, int.Parse(itemData[1]));

                mainCityUISys.GetPackObj(103, int.Parse(itemData[1]));

                break;
            case "属性石":
                mainCityUISys.GetPackObj(102, int.Parse(itemData[1]));

                awardWnd.GetAward(102, int.Parse(itemData[1]));


                break;
        }


        // The claimed state is written before UpdateTask, so the refresh reads it and moves the
        // row into the claimed group.
        targetTask.AwardState = "已领取";

        analysisJson.WriteJson<TaskData[]>(td,DataPath.TaskJs);

        UpdateTask();

        // The award window's button is rebound so it only closes the window.
        awardWnd.ConfrimBtn.onClick.RemoveAllListeners();
        awardWnd.ConfrimBtn.onClick.AddListener(() =>
        {
            mainCityUISys.CloseAward();

            audioSrc.UIPlayAudio("Click");
        });
    }

    //文件处理
    public void PackTask()
    {
        TaskData[] td = analysisJson.ReadJson<TaskData[]>(DataPath.TaskJs);

        PackData pd = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);

        // Task 0 tracks how many pack slots are filled. GetTargetTask returns null for an absent
        // number, so these checks need every task number they use to exist.
        TaskData pckTask = GetTargetTask(td, 0);

        if (pckTask.AwardState == "未完成")
        {
            int pkgCount = 0;

            foreach (WpnData item in pd.packWpnAry)
            {
                if (item != null)
                {
                    pkgCount++;
                }
            }

            pckTask.TaskProgress = pkgCount;

            // The state changes only on exact equality, unlike CoinCount, which uses >=.
            if (pckTask.TaskProgress == pckTask.TaskTotal)
            {
                pckTask.AwardState = "未领取";
            }
            analysisJson.WriteJson<TaskData[]>(td, DataPath.TaskJs);
        }
    }

    public void CoinCount()
    {
        TaskData[] td = analysisJson.ReadJson<TaskData[]>(DataPath.TaskJs);

        PropData pd = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);

        TaskData coinTask = GetTargetTask(td, 4);

        if (coinTask.AwardState == "未完成")
        {
            // Progress mirrors the current balance, so until the task is reached it can fall when
            // coins are spent.
            coinTask.TaskProgress = pd.Money;

            if (coinTask.TaskProgress >= coinTask.TaskTotal)
            {
                coinTask.AwardState = "未领取";
            }

            analysisJson.WriteJson<TaskData[]>(td, DataPath.TaskJs);
        }
    }
    //五个武器任务计数
    public void FiveWpn()
    {
        TaskData[] td = analysisJson.ReadJson<TaskData[]>(DataPath.TaskJs);
        PackData pd = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);
        TaskData fiveWpnTask = GetTargetTask(td, 7);


        if (fiveWpnTask.AwardState == "未完成")
        {
            int guandao1 = 0;
            int guandaoali = 0;
            int guandaoyuan = 0;
            int guandaolong = 0;
            int guandaomoshou = 0;

            // Each of the weapon images 32 to 36 counts at most once, so duplicates don't help and
            // progress peaks at 5.
            foreach (WpnData wd in pd.packWpnAry)
            {
                if (wd != null && (wd.imgNumber == 32))
                {
                    guandao1 = 1;
                }
                if (wd != null && (wd.imgNumber == 33))
                {
                    guandaoali = 1;
                }
                if (wd != null && (wd.imgNumber == 34))
                {
                    guandaoyuan = 1;
                }
                if (wd != null && (wd.imgNumber == 35))
                {
                    guandaolong = 1;
                }
                if (wd != null && (wd.imgNumber == 36))
                {
                    guandaomoshou = 1;
                }
            }

            fiveWpnTask.TaskProgress = guandao1 + guandaoali + guandaoyuan + guandaolong + guandaomoshou;

            // This compares against td[7], while the other checks compare against the found task.
            if (fiveWpnTask.TaskProgress == td[7].TaskTotal)
            {
                fiveWpnTask.AwardState = "未领取";
            }

            analysisJson.WriteJson<TaskData[]>(td, DataPath.TaskJs);
        }
    }
    //一把武器任务计数
    public void ThreeRedWpn()
    {
        TaskData[] td = analysisJson.ReadJson<TaskData[]>(DataPath.TaskJs);

        PackData pd = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);

        TaskData threeRedTask = GetTargetTask(td, 5);

        if (threeRedTask.AwardState == "未完成")
        {
            foreach (WpnData wd in pd.packWpnAry)
            {
                // Only entries with imgNumber up to 100 are inspected. The file is written only
                // when a weapon with exactly three "红色" extra properties is found.
                if (wd != null && wd.imgNumber <= 100)
                {
                    int redProp = 0;

                    foreach (string item in wd.ExtraProp)
                    {
                        if (item.Split('*')[0] == "红色")
                        {
                            redProp++;
                        }
                    }

                    if (redProp == 3)
                    {
                        threeRedTask.TaskProgress = 1;

                        if (threeRedTask.TaskProgress == threeRedTask.TaskTotal)
                        {
                            threeRedTask.AwardState = "未领取";
                        }
                        analysisJson.WriteJson<TaskData[]>(td, DataPath.TaskJs);
                        return;
                    }

                }
            }
        }
    }

    public void PerfectQuality()
    {
        TaskData[] td = analysisJson.ReadJson<TaskData[]>(DataPath.TaskJs);

        PackData pd = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);

        TaskData perfectTask = GetTargetTask(td, 6);

        if (perfectTask.AwardState == "未完成")
        {
            foreach (WpnData wd in pd.packWpnAry)
            {
                if (wd != null && wd.imgNumber <= 100)
                {
                    // Only the part of wpnQuality before '*' is compared.
                    if (wd.wpnQuality.Split('*')[0] == "红色")
                    {
                        perfectTask.TaskProgress = 1;

                        if (perfectTask.TaskProgress == perfectTask.TaskTotal)
                        {
                            perfectTask.AwardState = "未领取";
                        }
                        analysisJson.WriteJson<TaskData[]>(td, DataPath.TaskJs);
                        return;
                    }
                }
            }
        }
    }
    //洗练武器 100
    public void ChangePropHundred()
    {
        // Each wrapper below advances one fixed task number through CommonTaskFunc.
        CommonTaskFunc(3);
    }
    //洗练术士 2
    public void ResetPropTwo()
    {
        CommonTaskFunc(8);
    }
    //分解武器 50
    public void SplitWpnFifty()
    {
        CommonTaskFunc(9);
    }
    //死亡 10
    public void DieTaskTen()
    {
        CommonTaskFunc(2);
    }
    //墓室 20
    public void GraveTaskTwenty()
    {
        CommonTaskFunc(1);
    }

    public void CommonTaskFunc(int taskNumber)
    {
        TaskData[] td = analysisJson.ReadJson<TaskData[]>(DataPath.TaskJs);

        TaskData targetTask = GetTargetTask(td, taskNumber);

        if (targetTask.AwardState == "未完成")
        {
            // Once a task leaves the not-completed state, further calls change nothing, so
            // progress never runs past the total.
            targetTask.TaskProgress += 1;

            if (targetTask.TaskProgress == targetTask.TaskTotal)
            {
                targetTask.AwardState = "未领取";
            }

            analysisJson.WriteJson<TaskData[]>(td, DataPath.TaskJs);
        }
    }

    /// <summary>
    /// Returns the first task with the given number, or null when none exists.
    /// </summary>
    public TaskData GetTargetTask(TaskData[] taskDatas, int taskNumber)
    {
        foreach (TaskData item in taskDatas)
        {
            if (item.TaskNumber == taskNumber)
            {
                return item;
            }
        }
        return null;
    }
}
