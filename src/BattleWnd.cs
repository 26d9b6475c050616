/*
 * Drives the battle HUD. Twelve touch key images get MyEventSystem handlers that move, jump,
 * attack or cast skills on the knight, and each cast starts a cooldown overlay and spends MP.
 * Level, totals and the experience table come from the property JSON through AnalysisJson.
 * UpdateLockSkill hides skills above the player's level, LackMP greys the ones current MP cannot
 * pay for, and UpdateKniEXP levels up and writes the file back. Update refreshes the HP/MP bars
 * every frame and, once a boss has been hit, animates its layered bar through BossHPChange. Init
 * must run first, since the handlers, totals, lvEXP and propData it sets up are used by everything
 * else.
 */
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleWnd : WindowRoot
{
    /// <summary>
    /// 0：左 1：右 2：攻击 3：跳跃 4-11:技能
    /// </summary>
    public Image[] Key;
    KniSkillEffect kniSklMng;
    //储存SkillKey组件
    Dictionary<string,Image> keyDic=new Dictionary<string, Image>();
    /// <summary>
    /// Used for every PropData read in this class and for the write after experience changes.
    /// </summary>
    AnalysisJson analysisJson = new AnalysisJson();

    public GameObject PausePanel;
    public Button PauseBtn;
    public Button GoHomeBtn;
    public Button ContinueBtn;

    
    public Transform ExpBar;
    public Image KniHP;
    public Image KniMP;
    //玩家等级
    public Text LV;


    public GameObject MonsterHP;
    public GameObject BossHP;
    public Image MonsterImg;
    public Image MonsterUpHP;
    public Image MonsterDownHP;
    public Image BossImg;
    public Image BossUpHP;
    public Image BossDownHP;

    /// <summary>
    /// Palette index for the boss bar colours, kept between 0 and 3.
    /// </summary>
    int bossHPColor;
    /// <summary>
    /// Number of layers in the boss bar, set from the scene ID in RoleBattleMsg.
    /// </summary>
    int bossHPTotal;
    public Text HPBarCountTxt;
    public GameObject MonStateTxt;
    bool isFirstToBattle;
    /// <summary>
    /// True from a boss's first hit until its shown HP reaches 0; it gates BossHPChange in Update,
    /// which reads currentBoss.
    /// </summary>
    bool isHaveBoss;


    //玩家总血量、蓝量
    int totalHP;
    int totalMP;
    //玩家升级所需经验
    int[] lvEXP;
    PropData propData;
    MonsterConRoot currentBoss;
    /// <summary>
    /// The running Fade coroutine, kept so the next monster hit can stop it.
    /// </summary>
    Coroutine coroutine;
    public static BattleWnd Instance;
    public override void AwakeInstance()
    {
        Instance = this;
        base.AwakeInstance();
    }
    /// <summary>
    /// Runs once per window: AddDic must come before AddCom, which looks keys up by name, and a
    /// second call would throw because Dictionary.Add rejects duplicate keys. RoleBattleMsg sets
    /// the totals that Update divides by, and UpdateLockSkill loads the propData that LackMP reads.
    /// </summary>
    public void Init()
    {
        AddOnclickBtn();
        AddDic();
        AddCom();
        isHaveBoss = false;
        PausePanel.SetActive(false);
        MonsterHP.SetActive(false);
        BossHP.SetActive(false);
        RoleBattleMsg();
        UpdateLockSkill();
    }
    void Update()
    {
        if (battleUISys.Kinght != null)
        {
            UpdateKniHPMP();
        }
        if (isHaveBoss)
        {
            // TempHP is the value the bar currently shows; feeding the returned value back each
            // frame lets the drain carry on across frames until it reaches currentHP.
            currentBoss.TempHP=BossHPChange(currentBoss.currentHP,currentBoss.HP,currentBoss.TempHP);
        }
    }
    void AddOnclickBtn()
    {
        PauseBtn.onClick.AddListener(()=> {
            // Scaled time stops so gameplay pauses; Continue and Go Home both restore it to 1.
            Time.timeScale = 0;
            PausePanel.SetActive(true);
            audioSrc.UIPlayAudio("Click");
        });
        ContinueBtn.onClick.AddListener(()=> {
            Time.timeScale = 1;
            PausePanel.SetActive(false);
            audioSrc.UIPlayAudio("Click");
        });
        GoHomeBtn.onClick.AddListener(()=> {
            // Restored before leaving so the main city does not load with time frozen.
            Time.timeScale = 1;
            resSrc.EnterMainCity();
            audioSrc.BGMPlayAudio("MainCity");
            audioSrc.UIPlayAudio("Click");
            battleUISys.DeleteUIWnd();
        });
    }
    /// <summary>
    /// Key must hold at least twelve images in the documented order. Most methods reach keys by
    /// these names, while LackMP, UpdateLockSkill, isClickDirKey and the release loop in AddCom
    /// index Key directly, so both must agree.
    /// </summary>
    void AddDic()
    {
        keyDic.Add("LeftKey", Key[0]);
        keyDic.Add("RightKey", Key[1]);
        keyDic.Add("AttackKey", Key[2]);
        keyDic.Add("JumpKey", Key[3]);
        keyDic.Add("SkillKey1", Key[4]);
        keyDic.Add("SkillKey2", Key[5]);
        keyDic.Add("SkillKey3", Key[6]);
        keyDic.Add("SkillKey4", Key[7]);
        keyDic.Add("SkillKey5",Key[8]);
        keyDic.Add("SkillKey6", Key[9]);
        keyDic.Add("SkillKey7", Key[10]);
        keyDic.Add("SkillKey8", Key[11]);
    }
    /// <summary>
    /// 给按键组件添加触控组件与方法
    /// </summary>
    public void AddCom()
    {
        //给按键组件添加相关组件
        foreach (var v in keyDic.Values)
        {
            // Each key gets its own MyEventSystem; the press and release delegates below are set
            // on it, and disabling it later is how cooldowns and locks block input.
            v.gameObject.AddComponent<MyEventSystem>();
        }
        //各按键添加控制方式
        keyDic["LeftKey"].GetComponent<MyEventSystem>().pointDown = PlayerMoveLeft;
        keyDic["LeftKey"].GetComponent<MyEventSystem>().pointUp = PlayerIdle;
        keyDic["RightKey"].GetComponent<MyEventSystem>().pointDown = PlayerMoveRight;
        keyDic["RightKey"].GetComponent<MyEventSystem>().pointUp = PlayerIdle;
        keyDic["JumpKey"].GetComponent<MyEventSystem>().pointDown = JumpKey;
        keyDic["AttackKey"].GetComponent<MyEventSystem>().pointDown = AttackKey;
        keyDic["SkillKey1"].GetComponent<MyEventSystem>().pointDown = SkillKey1;
        keyDic["SkillKey2"].GetComponent<MyEventSystem>().pointDown = SkillKey2;
        keyDic["SkillKey3"].GetComponent<MyEventSystem>().pointDown = SkillKey3;
        keyDic["SkillKey4"].GetComponent<MyEventSystem>().pointDown = SkillKey4;
        keyDic["SkillKey5"].GetComponent<MyEventSystem>().pointDown = SkillKey5;
        keyDic["SkillKey6"].GetComponent<MyEventSystem>().pointDown = SkillKey6;
        keyDic["SkillKey7"].GetComponent<MyEventSystem>().pointDown = SkillKey7;
        keyDic["SkillKey8"].GetComponent<MyEventSystem>().pointDown = SkillKey8;
        //添加抬起后的方法
        for (int i=2;i<Key.Length;i++)
        {
            // Starts at index 2 so the left and right keys keep PlayerIdle as their release
            // handler; every other key only gets its colour restored on release.
            Key[i].GetComponent<MyEventSystem>().pointUp= AniIdle;
        }
    }
    #region 各类按键指向方法
    public void PlayerMoveLeft()
    {
        ChangeKeyCor(keyDic["LeftKey"]);
        // The key takes the pressed colour even when AniConvert refuses the walk animation; the
        // knight only moves if the conversion succeeds.
        if(KniAniMng.Instance.AniConvert("Walk"))
            battleUISys.Kinght.GetComponent<PlayerControl>().PlayerMoveLeft();
    }
    public void PlayerMoveRight()
    {
        ChangeKeyCor(keyDic["RightKey"]);
        if(KniAniMng.Instance.AniConvert("Walk"))
            battleUISys.Kinght.GetComponent<PlayerControl>().PlayerMoveRight();
    }
    /// <summary>
    /// Reads key colour as pressed state: a left key that is not exactly white gives -1, otherwise
    /// a non-white right key gives 1, else 0, so left wins when both are held. This works because
    /// ChangeKeyCor only ever sets these two keys to white or the pressed colour.
    /// </summary>
    public float isClickDirKey()
    {
        if (Key[0].color != new Color(1, 1, 1))
            return -1;
        else if (Key[1].color != new Color(1, 1, 1))
            return 1;
        else
            return 0;
    }
    /// <summary>
    /// Release handler for the direction keys: returns to the idle animation, stops the knight,
    /// then restores the key colour through AniIdle.
    /// </summary>
    public void PlayerIdle(GameObject obj)
    {
        KniAniMng.Instance.AniConvert("Idle");
        battleUISys.Kinght.GetComponent<PlayerControl>().PlayerIdle();
        AniIdle(obj);
    }
    public void AniIdle(GameObject obj)
    {
        ChangeKeyCor(obj.GetComponent<Image>(), false);
    }
    /// <summary>
    /// The released colour must stay exactly (1,1,1) for isClickDirKey to read a direction key as
    /// released.
    /// </summary>
    void ChangeKeyCor(Image image, bool isDown=true)
    {
        if (isDown)
        {
            image.color = new Color(0.053f,0.868f,0.836f);
        }
        else
        {
            image.color = new Color(1, 1, 1);
        }
    }
    public void JumpKey()
    {
        ChangeKeyCor(keyDic["JumpKey"]);
        if (KniAniMng.Instance.AniConvert("Jump"))
        {
            battleUISys.Kinght.GetComponent<PlayerControl>().Jump();
            // After a successful jump, schedules a single ToIdle call 0.01 s later.
            TimeTool.Instance.AddTimeTask(0.01f,KniAniMng.Instance.ToIdle, 0, 1);
        }
    }
    public void AttackKey()
    {
        PlayerControl playerControl = BattleUISys.Instance.Kinght.GetComponent<PlayerControl>();
        ChangeKeyCor(keyDic["AttackKey"]);
        // Grounded attacks always request Attack1; in the air the downward effect plays only if
        // the DwonAttak animation is accepted.
        if (playerControl.isGronud)
        {
            KniAniMng.Instance.AniConvert("Attack1");
        }
        else
        {
            if (KniAniMng.Instance.AniConvert("DwonAttak"))
                KniSkillEffect.Instance.DownSkillEffect();
        }
    }
    /// <summary>
    /// Plays the skill animation, then after delayTime polls every 0.02 s for continueTime (default
    /// 0.5 s = 25 polls). The first poll that finds the knight grounded and still in skillAniName
    /// fires the effect and starts the cooldown; isSkillSucceeded keeps that to once. If no poll
    /// succeeds, no effect plays, no MP is spent and no cooldown starts.
    /// </summary>
    void Skill( System.Action action,
                string skillAniName, string skillKeyName,
                int cd, int mp,
                float delayTime = 0, float continueTime = 0.5f)
    {
        KniAniMng.Instance.AniConvert(skillAniName);
        // Captured by the polling closure, so every poll of one cast shares it, while each key
        // press creates a fresh flag.
        bool isSkillSucceeded = false;
        TimeTool.Instance.AddTimeTask(delayTime, () =>
        {
            if (!isSkillSucceeded && battleUISys.Kinght != null)
            {
                // Requiring the animation to still be skillAniName means anything that replaced it
                // during the delay cancels the cast.
                if ((battleUISys.Kinght.GetComponent<PlayerControl>().isGronud) && (KniAniMng.Instance.CurrentAni == skillAniName))
                {
                    KniAniMng.Instance.ToIdle();
                    action.Invoke();
                    // SkillCD is reached only here, so cooldown and MP cost apply only to casts
                    // that fire.
                    SkillCD(cd, mp, skillKeyName);
                    isSkillSucceeded = true;
                }
            }
        }, 0.02f, (int)(continueTime / 0.02f));
    }
    /// <summary>
    /// Arguments are cooldown seconds and MP cost; the costs must match the thresholds in LackMP
    /// for the same Key index, e.g. SkillKey1 is Key[4] and costs 25 MP.
    /// </summary>
    public void SkillKey1()
    {
        Skill(() =>
        {
            KniSkillEffect.Instance.SkillEffect1();
        }, "Skill1", "SkillKey1", 6, 25);
    }
    public void SkillKey2()
    {
        if (battleUISys.Kinght.GetComponent<PlayerControl>().CurrentState == RoleState.Fixed)//动作僵直时不能释放技能
            return;
        Skill(() =>
        {
            KniSkillEffect.Instance.SkillEffect2();
        }, "Skill2", "SkillKey2", 15, 40);
    }
    public void SkillKey3()
    {
        if (battleUISys.Kinght.GetComponent<PlayerControl>().CurrentState == RoleState.Fixed)//动作僵直时不能释放技能
            return;
        Skill(() =>
        {
            KniSkillEffect.Instance.SkillEffect3();
        }, "Skill3", "SkillKey3", 80, 80);
    }
    public void SkillKey4()
    {
        Skill(() =>
        {
            KniSkillEffect.Instance.SkillEffect4();
        }, "Skill4", "SkillKey4", 40, 55);
    }
    public void SkillKey5()
    {
        Skill(() =>
        {
            KniSkillEffect.Instance.SkillEffect5();
        }, "Skill5", "SkillKey5", 20,47);
    }
    public void SkillKey6()
    {
        Skill(() =>
        {
            KniSkillEffect.Instance.SkillEffect6();
        }, "Skill6","SkillKey6", 5, 18);
    }
    public void SkillKey7()
    {
        Skill(() =>
        {
            KniSkillEffect.Instance.SkillEffect7();
        }, "Skill7", "SkillKey7", 8, 32);
    }
    public void SkillKey8()
    {
        Skill(() =>
        {
            KniSkillEffect.Instance.SkillEffect8();
        }, "Skill8", "SkillKey8", 25, 50);
    }
    #endregion



    /// <summary>
    /// Blocks the key by disabling its MyEventSystem, fills child 0 (an Image overlay) and drives
    /// child 1 (a Text). One timer re-enables input after cd seconds, and a ticker drains the
    /// overlay as 1 - time / cd and counts down. With cd 6, at 2.3 s the text shows 3 and the
    /// overlay 0.62; in the last second it switches to tenths and is cleared below 0.1.
    /// </summary>
    public void SkillCD(int cd, int spendMP, string skillKeyName)
    {
        float time = 0;
        keyDic[skillKeyName].GetComponent<MyEventSystem>().enabled = false;
        keyDic[skillKeyName].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
        Text CDtext = keyDic[skillKeyName].transform.GetChild(1).GetComponent<Text>();
        //设置触控使能
        TimeTool.Instance.AddTimeTask(cd, ()=> { if (keyDic[skillKeyName] != null) keyDic[skillKeyName].GetComponent<MyEventSystem>().enabled = true; }, 0, 1);
        // Ticks every 0.02 s until one second past cd; once time exceeds cd the text is cleared.
        TimeTool.Instance.AddTimeTask(0, () =>
        {
            time += 0.02f;
            // Skips the tick once the key's Image has been destroyed, since Unity's overloaded ==
            // reports destroyed objects as null.
            if (keyDic[skillKeyName] == null)
                return;
            if (time <= cd)
            {
                if (time < (cd - 1))
                {
                    CDtext.text = (cd - (int)(time) - 1).ToString();
                }
                else
                {
                    CDtext.text = (cd - (int)(time * 10) * 1f / 10).ToString();
                }
                keyDic[skillKeyName].transform.GetChild(0).GetComponent< Image>().fillAmount = 1 - time / cd;
                if ((cd - (int)(time * 10) * 1f / 10) < 0.1f)
                    CDtext.text = null;
            }
            else
                CDtext.text = null;
        }, 0.02f, (int)((cd + 1) / 0.02f));
        // MP is spent when the cooldown starts, not when the key is pressed.
        battleUISys.Kinght.GetComponent<PlayerControl>().currentMP -= spendMP;
    }

    /// <summary>
    /// mp不足不能使用技能
    /// </summary>
    public void LackMP(int MP)
    {
        // Only skills already unlocked at propData.Lv are checked, so locked keys stay invisible;
        // nothing here re-enables a key, UpdateLockSkill resets them all. Example at Lv 12 with 45
        // MP: only Key[8] (47 MP) is disabled, while Key[7] and Key[11] are skipped as still
        // locked.
        if ((MP < 80)&&(propData.Lv >= 25))
        {
            Key[6].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            Key[6].GetComponent<MyEventSystem>().enabled = false;
        }
        if ((MP < 55) && (propData.Lv >= 20))
        {
            Key[7].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            Key[7].GetComponent<MyEventSystem>().enabled = false;
        }
        if ((MP < 50) && (propData.Lv >= 20))
        {
            Key[11].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            Key[11].GetComponent<MyEventSystem>().enabled = false;
        }
        if ((MP < 40) && (propData.Lv >= 10))
        {
            Key[5].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            Key[5].GetComponent<MyEventSystem>().enabled = false;
        }
        if ((MP < 47) && (propData.Lv >= 10))
        {
            Key[8].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            Key[8].GetComponent<MyEventSystem>().enabled = false;
        }
        if ((MP < 32) && (propData.Lv >= 5))
        {
            Key[10].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            Key[10].GetComponent<MyEventSystem>().enabled = false;
        }
        if ((MP < 25) && (propData.Lv >= 1))
        {
            Key[4].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            Key[4].GetComponent<MyEventSystem>().enabled = false;
        }
        if ((MP < 18) && (propData.Lv >= 1))
        {
            Key[9].GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            Key[9].GetComponent<MyEventSystem>().enabled = false;
        }

    }
  

    /// <summary>
    /// 达到某致使技能按键不能响应
    /// </summary>
    public void UpdateLockSkill()
    {
        // Resets all eight skill keys to opaque white and enabled before reloading the level,
        // which also undoes LackMP greying and any cooldown input block.
        for (int i = 4; i < 12; i++)
        {
            Key[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
            Key[i].GetComponent<MyEventSystem>().enabled = true;
        }
        // propData is kept for LackMP. Keys whose unlock level exceeds Lv get alpha 0 and no
        // input, and Key[4] and Key[9] have no level check; at Lv 12, Key[6], Key[7] and Key[11]
        // are hidden.
        propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
        //25级解锁影流芳舞
        if (propData.Lv < 25)
        {
            Key[6].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Key[6].GetComponent<MyEventSystem>().enabled = false;
        }
        //20级解锁修罗红丸、追影十字闪
        if (propData.Lv < 20)
        {
            Key[7].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Key[7].GetComponent<MyEventSystem>().enabled = false;
            Key[11].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Key[11].GetComponent<MyEventSystem>().enabled = false;
        }
        //10级解锁朱雀炎弹、破白牙
        if (propData.Lv < 10)
        {
            Key[5].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Key[5].GetComponent<MyEventSystem>().enabled = false;
            Key[8].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Key[8].GetComponent<MyEventSystem>().enabled = false;
        }
        //5级解锁残影落花
        if (propData.Lv < 5)
        {
            Key[10].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Key[10].GetComponent<MyEventSystem>().enabled = false;
        }
    }
    /// <summary>
    /// 更新战斗信息
    /// </summary>
    public void RoleBattleMsg()
    {
        // Totals and the experience table are cached because UpdateKniHPMP divides by them every
        // frame and UpdateKniEXP indexes lvEXP.
        PropData prData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
        totalHP = prData.HP;
        totalMP = prData.MP;
        lvEXP = prData.LvEXP;
        LV.text = "LV" + prData.Lv;
        // Cell width converts screen width to a 1080-high reference, subtracts 218 and splits the
        // rest into ten cells: a 2400×1080 screen gives (2400 - 218) / 10 = 218.2.
        GridLayoutGroup GridLayout = ExpBar.GetComponent<GridLayoutGroup>();
        //根据剪切比算出实际高度
        float curScaleY = 1080 * 1f / Screen.height;
        //根据实际高度算出比例高度求出宽度
        GridLayout.cellSize=new Vector2((Screen.width * curScaleY- 218)/10, 10);
        // Gains nothing but lays out the ten segments and writes the file back; it needs LV.text
        // and lvEXP set above and the knight present.
        UpdateKniEXP(0,0);

        // The battle scene object's name, minus "(Clone)", must parse as an integer or int.Parse
        // throws; a scene named 3 gives 15 boss bar layers, shown as ×15.
        int ID = int.Parse(GameObject.FindGameObjectWithTag("CurrentBattleScene").name.Replace("(Clone)", null));
        bossHPTotal = ID * 5;
        HPBarCountTxt.text = "×" + bossHPTotal;
    }
    #region 更新HP、MP、EXP
    public void UpdateKniHPMP()
    {
        PlayerControl playerControl = BattleUISys.Instance.Kinght.GetComponent<PlayerControl>();
        // Multiplying by 1.0f avoids integer division; the totals come from RoleBattleMsg and must
        // be non-zero.
        KniHP.fillAmount = playerControl.currentHP * 1.0f / totalHP;//更新HP条
        KniMP.fillAmount = playerControl.currentMP * 1.0f / totalMP;//更新MP条
    }
    /// <summary>
    /// Adds Lv × 20 experience and coinCount coins, reads the level back from the LV label, and
    /// levels up while experience covers lvEXP[level - 1]. Each level subtracts that requirement,
    /// adds 2 Talent and refills HP and MP from prData. If lvEXP[2] were 100, a level-3 knight at
    /// 90 exp gaining 40 would reach level 4 with 30 exp. lvEXP needs at least 40 entries.
    /// </summary>
    public void UpdateKniEXP(int Lv,int coinCount)
    {
        PlayerControl playerControl = BattleUISys.Instance.Kinght.GetComponent<PlayerControl>();
        playerControl.currentEXP += Lv * 20;
        PropData prData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
        prData.CurrentEXP = playerControl.currentEXP;
        prData.Money += coinCount;
        int currentLV = int.Parse(LV.text.Replace("LV", null));
        int currentLvEXP = lvEXP[currentLV - 1];
        while (playerControl.currentEXP >= currentLvEXP)
        {
            // Level 40 is the cap: the stored experience is clamped to the requirement and the
            // loop stops.
            if (prData.Lv==40)
            {
                prData.CurrentEXP = currentLvEXP;
                break;
            }
            playerControl.currentEXP = playerControl.currentEXP - currentLvEXP;
            prData.Lv++;
            prData.Talent += 2;
            prData.CurrentEXP = playerControl.currentEXP;
            LV.text = "LV" + prData.Lv.ToString();
            currentLV = prData.Lv;
            currentLvEXP = lvEXP[currentLV - 1];
            //升级特效
            GameObject levelupEffect=Instantiate<GameObject>(resSrc.LoadUIPre("levelup"));
            // Child 7 of the knight anchors the effect; it is detached, rises another 1.5 units
            // over 0.5 s after a 0.5 s delay and is destroyed at 1 s.
            levelupEffect.transform.position = playerControl.gameObject.transform.GetChild(7).position + new Vector3(0, 1.5f, 0);
            levelupEffect.transform.SetParent(null);
            GameObject lvupParticle = Instantiate<GameObject>(resSrc.LoadUIPre("AwardEffect"),levelupEffect.transform);
            lvupParticle.transform.localPosition = Vector3.zero;
            lvupParticle.transform.localScale = new Vector3(6, 6, 6);
            //播放升级音效
            audioSrc.UIPlayAudio("LevelUp");
            levelupEffect.transform.DOMove(levelupEffect.transform.position + new Vector3(0, 1.5f, 0), 0.5f).SetDelay(0.5f);
            Destroy(levelupEffect, 1);
            playerControl.currentHP = prData.HP;
            playerControl.currentMP = prData.MP;
        }
        // Written once after all level-ups, so the file holds the final level, money and
        // experience.
        analysisJson.WriteJson(prData, DataPath.PropertyJs);
        // The bar is split into ten segments. With 37 of 100 exp: fullSegments = 3, segments 0–2 are
        // full, segment 3 is at 0.7 and the rest are empty.
        int fullSegments = (playerControl.currentEXP * 10) / currentLvEXP;
        for (int j = 0; j < ExpBar.childCount; j++)
        {
            Image curImg = ExpBar.GetChild(j).GetComponent<Image>();
            if (j < fullSegments)
            {
                curImg.fillAmount = 1;
            }
            else if (j == fullSegments)
            {
                curImg.fillAmount = playerControl.currentEXP * 1.0f / currentLvEXP * 10 - fullSegments;
            }
            else
            {
                curImg.fillAmount = 0;
            }
        }
    }
    #endregion
    #region 更新怪物与BOSS血量
    /// <summary>
    /// Called per hit with the damaged object; tags other than Monster and Boss are ignored. Bosses
    /// only get damage applied and their portrait shown, while their bar is animated by
    /// BossHPChange from Update once isHaveBoss is set.
    /// </summary>
    public void UpdateMonsterHP(GameObject go, float hurtValue)
    {
        if (go.tag == "Monster")//小怪
        {
            MonsterConRoot monster = go.GetComponent<MonsterConRoot>();
            MonsterHP.SetActive(true);
            BossHP.SetActive(false);
            if (coroutine != null)//保证只有一个协程开启
                StopCoroutine(coroutine);
            // Both layers first snap to the pre-hit ratio, so the lower layer starts from the old
            // health when Fade begins trailing the new one.
            MonsterUpHP.fillAmount = (monster.currentHP) / monster.HP;//更新上层
            MonsterDownHP.fillAmount = MonsterUpHP.fillAmount;//更新下层
            MonsterImg.sprite = resSrc.BattleMstrImg(monster.MonBigImg, monster.ImgNumber);//更新img
            // Damage is truncated to an int here, while the boss path subtracts the float.
            monster.currentHP -= (int)hurtValue;
            MonsterUpHP.fillAmount = (monster.currentHP) / monster.HP;//重新更新上层
            coroutine = StartCoroutine(Fade(monster));
            // At or below 0.01 HP the bar is hidden, though Fade keeps running until the next hit
            // stops it.
            if (go.GetComponent<MonsterConRoot>().currentHP <= .01f)
            {
                MonsterHP.SetActive(false);
            }
        }
        else if (go.tag == "Boss")//Boss
        {
            isHaveBoss = true;
            currentBoss = go.GetComponent<MonsterConRoot>();
            MonsterHP.SetActive(false);
            BossHP.SetActive(true);
            currentBoss.currentHP -= hurtValue;
            BossImg.sprite = resSrc.BattleMstrImg(currentBoss.MonBigImg, currentBoss.ImgNumber);
        }
    }
    //怪物血条动态变化
    System.Collections.IEnumerator Fade(MonsterConRoot monster)
    {
        while (true)
        {
            // Each frame closes 20% of the gap to the current ratio, e.g. from 0.8 toward 0.3 it
            // goes 0.7, 0.62, 0.556. The loop never ends on its own; UpdateMonsterHP stops it.
            MonsterDownHP.fillAmount = Mathf.Lerp(MonsterDownHP.fillAmount, monster.currentHP / monster.HP, 0.2f);
            yield return null;
        }
    }
    //动态更新BOSS血量
    public float BossHPChange(float currentHP, int HPTotal, float HPTemp)
    {
        // Returns the HP the bar now shows. Each of the bossHPTotal layers is worth HPTotal /
        // bossHPTotal. While shown HP exceeds currentHP the top layer drains 10 fill per second
        // and shown HP is rebuilt from the ×N label: 1500 HP over 15 layers, ×4 at fill 0.5, shows
        // (4 - 1 + 0.5) × 100 = 350. A null boss counts as 0 HP.
        if (currentBoss==null)
        {
            currentHP = 0;
        }
        Color[] bossHPUpColor = new Color[] {
            new Color(0f,0.48f,0.76f),
            new Color(1f,0.5f,0f),
            new Color(0.55f,0.8f,0f),
            new Color(0.85f,0f,0f)};
        float currentBossHPVolume = HPTotal * 1.0f / bossHPTotal;
        if (HPTemp > currentHP)
        {
            BossUpHP.fillAmount -= Time.deltaTime * 10;
            // HPBarCountTxt is the only store of remaining layers, so its text must stay in the ×N
            // form for these int.Parse calls.
            HPTemp = (int.Parse(HPBarCountTxt.text.Replace("×", null)) - 1 + BossUpHP.fillAmount) * currentBossHPVolume;
            //剩余血量实现
            if (HPTemp <= 0)
            {
                // At zero the boss bar hides and isHaveBoss stops further per-frame calls.
                BossUpHP.fillAmount = 0;
                BossHP.SetActive(false);
                isHaveBoss = false;
            }
            //更换血条条数
            if (BossUpHP.fillAmount < 0.05f && int.Parse(HPBarCountTxt.text.Replace("×", null)) != 1)
            {
                // Below 0.05 fill a layer counts as used: the top is refilled and the label drops
                // by one. The last layer never refills and drains until shown HP reaches
                // currentHP.
                BossUpHP.fillAmount = 1;
                HPBarCountTxt.text = "×" + (int.Parse(HPBarCountTxt.text.Replace("×", null)) - 1);
                //更换血条颜色
                if (int.Parse(HPBarCountTxt.text.Replace("×", null)) > 1)
                {
                    // bossHPColor walks the four-entry palette: the upper layer takes entry i and
                    // the lower i + 1, so the lower layer previews the next layer's colour; after
                    // entry 3 the index wraps to 0.
                    if (bossHPColor == 3)
                    {
                        BossUpHP.color = bossHPUpColor[bossHPColor];
                        bossHPColor = 0;
                        BossDownHP.color = bossHPUpColor[bossHPColor];
                    }
                    else
                    {
                        BossUpHP.color = bossHPUpColor[bossHPColor];
                        BossDownHP.color = bossHPUpColor[bossHPColor + 1];
                        bossHPColor += 1;
                    }
                }
                else if (int.Parse(HPBarCountTxt.text.Replace("×", null)) == 1)
                {
                    // On the last layer the upper bar takes palette entry 3 and the lower one a
                    // dark colour, since no layer follows.
                    BossUpHP.color = bossHPUpColor[3];
                    BossDownHP.color = new Color(0.13f, 0.14f, 0.1f);
                }
            }
        }
        return HPTemp;
    }
    #endregion
}
