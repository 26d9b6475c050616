/*
 * Drives the player character each frame: it reads virtual-button and keyboard input to turn and
 * walk, allows one ground jump and one air jump, applies timed status effects, keeps the main and
 * UI cameras following inside map edges, and checks for death. Init has to be called before the
 * first Update, because it fetches the rigidbody, audio sources and cameras and calls InitWpn,
 * which loads stats from the property and pack JSON files into the current* fields. Those fields
 * are the shared state: status ticks, pickups and wall hits change currentHP and currentMP, and
 * AttackValue fills currentAttack and currentSklAtk. Pickups start as trigger contacts that
 * SceneObjOne turns into falling solid objects, which OnCollisionEnter2D then collects.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 此类主要用于玩家信息设置管理 位移控制 技能图片位移 摄像机跟随位置等其他问题
/// </summary>
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Shared JSON reader; InitWpn, AttackValue and the hp, mp and wooden collision handlers all
    /// re-read stats from disk through it.
    /// </summary>
    AnalysisJson analysisJson = new AnalysisJson();

    /// <summary>
    /// Refreshed every frame by DirKeyMove from BattleWnd and compared there against exactly -1 and
    /// 1.
    /// </summary>
    public float isClickDirKey;
    Rigidbody2D playerRig;
    public GameObject SkillPre;  
    /// <summary>
    /// Read every frame by RoleStates; Init sets Normal, the only state that gives back a dynamic
    /// rigidbody after Fixed.
    /// </summary>
    public RoleState CurrentState;

    public AudioSource KniWalkAudio;
    public AudioSource KniAniAudio;
    public AudioSource SklEfctAudio;

    /// <summary>
    /// Camera height captured in Init; CameraFollow tweens back to it when the grounded player is
    /// at or below y = 3.
    /// </summary>
    float mainCameraY;
    Transform mainCamera;
    Transform UICamera;
    public Transform pivotPoint;
    /// <summary>
    /// Set by CameraFollow; false while any MapCollision edge is within half a screen width of the
    /// pivot.
    /// </summary>
    bool isCameraFollowX;
    /// <summary>
    /// Player-to-camera vertical gap at Init, kept when the camera follows upward: player at -2 and
    /// camera at 0 give -2, so a grounded player at 5 puts the camera at 7.
    /// </summary>
    float CamYOffset;

    /// <summary>
    /// Recomputed each frame by IsGround before the keyboard Jump check, so Jump sees this frame's
    /// contact.
    /// </summary>
    public bool isGronud;
    public int jumpCount;
    Ray rayToGround;
    /// <summary>
    /// Per-state accumulators; each one fires its tip once it passes 1 second and then restarts
    /// from zero.
    /// </summary>
    float BloodTime;
    float SleepTime;
    float FixedTime;
    float ElectricityTime;
    /// <summary>
    /// HP removed per bleed tick; nothing in this class assigns it.
    /// </summary>
    public int BloodValue;

    /// <summary>
    /// isRotate gates both turning and walking in PlayerMoveLeft/Right, isFixed stops isMove from
    /// being set, and isDie makes the death sequence start once.
    /// </summary>
    bool isMove,isRotate,isDie,isFixed;

    /// <summary>
    /// Cached stats; the hp, mp and wooden handlers overwrite it with a fresh read, and AttackValue
    /// uses it for thresholds and SkillValue.
    /// </summary>
    PropData propData;

    public WpnData CurrentWpn;
    public int currentHP;
    public int currentMP;
    public int currentEXP;
    public double currentDodge;
    public double currentDefence;
    /// <summary>
    /// Assigned only by AttackValue; until its first call both attack fields keep the int default
    /// of zero.
    /// </summary>
    public int currentAttack;
    public int currentSklAtk;
    public float currentSpeed;


    /// <summary>
    /// 初始化类方法
    /// </summary>
    public void Init()
    {
        // Needs at least three AudioSource components on this object; they go to the three audio
        // fields in component order.
        playerRig = GetComponent<Rigidbody2D>();
        var audioSources = GetComponents<AudioSource>();
        KniWalkAudio = audioSources[0]; KniAniAudio = audioSources[1]; SklEfctAudio = audioSources[2];
        CurrentState = RoleState.Normal;
        isCameraFollowX = false;        
        isMove = false; isRotate = true; isDie = false; isFixed = false;
        jumpCount = 0;
        BloodTime = 0; SleepTime = 0; FixedTime = 0; ElectricityTime = 0; 
        // Both cameras are found by exact object name, so objects with these names must exist in
        // the scene.
        mainCamera = GameObject.Find("Main Camera").transform;
        UICamera = GameObject.Find("UICamera").transform;
        mainCameraY = mainCamera.position.y;
        // Fixes the visible half-width at about 8.89 world units whatever the aspect: 1920x1080
        // gives 8.888889 / 1.7778 = 5, so half-height 5 and half-width 5 * 1.7778.
        mainCamera.GetComponent<Camera>().orthographicSize = 8.888889f / ((1.0f * Screen.width) / Screen.height);
        // Taken before any tween moves the camera, so it reflects the scene's starting layout.
        CamYOffset = transform.position.y - mainCamera.transform.position.y;
        // Called last, after the cameras are set; it only touches stats and the weapon.
        InitWpn();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitWpn()
    {
        // CurrentWearWpn is used as an index into packWpnAry, so it has to lie within that array's
        // bounds.
        propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
        PackData packData = analysisJson.ReadJson<PackData>(DataPath.SvPckWpnJs);
        CurrentWpn = packData.packWpnAry[propData.CurrentWearWpn];
        // HP and MP start at their maxima, which are also the caps used by the hp and mp pickups.
        currentHP = propData.HP;
        currentMP = propData.MP;
        currentEXP = propData.CurrentEXP;
        // Base speed scaled by the stored bonus: DataMsg.MoveSpeed 5 and a bonus of 0.2 give 6
        // units per second.
        currentSpeed = (float)(DataMsg.MoveSpeed * (propData.MoveSpeed + 1));
        currentDodge = propData.Dodge;
        currentDefence = propData.Defence;
    }
        
    /// <summary>
    /// Step order matters: the walk translation reads isMove before this frame's keyboard input, so
    /// an A or D press moves the player from the next frame, and DirKeyMove sets isRotate before
    /// the keyboard calls that depend on it.
    /// </summary>
    private void Update()
    {
        BattleWnd.Instance.LackMP(currentMP);
        // RoleStates runs before DirKeyMove so that isFixed, set this frame by the Fixed state,
        // already stops DirKeyMove from setting isMove.
        RoleStates();
        // The translation below is in local space; a 180-degree turn flips local right, so walking
        // always follows the facing.
        DirKeyMove();

        //人物向右移动函数
        if(isMove)
            transform.Translate(Vector3.right * Time.deltaTime * currentSpeed);

        //判断角色是否是再地面上
        IsGround();

        //播放脚步声
        if(KniAniMng.Instance.CurrentAni == "Walk" && !KniWalkAudio.isPlaying)
            AudioSrc.Instance.RoleClip(KniWalkAudio, "Knirunning");
        //停止脚步声
        if (KniAniMng.Instance.CurrentAni != "Walk")
            KniWalkAudio.Stop();

        // Runs after IsGround so the vertical camera decision uses this frame's grounded flag.
        CameraFollow();

        //WASD来控制角色移动还有空格键控制角色跃起
        if (Input.GetKeyDown(KeyCode.A))
            PlayerMoveLeft();
        if (Input.GetKeyDown(KeyCode.D))
            PlayerMoveRight();
        // Releasing either key clears isMove; a held virtual button sets it again on the next
        // DirKeyMove.
        if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
            isMove = false; 
        if (Input.GetKeyDown(KeyCode.Space))
            Jump();

        // Runs last, so HP lost this frame to bleeding, a weapon roll or a wall is checked in the
        // same frame.
        KnightDie();

    }

    /// <summary>
    /// 角色状态控制
    /// </summary>
    public void RoleStates()
    {
        #region 角色阵法状态
        // The status blocks all test the single CurrentState, so at most one of them runs per
        // frame. The layer collision ignore is rewritten every frame, so leaving Invincible
        // restores those collisions on the next call.
        if (CurrentState == RoleState.Sleep)
        {
            KniAniMng.Instance.AniConvert("HurtFly");
            SleepTime += Time.deltaTime;
            // At 60 fps about 61 frames pass before the timer exceeds 1; it then restarts at zero
            // and drops the leftover fraction.
            if (SleepTime > 1)
            {
                TipsWnd.Instance.RoleState(gameObject, "睡眠",PlayerDir());
                SleepTime = 0;
            }
        }
        if(CurrentState == RoleState.StreamBlood)
        {
            BloodTime += Time.deltaTime;              
            if (BloodTime > 1)
            {
                // Parented to child index 7, so the player needs at least eight children.
                var bloodEffect = Instantiate(ResSrc.Instance.BattleEfctPre("Effect6"), transform.GetChild(7));
                bloodEffect.transform.localPosition = Vector3.zero;
                bloodEffect.transform.localScale = new Vector3(2, 2, 2);
                TipsWnd.Instance.RoleState(gameObject, "流血",PlayerDir());
                TipsWnd.Instance.HurtValue(gameObject, BloodValue,false);
                // No lower clamp here; KnightDie reacts once HP reaches zero or below.
                currentHP -= BloodValue;
                BloodTime = 0;
            }
        }
        if(CurrentState == RoleState.Fixed)
        {
            isFixed = true;
            isMove = false;
            // A static body ignores gravity and velocity; only the Normal block turns it dynamic
            // again.
            playerRig.bodyType = RigidbodyType2D.Static;
            FixedTime += Time.deltaTime;
            if(FixedTime > 1)
            {
                TipsWnd.Instance.RoleState(gameObject, "禁锢",PlayerDir());
                FixedTime = 0;
            }
        }
        if(CurrentState == RoleState.Electricity)
        {
            KniAniMng.Instance.AniConvert("Hurt");
            ElectricityTime  += Time.deltaTime;
            if (ElectricityTime > 1)
            {
                TipsWnd.Instance.RoleState(gameObject, "麻痹",PlayerDir());
                ElectricityTime = 0;
            }
        }
        //忽略人物和怪物以及人物和怪物的子弹碰撞
        if (CurrentState == RoleState.Invincible)
        {
            Physics2D.IgnoreLayerCollision(9, 12);
            Physics2D.IgnoreLayerCollision(9, 14);
        }
        else
        {
            Physics2D.IgnoreLayerCollision(9, 12, false);
            Physics2D.IgnoreLayerCollision(9, 14, false);
        }
        // 角色正常状态的时候还原可以移动状态
        if(CurrentState == RoleState.Normal)
        {
            isFixed = false;
            playerRig.bodyType = RigidbodyType2D.Dynamic;
        }
        #endregion
    }

    /// <summary>
    /// 检测是否在平台
    /// </summary>
    private void IsGround()
    {
        //左右两条射线
        RaycastHit2D rayHitLeft = Physics2D.Raycast(transform.Find("RayToGroundLeft").position, Vector2.down, 0.06f);
        // Both rays are only 0.06 units long, so the two foot points must sit just above the
        // ground collider. Either ray hitting a Ground, Step or grave tag counts as grounded, and
        // the points are found by child name every frame.
        RaycastHit2D rayHitRight = Physics2D.Raycast(transform.Find("RayToGroundRight").position, Vector2.down, 0.06f);
        bool isLeft, isRight;
        if (rayHitLeft.transform == null)
        {
            isLeft = false;
        }
        else if (rayHitLeft.transform.tag == "Ground" || rayHitLeft.transform.tag == "Step" || rayHitLeft.transform.tag == "grave")
        { 
            isLeft = true; 
        }
        else 
        { 
            isLeft = false; 
        }

        if (rayHitRight.transform == null)
        {
            isRight = false;
        }
        else if (rayHitRight.transform.tag == "Ground" || rayHitRight.transform.tag == "Step" || rayHitRight.transform.tag == "grave")
        {
            isRight = true;
        }
        else
        {
            isRight = false;
        }
        //如果里面有一个射线检测在平台上则判断角色在地面上
        if (isLeft || isRight)
            isGronud = true;
        else 
            isGronud = false;      
    }

    /// <summary>
    /// 判断角色朝向
    /// 同为左右方向标量判断
    /// </summary>
    public float PlayerDir()
    {
        //角色右方向向量与世界右方向向量夹角为0则角色朝右否则角色朝左
        if (Vector3.Angle(transform.right,Vector3.right) ==0)
        { 
            // Turns are always whole 180-degree rotations, so the angle is exactly 0 when facing
            // right; any other orientation reports -1.
            return 1; 
        }        
        else 
        { 
            return -1; 
        }
    }

    /// <summary>
    /// 根据虚拟方向按钮控制角色移动
    /// isClickDirKey 为 -1（左） 0 (移动回中) 1（右）
    /// </summary>
    private void DirKeyMove()
    {
        // Turning and walking are only allowed while the animation is Jump, Idle or Walk. Any
        // other animation clears isMove and isRotate, which also makes the keyboard move calls
        // later in Update do nothing. A button value of 0 leaves isMove unchanged.
        isClickDirKey = BattleWnd.Instance.isClickDirKey();
        //图片位置添加偏移旋转图片匹配方向位置
        if (isClickDirKey != 0)
        {
            if (KniAniMng.Instance.CurrentAni == "Jump" || KniAniMng.Instance.CurrentAni == "Idle"
                || KniAniMng.Instance.CurrentAni == "Walk")
            {
                if(!isFixed)
                    isMove = true;
                isRotate = true;
                if (isClickDirKey == -1)
                    PlayerMoveLeft();
                if (isClickDirKey == 1)
                    PlayerMoveRight();
            }
        }
        if(KniAniMng.Instance.CurrentAni != "Jump" && KniAniMng.Instance.CurrentAni != "Idle" 
            && KniAniMng.Instance.CurrentAni != "Walk") 
        { 
            isMove = false; isRotate = false; 
        } 
        else 
        { 
            isRotate = true; 
        }
    }

    /// <summary>
    /// 控制人物向左移动给虚拟按键函数用函数
    /// </summary>
    public void PlayerMoveLeft()
    {
        // Turns about pivotPoint's up axis only when facing right, so repeated calls don't flip
        // back and forth; the pivot keeps the turn centred on the same point.
        if (isRotate)
        {
            if (PlayerDir() == 1)
            {
                transform.RotateAround(pivotPoint.position, pivotPoint.up, 180);
            }
            if(!isFixed)
                isMove = true;
        }
    }

    /// <summary>
    /// 控制人物向右移动给虚拟按键函数用函数
    /// </summary>
    public void PlayerMoveRight()
    {
        // Mirror of PlayerMoveLeft; the turn happens only when PlayerDir is -1.
        if (isRotate)
        {
            if (PlayerDir() == -1)
            {
                transform.RotateAround(pivotPoint.position, pivotPoint.up, 180);
            }           
            if(!isFixed)                      
                isMove = true;
        }
    }

    /// <summary>
    /// 角色跳跃功能模块
    /// </summary>
    public void Jump()
    {
        // From the ground the count resets to 0, the first press uses DataMsg.JumpSpeed and sets
        // it to 1, a press in the air jumps at 16 and sets it to 2, and later presses do nothing
        // until IsGround sees contact. Horizontal velocity is zeroed, but walking uses Translate,
        // so it continues.
        if (isGronud)
            jumpCount = 0;        

        if(jumpCount == 0)
        {
            AudioSrc.Instance.RoleClip(KniAniAudio, "Jump1");
            playerRig.velocity = new Vector2(0, DataMsg.JumpSpeed);
            jumpCount++;  
            
        }
        else if(jumpCount == 1)
        {
            AudioSrc.Instance.RoleClip(KniAniAudio, "Jump2");
            var jumpEffect = Instantiate(ResSrc.Instance.SkillEffect("JumpEffect"), transform.GetChild(7));
            jumpEffect.transform.localPosition = new Vector3(0,-0.6f,0);
            // Detached so the effect stays where it spawned instead of following the player; it is
            // destroyed after 0.4 s.
            jumpEffect.transform.SetParent(null);
            Destroy(jumpEffect,0.4f);
            playerRig.velocity = new Vector2(0, 16);
            jumpCount++;            
        }
        
    }

    /// <summary>
    /// 角色停止移动
    /// </summary>
    public void PlayerIdle()
    {
        // Public stop that clears isMove; nothing in this class calls it.
        isMove = false;
    }

    /// <summary>
    /// 屏蔽遮罩和摄像机跟随出界
    /// </summary>
    public void CameraFollow()
    { 
        //找特定Tag数组
        var maps = GameObject.FindGameObjectsWithTag("MapCollision");
        // Positions are compared in screen pixels. At 1920 px wide, an edge 700 px from the pivot
        // stops horizontal follow; every edge 1200 px or more away turns it on. With no tagged
        // objects the flag keeps its last value.
        foreach (var item in maps)
        {
            //和边缘Tag坐标做处理计算
            Vector3 pivotScreenPos = Camera.main.WorldToScreenPoint(pivotPoint.position);
            Vector3 edgeScreenPos = Camera.main.WorldToScreenPoint(item.transform.position);
            //还回摄像机距离
            if (Mathf.Abs(pivotScreenPos.x - edgeScreenPos.x) < Screen.width / 2)
            {
                isCameraFollowX = false;
                break;
            }            
            else
                isCameraFollowX = true;
        }
        // While following, a new 1-second tween toward the pivot's x starts each frame.
        if (isCameraFollowX)
            mainCamera.DOMoveX(pivotPoint.position.x, 1f);
        // The vertical target changes only while grounded, so jumps don't move the camera up or
        // down.
        if (isGronud && transform.position.y > 3)
            mainCamera.DOMoveY(transform.position.y - CamYOffset, 0.5f);
        else if (isGronud && transform.position.y <= 3)
            mainCamera.DOMoveY(mainCameraY, 0.5f);
        // The UI camera copies the main camera's x and y each frame and keeps its own z.
        UICamera.position = new Vector3(mainCamera.position.x,mainCamera.position.y,UICamera.position.z);


    }
    
    /// <summary>
    /// 计算普通攻击和技能的暴击
    /// </summary>
    public bool AttackValue()
    {
        // One roll from 0 to 99 feeds both the weapon bonus and the crit check, so a low roll can
        // trigger both. The weapon branches take Attack and crit values from a fresh read (data)
        // but thresholds and SkillValue from the cached propData.
        bool isCritical = false;
        var roll = Random.Range(0, 100);
        PropData data = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
        double atkRate = data.DoubleAtk;
        double doubValue =  data.DoubleValue;
   
        //如果是特殊职业
        if (CurrentWpn.imgNumber == 18 || CurrentWpn.imgNumber == 19 || CurrentWpn.imgNumber == 29
            || CurrentWpn.imgNumber == 30 || CurrentWpn.imgNumber == 31 || CurrentWpn.imgNumber == 33
            || CurrentWpn.imgNumber == 34)
        {
            switch (CurrentWpn.imgNumber)
            {
                case 18: //包打听
                    //魔法值满时造成4倍攻击
                    if (currentMP == propData.MP)
                    {
                        currentAttack = data.Attack * 4;
                    }
                    else 
                        currentAttack = data.Attack;
                    break;
                    
                case 19: //全自动模式（加速器、职机人）
                    // Rolls 0 to 39 pass, so 40 of the 100 values double the attack.
                    if (roll >= 0 && roll < 40)
                    {                        
                        currentAttack = data.Attack * 2;
                    }
                    else
                        currentAttack =  data.Attack;
                    break;

                case 29://范杰克船长
                    // MindPlane 9 makes rolls 0 to 9 pass, so 10 of the 100 values triple the
                    // attack.
                    if (roll >= 0 && roll < propData.MindPlane+1)
                    {
                        currentAttack = data.Attack * 3;
                    }
                    else
                        currentAttack = data.Attack;
                    break;

                case 30:// 致命一击（穿透）
                    // On success the crit rate and crit bonus also rise by 0.5 for this call only:
                    // DoubleAtk 0.1 becomes 0.6.
                    if (roll >= 0 && roll < propData.ArmorPlane+1)
                    {
                        currentAttack = (int)(data.Attack * 1.5f);
                        atkRate = data.DoubleAtk + 0.5;
                        doubValue = data.DoubleValue + 0.5;
                    }
                    else
                    {
                        currentAttack = data.Attack;
                        atkRate = data.DoubleAtk;
                        doubValue = data.DoubleValue;
                    }
                    break;

                case 31: // 狂暴
                    // Compares live HP with half the stored maximum: a 1000 maximum doubles the
                    // attack at 500 HP or less.
                    if(currentHP <= propData.HP * 0.5f)
                    {
                        currentAttack = (int)(data.Attack * 2f);
                    }
                    else
                        currentAttack = data.Attack;
                    break;
                case 33://破铁锤 50% 增加 150%伤害 50%自身掉血
                    if (roll >= 0 && roll < 50)
                    {
                        currentAttack = (int)(data.Attack * 2.5f);
                    }
                    else
                    {
                        currentAttack = data.Attack;
                        // The other half of the rolls costs 300 HP; KnightDie acts if that takes
                        // HP to zero or below.
                        currentHP -= 300;
                    }
                    break;
                case 34:  //咸鱼杀手，如果魔法专注值大于平均值则造成百分之80%的攻击否则正常攻击
                    // The max-MP halving is integer division: 101 MP gives 50, so 51 current MP
                    // already qualifies.
                    if (currentMP > propData.MP / 2)
                    {
                        currentAttack = (int)(data.Attack * 1.8f);
                    }
                    else
                        currentAttack = data.Attack;
                    break;
                case 32:
                    
                    break;
            }            

            ///让伤害值到达暴击率的时候 * 2   + 暴击额外增加
            if (roll >= 0 && roll <= (int)(atkRate * 100) )
            {
                // The test uses <= against (int)(atkRate * 100), so a rate of 0.25 lets rolls 0
                // through 25 pass. Attack 100 with DoubleValue 0.5 gives (100 * 2) * 1.5 = 300,
                // and SkillValue 0.2 then makes currentSklAtk 360.
                currentAttack = (int)((currentAttack * 2) * (doubValue + 1));
                currentSklAtk = (int)(currentAttack * (propData.SkillValue + 1));
                isCritical = true;
            }
            else
                currentSklAtk =(int)(currentAttack * (propData.SkillValue + 1));
            return isCritical;
        }
        else
        {
            ///让伤害值到达暴击率的时候 * 2   + 暴击额外增加
            if (roll >= 0 && roll <= (int)(propData.DoubleAtk * 100))
            {
                // Same crit formula for other weapons, fed only from the cached propData.
                currentAttack = (int)((propData.Attack * 2) * (propData.DoubleValue + 1));
                currentSklAtk = (int)(currentAttack * (propData.SkillValue + 1));
                isCritical = true;
            }
            else
            {
                // Without a crit both values come straight from the base Attack, the skill value
                // scaled by SkillValue + 1.
                currentAttack = propData.Attack;
                currentSklAtk = (int)(propData.Attack * (propData.SkillValue + 1));
            }                
            return isCritical;
        }             
    }

    /// <summary>
    /// 主角死亡
    /// </summary>
    public void KnightDie()
    {
        // Runs every frame. The Die animation is requested on every frame HP is at or below zero,
        // but the isDie latch starts the sound, knockback, defeat screen timer and task call only
        // once.
        if (currentHP <= 0)
        {
            KniAniMng.Instance.AniConvert("Die");
            if (!isDie)
            {
                AudioSrc.Instance.RoleClip(KniAniAudio, "KniDie");
                // Knocked back away from the facing: facing right gives (-3, 8).
                playerRig.velocity = new Vector2(PlayerDir() * -3, 8);
                TimeTool.Instance.AddTimeTask(1.8f, () => 
                {
                    BattleUISys.Instance.OpenBattleEnd();
                    BattleEndWnd.Instance.WinPanel.SetActive(false);
                    BattleEndWnd.Instance.LoserPanel.SetActive(true);
                    AudioSrc.Instance.UIPlayAudio("GameLose");
                    // A zero timeScale stops scaled time once the defeat panel is shown.
                    Time.timeScale = 0;
                });
                TaskWnd.Instance.DieTaskTen();
                isDie = true;
            }
        }
    }

    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter2D(Collision2D collision)
    {       
        // Each tag check runs in turn on the same contact. The hp, mp and wooden branches re-read
        // propData, which also replaces the stats AttackValue uses.
        if (collision.transform.tag == "101")
        {
            // GetPackObj's result decides the outcome: the object is destroyed only when it
            // returns true; otherwise it stays and a delayed tip is queued.
            if (MainCityUISys.Instance.GetPackObj(101, 1))
            {
                AudioSrc.Instance.UIPlayAudio("GetCoin");
                Destroy(collision.gameObject);
            }                
            else
            {
                TimeTool.Instance.AddTimeTask(2, () => { TipsWnd.Instance.Tips("背包已满，无法拾取"); },1.5f, 2);
            }                                  
        }
        if (collision.transform.tag == "103")
        {
            
            if (MainCityUISys.Instance.GetPackObj(103, 1))
            {
                AudioSrc.Instance.UIPlayAudio("GetCoin");
                Destroy(collision.gameObject);
            }                
            else
            {
                TimeTool.Instance.AddTimeTask(2, () => { TipsWnd.Instance.Tips("背包已满，无法拾取"); },1.5f, 2);
            }
        }
        if (collision.transform.tag == "hp")
        {
            AudioSrc.Instance.UIPlayAudio("GetCoin");
            Destroy(collision.gameObject);
            propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
            // Heals 30% of the stored maximum, capped: max 1000 and current 800 give 1100, clamped
            // to 1000.
            currentHP += (int)(propData.HP * 0.3f);
            if(currentHP >= propData.HP)            
                currentHP = propData.HP;            
        }
        if (collision.transform.tag == "mp")
        {
            AudioSrc.Instance.UIPlayAudio("GetCoin");
            Destroy(collision.gameObject);
            propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
            currentMP += (int)(propData.MP * 0.3f);
            if (currentMP >= propData.MP)
                currentMP = propData.MP;
        }
        //墙柱反弹
        if(collision.transform.tag == "wooden")
        {
            // The return ends the whole handler, which is harmless here because this is the last
            // check.
            if (CurrentState == RoleState.Invincible)
                return;
            AudioSrc.Instance.RoleClip(KniAniAudio, "KniHurt");

            propData = analysisJson.ReadJson<PropData>(DataPath.PropertyJs);
            // Costs 5% of the stored maximum, 50 for a 1000 maximum; the velocity below pushes the
            // player up and away from the facing.
            currentHP -= (int)(propData.HP*0.05f);
            TipsWnd.Instance.HurtValue(gameObject, (int)(propData.HP * 0.05f), false);
            var effect = Instantiate(ResSrc.Instance.BattleEfctPre("MonAtkEfect"), transform);
            effect.transform.localPosition = new Vector3(0,0,0);
            effect.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
            KniAniMng.Instance.AniConvert("HurtFly");
            GetComponent<Rigidbody2D>().velocity = new Vector2(-3 * PlayerDir(), 15);
        }


    }
    /// <summary>
    /// 宝箱
    /// 触发碰撞吸取
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // hp, mp and 103 trigger objects go through SceneObjOne; once they become solid, touching
        // them again goes through OnCollisionEnter2D's pickup branches.
        if(collision.transform.tag == "hp")
        {
            SceneObjOne(collision);
        }
        if (collision.transform.tag == "mp")
        {
            SceneObjOne(collision);
        }
        if (collision.transform.tag == "103")
        {
            SceneObjOne(collision);
        }
    }
    
    /// <summary>
    /// 场景效果
    /// </summary>
    /// <param name="collision"></param>
    public void SceneObjOne(Collider2D collision)
    {
        // The collider is disabled at once so the trigger fires only once per object. After 1 s it
        // returns as a solid collider with a rotation-locked Rigidbody2D, so the object falls
        // under gravity.
        AudioSrc.Instance.UIPlayAudio("TriggerObj");
        var sceneObj = collision.gameObject;
        var getEffect = Instantiate(ResSrc.Instance.BattleEfctPre("GetSceneObj"), collision.transform);
        getEffect.transform.localPosition = Vector3.zero;
        //显示被碰撞块的渲染器并关闭碰撞器
        collision.transform.GetComponent<SpriteRenderer>().enabled = true;
        collision.transform.GetComponent<BoxCollider2D>().enabled = false;
        //一秒后变成可碰撞并受重力下落的物体
        TimeTool.Instance.AddTimeTask(1f, () =>
        {
            sceneObj.transform.GetComponent<BoxCollider2D>().enabled = true;
            sceneObj.transform.GetComponent<BoxCollider2D>().isTrigger = false;
            sceneObj.AddComponent<Rigidbody2D>();
            sceneObj.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        });
    }
}
