/*
 * Runs one monster or boss each frame. Start caches components, finds the Knight and every object
 * tagged "Step", and copies HP into currentHP. Update reads the animation manager's current clip,
 * cycles a Boss between NoBreak and Normal, and runs wandering, chasing and step jumping only
 * while the clip is "Walk". Once currentHP drops to zero or below, Die performs the death launch
 * once and passes to MonDieFall or BossDieFall, which spawn coins, weapons or the stone; FallWpn
 * looks each weapon up in the JSON config and schedules its pickup through TimeTool. Update relies
 * on knight and kniCenter, so an override of Start must still run this Start first.
 */
using UnityEngine;
using System;
using DG.Tweening;
public class MonsterConRoot : MonoBehaviour {
    public AudioSource MonAudio;
    protected Rigidbody2D rig;
    protected float currentAniTime;
    protected AniMngRoot monAni;
    protected GameObject knight;
    protected Transform kniCenter;
    protected GameObject[] stepList;
    protected string currentAni;
    protected SkillReleaser skillRele;
    public RoleState MonState;
    /// <summary>
    /// Boss-only timer in seconds, reset to 0 after 10; Update picks MonState from it.
    /// </summary>
    protected float StateTime;
    /// <summary>
    /// Jump cooldown gate: MonJump clears it after a jump, and a TimeTool task with delay 5 sets it
    /// back.
    /// </summary>
    protected bool isJumpOneTime;
    protected float moveSpeed;
    /// <summary>
    /// Horizontal half-size, in screen pixels, of the box around the knight inside which FindObj
    /// chases; findObjH is the vertical half-size.
    /// </summary>
    protected float findObjW;
    protected float findObjH;
    protected float AtkOneTime;
    protected float StartAtkTime;
    protected float CurrentAniTime;
    public string MonBigImg;
    public int ImgNumber;
    /// <summary>
    /// Allows one HurtFly launch per HurtFly clip; Update sets it again as soon as another clip
    /// plays.
    /// </summary>
    protected bool isHurtFly;
    protected bool IsNoBreak;
    protected bool isAttackCount;
    protected float yOffset;
    protected float xOffset;
    protected float moveTime;
    protected bool isWalk;
    protected bool isJump;
    protected bool isToObj;
    protected bool isIdleAni;
    protected bool isAttack;
    public bool isDie;
    /// <summary>
    /// Walking, chasing and jumping stay enabled only while this is true and the clip is "Walk".
    /// </summary>
    protected bool isReadyAttack;
    protected SklRectRng range = new SklRectRng();
    protected AnalysisJson analysisJson = new AnalysisJson();

    public int HP;
    public float TempHP;
    /// <summary>
    /// Die watches this value, not HP.
    /// </summary>
    public float currentHP;
    public int Attack;
    public int Lv;
    protected virtual void Start()
    {
        skillRele = new SkillReleaser();
        monAni = GetComponent<AniMngRoot>();
        rig = GetComponent<Rigidbody2D>();
        MonAudio = GetComponent<AudioSource>();
        knight = GameObject.Find("Knight");
        kniCenter = knight.transform.Find("PivotPoint");
        isWalk = true;
        isJump = true;
        isToObj = true;
        isIdleAni = true;
        isAttack = true;
        isHurtFly = true;
        IsNoBreak = false;
        isAttackCount = true;
        isDie = false;
        isReadyAttack = true;
        MonState = RoleState.Normal;
        StateTime = 0;
        isJumpOneTime = true;
        moveSpeed = 0.5f;
        AtkOneTime = 5;
        StartAtkTime = 0.5f;
        stepList = GameObject.FindGameObjectsWithTag("Step");
        CurrentAniTime = 1;
        // Integer division: on a 1920x1080 screen this gives 135 px high and 480 px wide.
        findObjH = Screen.height / 8;
        findObjW = Screen.width / 4;

        // HP must already be set when Start runs; if it is still 0, currentHP is 0 and Die fires
        // on the first Update.
        TempHP = HP;
        currentHP = HP;
    }
    protected virtual void Update()
    {
        // The clip is read first, so every check below in this frame uses the same clip.
        currentAni = GetComponent<AniMngRoot>().CurrentAni;
        currentAniTime = GetComponent<AniMngRoot>().CurrentAniTime;
        // Boss cycle: 0–5 s NoBreak with the state text shown, 5–10 s Normal, then back to 0. At
        // exactly 5 neither branch runs, so the previous state stays for that frame.
        if (gameObject.tag == "Boss")
        {
            StateTime += Time.deltaTime;
            if (StateTime < 5)
            {
                BattleWnd.Instance.MonStateTxt.SetActive(true);
                MonState = RoleState.NoBreak;
            }
            if (StateTime > 5 && StateTime < 10)
            {
                BattleWnd.Instance.MonStateTxt.SetActive(false);
                MonState = RoleState.Normal;
            }
            if (StateTime > 10)
            {
                StateTime = 0;
            }
        }

        // yOffset is signed and positive when the knight is higher (MonJump wants more than 1);
        // xOffset measures to the knight's PivotPoint child and is absolute.
        yOffset = knight.transform.position.y - transform.position.y;
        xOffset = Mathf.Abs(kniCenter.position.x - transform.position.x);

        // These calls use the flags set at the end of the previous frame. When the clip is "Walk",
        // the block below sets isWalk to true again, overwriting what FindObj just set.
        if (isWalk)
        {
            MonsterWalk();
        }

        if (isToObj)
        {
            FindObj();
        }

        if (isJump)
        {
            MonJump();
        }

        // Any clip other than "Walk", or isReadyAttack being false, stops all three behaviours.
        // With isAttack false, isToObj keeps its previous value.
        if (currentAni == "Walk" && isReadyAttack)
        {
            if (isAttack)
            {
                isWalk = true;
                isJump = true;
                isToObj = true;
            }
            else
            {
                isWalk = true;
                isJump = true;
            }
        }
        else
        {
            isWalk = false;
            isJump = false;
            isToObj = false;
        }

        // Fires once per HurtFly clip, only when vertical speed is exactly 0 and the clip has run
        // more than 0.2 s. The x speed is 3 times the knight's PlayerDir().
        if (currentAni == "HurtFly" && GetComponent<Rigidbody2D>().velocity.y == 0 && isHurtFly && currentAniTime > 0.2f)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(3 * knight.GetComponent<PlayerControl>().PlayerDir(), 3.0f);
            isHurtFly = false;
        }
        if (currentAni != "HurtFly")
        {
            isHurtFly = true;
        }

        // Runs every frame; isDie inside keeps the death effects to a single run.
        Die();
    }
    /// <summary>
    /// Moves along local right, so a 180° Y turn reverses the direction. Once more than a second
    /// has built up, Range(0, 2) returns 0 or 1, giving a 50% chance to turn.
    /// </summary>
    protected void MonsterWalk()
    {
        moveTime += Time.deltaTime;
        if (moveTime > 1)
        {
            if (UnityEngine.Random.Range(0, 2) == 0) {
                transform.Rotate(new Vector3(0, 180, 0));
            }
            moveTime = 0;
        }
        // At the default moveSpeed of 0.5 this is 0.5 units per second.
        transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
    }
    public void FindObj()
    {
        // The check uses screen positions, so the chase range in world units changes with camera
        // zoom.
        Vector3 monScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 knightScreenPos = Camera.main.WorldToScreenPoint(knight.transform.position);
        if (Mathf.Abs(monScreenPos.x - knightScreenPos.x) < findObjW && Mathf.Abs(monScreenPos.y - knightScreenPos.y) < findObjH)
        {
            // An angle above 90° means the knight lies behind local right, so the monster turns to
            // face it.
            if (Vector3.Angle(knight.transform.position - transform.position, transform.right) > 90)
            {
                transform.Rotate(new Vector3(0, 180, 0));
            }
            // Moves only along x, toward the knight's x, at 0.3 × moveSpeed (0.15 units/s by
            // default), keeping its own y.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(knight.transform.position.x, transform.position.y, 0), Time.deltaTime * moveSpeed * 0.3f);
            isWalk = false;
        }
        else
        {
            isWalk = true;
        }
    }
    protected void AddForce()
    {
        // After Y-only rotations, transform.right is ±world right, so the dot product divided by
        // its absolute value gives +1 when facing right and -1 when facing left.
        float dirNumber = Vector3.Dot(transform.right, Vector3.right) / Mathf.Abs(Vector3.Dot(transform.right, Vector3.right));
        // Replaces the current velocity: 4 units/s in the facing direction and 20 upward.
        GetComponent<Rigidbody2D>().velocity = new Vector2(dirNumber * 4.0f, 20.0f);
    }
    public void MonJump()
    {
        // A jump needs the knight more than 1 unit higher, the monster not rising (vy below 0.2),
        // the knight grounded and the cooldown open.
        if (yOffset > 1 && rig.velocity.y < 0.2f)
        {
            if (knight.GetComponent<PlayerControl>().isGronud)
            {
                if (isJumpOneTime)
                {
                    foreach (var item in stepList)
                    {
                        // A candidate step must lie in the PosRectRng area built from these sizes
                        // around the monster's transform.
                        if (range.PosRectRng(transform.position, item.transform.position, 2.2f, 2.6f, 1.6f, transform)) {
                            bool isDouble = false;
                            // This inner check does not use item, so if any step lies in the
                            // SideRectRng area, the jump is blocked for every candidate in this
                            // frame.
                            foreach (var m in stepList)
                            {
                                isDouble = range.SideRectRng(transform.position, m.transform.position, 0.6f, 1.5f, transform);
                                if (isDouble)
                                {
                                    break;
                                }
                            }
                            if (!isDouble)
                            {
                                AddForce();
                                isJumpOneTime = false;
                                TimeTool.Instance.AddTimeTask(5, () => { isJumpOneTime = true; }, 0);
                                // Only one jump per call; the loop stops at the first step that
                                // qualifies.
                                break;
                            }
                        }
                    }
                }
                
            }
            
        }
    }
    public void Die()
    {
        if (currentHP <= 0)
        {
            // Asked for every frame while HP is at or below zero, not only once.
            monAni.AniConvert("Die");
            if (!isDie)
            {
                isDie = true;
                // Same facing sign as in AddForce. The -3 * dir x velocity knocks the body backwards,
                // away from where it faces.
                float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                rig.velocity = new Vector2(-3.0f * dir, 8);
                // The effect is parented to the monster, so it moves with the body and goes away
                // with it at 1.7 s.
                TimeTool.Instance.AddTimeTask(0.5f, () => {
                    GameObject dieEfct = Instantiate(ResSrc.Instance.BattleEfctPre("MonDieEfct"), transform);
                    dieEfct.transform.localPosition = new Vector3(0f, -0.5f, 0f); }, 0);
                // Only these two tags get a sound and drops; any other tag just dies.
                if (gameObject.tag == "Monster")
                {
                    AudioSrc.Instance.RoleClip(MonAudio, "MonsterDie");
                    MonDieFall();
                }
                else if (gameObject.tag == "Boss")
                {
                    AudioSrc.Instance.RoleClip(MonAudio, "MonHurt");
                    BossDieFall();
                }
                // Drops are detached with SetParent(null) before this point, so they outlive the
                // monster.
                Destroy(gameObject, 1.7f);
            }
        }
    }
    public void MonDieFall()
    {
        // Integer division: Lv 7 gives (0+1)*10 = 10, Lv 25 gives (2+1)*10 = 30. The same value is
        // the coin count.
        int gold = (Lv / 10 + 1) * 10;
        BattleWnd.Instance.UpdateKniEXP(Lv, gold);
        // Integer Range(0,100) returns 0–99, so a weapon drops 1 time in 100, with no coins.
        if (UnityEngine.Random.Range(0,100) == 99)
        {
            int wpnNumber = 0;
            // Spawned as a child so a zero localPosition puts it on the monster, then detached to
            // stay in the world.
            GameObject Wpn = Instantiate(ResSrc.Instance.LoadFallPre("Wpn"), transform);
            Wpn.transform.localPosition = new Vector3(0f, 0f, 0f);
            Wpn.transform.SetParent(null);
            // Integer Range excludes its upper bound: Lv below 10 gives 1–3, 10–19 gives 8–10,
            // 20–29 gives 18–20, 30–40 gives 27–36.
            if (Lv < 10)
            {
                wpnNumber = UnityEngine.Random.Range(1, 4);
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv >= 10 && Lv < 20)
            {
                wpnNumber = UnityEngine.Random.Range(8, 11);
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv >= 20 && Lv < 30)
            {
                wpnNumber = UnityEngine.Random.Range(18, 21);
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv >= 30 && Lv <= 40)
            {
                wpnNumber = UnityEngine.Random.Range(27, 37);
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            FallWpn(wpnNumber, Wpn);
        }
        else
        {
            for (int i = 0; i < gold; i++)
            {
                GameObject coin = Instantiate(ResSrc.Instance.LoadFallPre("Coin"), transform);
                coin.transform.localPosition = new Vector3(0f, 0f, 0f);
                coin.transform.SetParent(null);

                // Integer ranges give an x speed of -5..4 and a y speed of 5..19. After 1.5 the
                // coin tweens to 0.7 above the knight in 0.2 s and is destroyed at 1.7 s.
                coin.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(5, 20));
                TimeTool.Instance.AddTimeTask(1.5f, () => { coin.transform.DOMove(knight.transform.position + new Vector3(0, 0.7f, 0), 0.2f);
                    AudioSrc.Instance.RoleClip(MonAudio, "GetCoin"); }, 0);

                Destroy(coin, 1.7f);
            }
        }
    }
    public void BossDieFall()
    {
        BattleWnd.Instance.UpdateKniEXP(Lv, 0);
        // Slow motion at 0.1 speed until the TimeTool task with delay 1 restores 1.
        UnityEngine.Time.timeScale = 0.1f;
        TimeTool.Instance.AddTimeTask(1f, () => { UnityEngine.Time.timeScale = 1f; }, 0);
        // 0–98 (99 in 100) drops a weapon, and 99 drops the "102" stone. DoubleFall forces the
        // stone.
        int dropRoll = UnityEngine.Random.Range(0, 100);
        if (DoubleFall())
        {
            dropRoll = 99;
        }
        if (dropRoll < 99)
        {
             int wpnNumber = 0;
            // Tiers by wpnRoll: 0–59 uses the first range (60%), 60–92 the second (33%), 93–99 the
            // third (7%). Lv below 10 has only two tiers, split 60/40. Example: Lv 15 with wpnRoll
            // 95 gives Range(11,13), so 11 or 12.
            int wpnRoll = UnityEngine.Random.Range(0, 100);
            GameObject Wpn = Instantiate(ResSrc.Instance.LoadFallPre("Wpn"), transform);
            Wpn.transform.localPosition = new Vector3(0f, 0f, 0f);
            Wpn.transform.SetParent(null);
            if (Lv < 10)
            {
                if (wpnRoll < 60)
                {
                    wpnNumber = UnityEngine.Random.Range(4, 8);
                }
                else if (wpnRoll >= 60 && wpnRoll <= 99)
                {
                    wpnNumber = UnityEngine.Random.Range(1, 4);
                }
                    Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv >= 10 && Lv < 20)
            {
                if (wpnRoll < 60)
                {
                    wpnNumber = UnityEngine.Random.Range(13, 18);
                }
                else if (wpnRoll >= 60 && wpnRoll < 93)
                {
                    wpnNumber = UnityEngine.Random.Range(8, 11);
                }
                else if (wpnRoll >=93)
                {
                    wpnNumber = UnityEngine.Random.Range(11, 13);
                }
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv >= 20 && Lv < 30)
            {
                if (wpnRoll < 60)
                {
                    wpnNumber = UnityEngine.Random.Range(23, 27);
                }
                else if (wpnRoll >= 60 && wpnRoll < 93)
                {
                    wpnNumber = UnityEngine.Random.Range(18, 21);
                }
                else if (wpnRoll >= 93)
                {
                    wpnNumber = UnityEngine.Random.Range(21, 23);
                }
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv >= 30 && Lv <= 40)
            {
                if (wpnRoll < 60)
                {
                    wpnNumber = UnityEngine.Random.Range(39, 44);
                }
                else if (wpnRoll >= 60 && wpnRoll < 93)
                {
                    wpnNumber = UnityEngine.Random.Range(27, 37);
                }
                else if (wpnRoll >= 93)
                {
                    wpnNumber = UnityEngine.Random.Range(37, 39);
                }
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            FallWpn(wpnNumber, Wpn);
        }
        else
        {
            GameObject stone = Instantiate(ResSrc.Instance.LoadFallPre("102"), transform);
            stone.transform.localPosition = new Vector3(0f, 0f, 0f);
            stone.transform.SetParent(null);

            stone.GetComponent<Rigidbody2D>().velocity = new Vector2(0.0f, 15);
            AudioSrc.Instance.UIPlayAudio("FlashLight");

            GameObject flareEfct = Instantiate(ResSrc.Instance.BattleEfctPre("FlareLightPink"), stone.transform);
            flareEfct.transform.localPosition = new Vector3(0f, 0f, 0f);
            flareEfct.transform.localScale = new Vector3(10f, 10f, 10f);
            Destroy(flareEfct, 1.5f);
            // The stone passes id 102 with second argument 1, where weapons pass 0. If GetPackObj
            // returns false, only the tip is scheduled and the stone is not destroyed here.
            if (MainCityUISys.Instance.GetPackObj(102, 1))
            {
                TimeTool.Instance.AddTimeTask(3.5f, () => { stone.transform.DOMove(knight.transform.position + new Vector3(0f, 0.7f, 0f), 0.2f);
                    stone.transform.DOScale(Vector3.zero, 0.01f).SetDelay(0.2f);
                    AudioSrc.Instance.UIPlayAudio("GetCoin"); }, 0);

                Destroy(stone, 4.0f);
            }
            else
            {
                TimeTool.Instance.AddTimeTask(2f, () => { TipsWnd.Instance.Tips("背包已满，无法拾取"); }, 1.5f, 2);
            }
        }
        // Separate roll: 0–4 (5%) adds a weapon. DoubleFall forces it too, so on those levels the
        // boss drops both the stone and a weapon.
        int extraWpnRoll = UnityEngine.Random.Range(0, 100);
        if (DoubleFall())
        {
            extraWpnRoll = 2;
        }
        if (extraWpnRoll<5)
        {
            int wpnNumber = 0;
            GameObject Wpn = Instantiate(ResSrc.Instance.LoadFallPre("Wpn"), transform);
            Wpn.transform.localPosition = new Vector3(0f, 0f, 0f);
            Wpn.transform.SetParent(null);
            if (Lv < 10)
            {
                wpnNumber = UnityEngine.Random.Range(1, 4);
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv >= 10 && Lv < 20)
            {
                wpnNumber = UnityEngine.Random.Range(8, 11);
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv >= 20 && Lv < 30)
            {
                wpnNumber = UnityEngine.Random.Range(18, 21);
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv >= 30 && Lv < 40)
            {
                wpnNumber = UnityEngine.Random.Range(27, 37);
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            else if (Lv == 40)
            {
                wpnNumber = 44;
                Wpn.GetComponent<SpriteRenderer>().sprite = ResSrc.Instance.BattleWpnImg(wpnNumber);
            }
            // Launched at (5, 10) instead of the default (0, 15), so it flies sideways away from
            // the main drop.
            FallWpn(wpnNumber, Wpn, 5, 10);
        }
    }
    /// <summary>
    /// Sets the launch velocity, reads the whole weapon config from JSON on every call, and takes
    /// the first entry whose imgNumber equals wpnNumber.
    /// </summary>
    void FallWpn(int wpnNumber,GameObject wpn,int x = 0,int y = 15)
    {
        wpn.GetComponent<Rigidbody2D>().velocity = new Vector2(x, y);
        WpnData Data = null;
        WpnData[] wpnData = analysisJson.ReadJson<WpnData[]>(DataPath.ReadWpnCfgPath);
        foreach (var m in wpnData)
        {
            if (m.imgNumber == wpnNumber)
            {
                Data = m;
                break;
            }
        }
        // For this kind, a flash sound plays, time slows to 0.1 until TimeTool restores it, and a
        // flare scaled 10x sits on the weapon for 1.5 s.
        if (Data.wpnKind == "史诗")
        {
            AudioSrc.Instance.UIPlayAudio("FlashLight");
            UnityEngine.Time.timeScale = 0.1f;

            TimeTool.Instance.AddTimeTask(1f, () => { UnityEngine.Time.timeScale = 1f; }, 0);
            GameObject flareEfct = Instantiate(ResSrc.Instance.BattleEfctPre("FlareLight"), wpn.transform);
            flareEfct.transform.localPosition = new Vector3(0f, 0f, 0f);
            flareEfct.transform.localScale = new Vector3(10f, 10f, 10f);
            Destroy(flareEfct, 1.5f);
        }
        TipsWnd.Instance.FallWpnName(wpn, Data, 2.7f);
        // On success the weapon flies to 0.7 above the knight after 3.5 s, is scaled to zero once
        // that 0.2 s move ends, and is destroyed at 4 s. On failure a tip is scheduled and the
        // weapon stays.
        if (MainCityUISys.Instance.GetPackObj(wpnNumber, 0))
        {
            TimeTool.Instance.AddTimeTask(3.5f, () => { wpn.transform.DOMove(knight.transform.position + new Vector3(0f, 0.7f, 0f), 0.2f);
                wpn.transform.DOScale(Vector3.zero, 0.01f).SetDelay(0.2f);
                AudioSrc.Instance.UIPlayAudio("GetCoin"); }, 0);

            Destroy(wpn, 4.0f);
        }
        else
        {
            TimeTool.Instance.AddTimeTask(2f, () => { TipsWnd.Instance.Tips("背包已满，无法拾取"); }, 1.5f, 2);
        }
    }
    /// <summary>
    /// Returns true only on levels 1, 10, 20, 30 or 40, and only when GameLevel equals the number
    /// in the name of the CurrentBattleScene object. Example: GameLevel 20 and name "20(Clone)"
    /// become "20", which gives true. Int32.Parse throws if the rest of the name is not a number.
    /// </summary>
    public bool DoubleFall()
    {
        PropData data = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
        if (data.GameLevel == 1 || data.GameLevel == 10 || data.GameLevel == 20 || data.GameLevel == 30 || data.GameLevel == 40)
        {
            GameObject battleScene = GameObject.FindWithTag("CurrentBattleScene");
            if (data.GameLevel == Int32.Parse(battleScene.name.Replace("(Clone)", null)))
            {
                return true;
            }
            return false;
        }
        return false;
    }
}
