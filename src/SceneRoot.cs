/*
 * Base class for battle levels built from five monster waves. A subclass sets AttackRoot, HPRoot
 * and MonLV before calling base.Start, which finds the Collision1 to Collision5 triggers and the
 * knight, marks every wave as pending and works out the stats of each monster type. The subclass
 * Update then calls Monster for each pending wave. This Update shows or hides triggers through
 * CurrentProgress and checks for victory through BattleWin. FixedUpdate runs the timers that let
 * wave 4 spawn again. HurtStone breaks a stone into falling pieces.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class SceneRoot : MonoBehaviour
{
    /// <summary>
    /// Index i is the trigger for wave i, and isMonsters[i] stays true while that wave is still
    /// waiting to spawn.
    /// </summary>
    protected GameObject[] Collisions = new GameObject[5];
    protected bool[] isMonsters = new bool[5];
    protected AnalysisJson analysisJson = new AnalysisJson();
    protected GameObject Knight;
    protected GameObject[] Monsters;
    protected GameObject Boss;

    /// <summary>
    /// Counts wave spawns, including repeats of wave 4. Victory is checked once it reaches 5.
    /// </summary>
    protected int currentProgress;
    protected bool isBoss;
    protected bool isWin;
    protected bool isMonsterTimes;
    /// <summary>
    /// Number of wave-4 spawns so far while isMonsterTimes is on. Subclasses use it to choose that
    /// wave's monster mix.
    /// </summary>
    protected int MonsterTime;
    protected int MonLV;
    /// <summary>
    /// MonAttackHP reads these values in Start, so they must be assigned before base.Start.
    /// </summary>
    protected int AttackRoot;
    protected int HPRoot;

    //怪物攻击力与血
    protected int Mon1Attack;
    protected int Mon1HP;
    protected int Mon2Attack;
    protected int Mon2HP;
    protected int Mon3Attack;
    protected int Mon3HP;
    protected int Mon4Attack;
    protected int Mon4HP;
    protected int Mon5Attack;
    protected int Mon5HP;
    protected int Mon6Attack;
    protected int Mon6HP;
    protected int Mon7Attack;
    protected int Mon7HP;
    protected int Mon8Attack;
    protected int Mon8HP;
    protected int Mon9Attack;
    protected int Mon9HP;
    protected int Mon10Attack;
    protected int Mon10HP;

    /// <summary>
    /// Timer closures created on the first repeated wave-4 spawn. They stay null in levels without
    /// repeats.
    /// </summary>
    protected Action MonTwo;
    protected Action MonThree;
    protected virtual void Start()
    {
        Collisions[0] = GameObject.Find("Collision1");
        Collisions[1] = GameObject.Find("Collision2");
        Collisions[2] = GameObject.Find("Collision3");
        Collisions[3] = GameObject.Find("Collision4");
        Collisions[4] = GameObject.Find("Collision5");
        Knight = GameObject.Find("Knight");
        isMonsters[0] = true;
        isMonsters[1] = true;
        isMonsters[2] = true;
        isMonsters[3] = true;
        isMonsters[4] = true;
        currentProgress = 0;
        isBoss = false;
        isWin = false;
        isMonsterTimes = false;
        MonsterTime = 0;
        MonAttackHP();

    }
    protected virtual void Update()
    {
        CurrentProgress();
        BattleWin();
    }
    /// <summary>
    /// Time.deltaTime inside FixedUpdate is the fixed timestep, so these timers advance in physics
    /// time.
    /// </summary>
    protected virtual void FixedUpdate()
    {

        if (MonTwo != null)
        {
            MonTwo();
        }
        if(MonThree!=null)
        {
            MonThree();
        }
    } 
    /// <summary>
    /// The results are truncated to int. Example: with HPRoot 900 and AttackRoot 450, Mon2HP is
    /// 1170, Mon4HP is 720 and Mon4Attack is 540.
    /// </summary>
    public void MonAttackHP()//怪物攻击血量数据
    {
        //Mon1
        Mon1Attack = AttackRoot;
        Mon1HP = HPRoot;
        //Mon2
        Mon2Attack = AttackRoot;
        Mon2HP = (int)(HPRoot * 1.3f);
        //Mon3
        Mon3Attack = AttackRoot;
        Mon3HP = HPRoot;
        //Mon4
        Mon4Attack = (int)(AttackRoot * 1.2f);
        Mon4HP = (int)(HPRoot * 0.8f);
        //Mon5
        Mon5Attack = AttackRoot;
        Mon5HP = (int)(HPRoot * 1f);
        //Mon6
        Mon6Attack = (int)(AttackRoot * 1f);
        Mon6HP = (int)(HPRoot * 1.5f);
        //Mon7
        Mon7Attack = (int)(AttackRoot * 1f);
        Mon7HP = HPRoot;
        //Mon8
        Mon8Attack = (int)(AttackRoot * 1.2f);
        Mon8HP = (int)(HPRoot * 1.2f);
        //Mon9
        Mon9Attack = (int)(AttackRoot * 1f);
        Mon9HP = (int)(HPRoot * 1.5f);
        //Mon10
        Mon10Attack = AttackRoot;
        Mon10HP = HPRoot;
    }
    /// <summary>
    /// Spawns wave number wave as three monsters once the knight is within half a screen width of
    /// that wave's trigger. The check uses screen pixels, so on a 1920-wide screen the limit is 960
    /// px. Repeats of wave 4 (MonsterTime 1 or 2) skip the distance check. Only the third monster
    /// takes the tag argument.
    /// </summary>
    protected void Monster(int wave, string Mon1, int HP1, int Atk1, string Mon2, int HP2,
        int Atk2, string Mon3, int HP3, int Atk3, string tag = "Monster")//怪物出场
    {
        Vector3 knightScreenPos = Camera.main.WorldToScreenPoint(Knight.transform.GetChild(7).position);
        Vector3 triggerScreenPos = Camera.main.WorldToScreenPoint(Collisions[wave].transform.position);
        int halfScreenWidth = Screen.width / 2;
        if (Mathf.Abs(knightScreenPos.x - triggerScreenPos.x) < halfScreenWidth || MonsterTime == 1 || MonsterTime == 2)
        {
            AudioSrc.Instance.UIPlayAudio("MonsterBirth");
            Vector3 triggerPos = Collisions[wave].transform.position;
            GameObject BirthPre = ResSrc.Instance.MonsterLoad("Birth");
            // Birth effects appear 15, 9 and 3 units left of the trigger and 5.24 units below it.
            // ConfigMonster places each monster 10 units above its effect.
            GameObject birth1 = Instantiate(BirthPre, new Vector3(triggerPos.x - 15f, triggerPos.y - 5.24f, 0f),
                BirthPre.transform.rotation);
            GameObject birth2 = Instantiate(BirthPre, new Vector3(triggerPos.x - 9f, triggerPos.y - 5.24f, 0f),
                BirthPre.transform.rotation);
            GameObject birth3 = Instantiate(BirthPre, new Vector3(triggerPos.x - 3f, triggerPos.y - 5.24f, 0f),
                BirthPre.transform.rotation);
            ConfigMonster(birth1.transform, Mon1, HP1, Atk1, "Monster");
            ConfigMonster(birth2.transform, Mon2, HP2, Atk2, "Monster");
            ConfigMonster(birth3.transform, Mon3, HP3, Atk3, tag);
            currentProgress += 1;
            // Clearing the flag stops the subclass Update from spawning the same wave again on the
            // next frame.
            isMonsters[wave] = false;
            // On the first wave-4 spawn, two closures are created that share local timers. They
            // set wave 4 back to pending after 10 s and again after 20 s. The bool guards stop
            // each closure from re-arming the wave more than once.
            if (isMonsterTimes && wave == 4)
            {
                if (MonsterTime == 0)
                {
                    float MonTwoTime = 0;
                    float MonThreeTime = 0;
                    bool isMonTwo = true;
                    bool isMonThree = true;
                    MonTwo = () =>
                    {
                        MonTwoTime += Time.deltaTime;
                        if(MonTwoTime > 10&& isMonTwo)
                        {
                            isMonsters[wave] = true;
                            isMonTwo = false;
                        }
                    };
                    MonThree = () =>
                    {
                        MonThreeTime += Time.deltaTime;
                        if (MonThreeTime > 20 && isMonThree)
                        {
                            isMonsters[wave] = true;
                            isMonThree = false;
                        }
                    };
                }
                // Moves the subclass on to the next wave-4 mix and unlocks the distance bypass
                // above.
                MonsterTime++;
            }
        }
    }
    /// <summary>
    /// HP and currentHP both start at full. The tag decides whether CurrentProgress and BattleWin
    /// count this object as a "Monster" or find it as the "Boss".
    /// </summary>
    protected void ConfigMonster(Transform birthPos,  string monName, int HP, int attack, string tag = "Monster")
    {
        var go = Instantiate(ResSrc.Instance.MonsterLoad(monName), new Vector3(birthPos.position.x,birthPos.position.y+10,0f), Quaternion.identity);
        go.GetComponent<MonsterConRoot>().HP = HP;
        go.GetComponent<MonsterConRoot>().currentHP = HP;
        go.GetComponent<MonsterConRoot>().Attack = attack;
        go.GetComponent<MonsterConRoot>().Lv = MonLV;
        go.tag = tag;
    }
    /// <summary>
    /// While any object tagged Monster exists, triggers 0 to 3 stay shown. Once none remain and 1
    /// to 4 waves have spawned, the trigger of the most recent wave is hidden. Example: after wave
    /// 0 is cleared, currentProgress is 1 and Collision1 is hidden. Collision5 is never touched
    /// here.
    /// </summary>
    protected void CurrentProgress()
    {
        Monsters = GameObject.FindGameObjectsWithTag("Monster");
        foreach (GameObject mon in Monsters)
        {
            if (mon != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    Collisions[i].SetActive(true);
                }
                return;
            }
        }

        //相关表现
        if (currentProgress > 0 && currentProgress < 5)
        {
            for (int i = 0; i < 4; i++)
            {
                Collisions[i].SetActive(true);
            }
            Collisions[currentProgress - 1].SetActive(false);
        }
    }
    /// <summary>
    /// Runs every frame after five spawns and stops once isWin is set. A level with a boss wins
    /// when the boss disappears after having been seen. A level without one wins when no Monster is
    /// left and no repeats are pending. Each win raises the saved GameLevel only when it equals
    /// this level's number, then opens the win panel 1.5 s later.
    /// </summary>
    public void BattleWin()
    {
        if (currentProgress >= 5 && !isWin)
        {
            Monsters = GameObject.FindGameObjectsWithTag("Monster");
            Boss = GameObject.FindWithTag("Boss");
            if (Boss != null && !isBoss)
            {
                AudioSrc.Instance.BGMPlayAudio("Boss");
                isBoss = true;
            }
            // isBoss is set only above, so this branch needs the boss to have existed before it
            // vanished.
            if (Boss == null && isBoss)
            {
                foreach (GameObject mon in Monsters)
                {
                    if (mon != null)
                        mon.GetComponent<MonsterConRoot>().currentHP = 0;
                }
                PropData prop = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
                GameObject currentLevel = GameObject.FindWithTag("CurrentBattleScene");
                // The level number is the scene object's name with "(Clone)" removed. Example:
                // "8(Clone)" gives 8.
                if (prop.GameLevel == int.Parse(currentLevel.name.Replace("(Clone)", "")))
                {
                    prop.GameLevel += 1;
                    analysisJson.WriteJson<PropData>(prop, DataPath.PropertyJs);
                }
                TimeTool.Instance.AddTimeTask(1.5f, () =>
                {
                    BattleUISys.Instance.OpenBattleEnd();
                    AudioSrc.Instance.UIPlayAudio("GameWin");
                    BattleEndWnd.Instance.WinPanel.SetActive(true);
                    BattleEndWnd.Instance.LoserPanel.SetActive(false);
                    BattleEndWnd.Instance.ExpAndCoin();
                });
                isWin = true;
            }
            else if (!isBoss)
            {
                // Scene_8 keeps this on until its third wave-4 spawn, which holds off victory
                // between repeats.
                if (isMonsterTimes)
                    return;
                foreach (GameObject mon in Monsters)
                {
                    if (mon != null)
                        return;
                }
                PropData prop = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
                int level = int.Parse(gameObject.name.Replace("(Clone)", ""));
                if (prop.GameLevel == level)
                {
                    prop.GameLevel = level + 1;
                    analysisJson.WriteJson<PropData>(prop, DataPath.PropertyJs);
                }
                TimeTool.Instance.AddTimeTask(1.5f, () =>
                {
                    BattleUISys.Instance.OpenBattleEnd();
                    AudioSrc.Instance.UIPlayAudio("GameWin");
                    BattleEndWnd.Instance.WinPanel.SetActive(true);
                    BattleEndWnd.Instance.LoserPanel.SetActive(false);
                    BattleEndWnd.Instance.ExpAndCoin();
                });
                isWin = true;
            }
        }
    }

    /// <summary>
    /// The effect is parented to the target to take its position, then detached so it survives the
    /// target. Unity's Destroy takes effect at the end of the frame, so targetGo.transform still
    /// serves as the spawn point in the loop.
    /// </summary>
    public void HurtStone(GameObject targetGo, float playerDir)
    {
        GameObject hurtEfct = Instantiate(ResSrc.Instance.BattleEfctPre("HurtStoneEfct"), targetGo.transform);
        hurtEfct.transform.localPosition = Vector3.zero;
        hurtEfct.transform.SetParent(null);
        Destroy(targetGo);
        // Number of pieces is the level number / 10 + 1. Example: level 8 gives 1 piece and level
        // 25 gives 3.
        int pieceCount = int.Parse(gameObject.name.Replace("(Clone)", ""))/10+1;
        for (int i = 0; i < pieceCount; i++)
        {
            GameObject stone101 = Instantiate(ResSrc.Instance.LoadFallPre("101"), targetGo.transform);
            // Layers 9 and 14 ignore each other for 1 s after each piece spawns.
            Physics2D.IgnoreLayerCollision(9, 14);
            TimeTool.Instance.AddTimeTask(1f, () => { Physics2D.IgnoreLayerCollision(9, 14, false); });
            stone101.transform.localPosition = Vector3.zero;
            stone101.transform.SetParent(null);
            // The int overload of Random.Range excludes its maximum, so horizontal speed is 2 to 6
            // in playerDir's direction and vertical speed is 5 to 14.
            stone101.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(2, 7) * playerDir, UnityEngine.Random.Range(5, 15));
            TimeTool.Instance.AddTimeTask(10f, () =>
            {
                if (stone101 != null)
                {
                    // After 10 s a remaining piece blinks by fading out over 0.5 s and back in.
                    stone101.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f);
                    stone101.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f).SetDelay(0.5f);
                }
            },1f,3);
            // A piece still present at 13 s is destroyed and TaskWnd's GraveTaskTwenty is called.
            TimeTool.Instance.AddTimeTask(13f, () => 
            { if (stone101 != null) 
                {
                    Destroy(stone101);
                    TaskWnd.Instance.GraveTaskTwenty();
                } 
            });   
        }
    }
}
