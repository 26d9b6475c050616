/*
 * Holds the game's shared constants and plain data classes: quality colours, scene names,
 * animation, effect and audio key strings, save-file and resource paths, and the stat, weapon,
 * skill, task and pack records. Weapon rolling and stat derivation meet here. WpnData.GetRealAtk
 * rolls a weapon's damage and quality label, and GetPropValue fills its three ExtraProp slots
 * through PropKind as "colour*name*value" strings. PropData.UpdateAtk later parses those strings
 * in PropBar, adds the per-image bonus in UniqueAttack and turns the totals into Attack, HP, MP
 * and Defence. DataMsg.AdsName is a settable static that MyAds reads when a rewarded video
 * completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DataMsg  {

    //品质颜色
    public static Color White = new Color(1,1,1);
    public static Color Pink = new Color(0.9f, 0.1f, 0.55f);
    public static Color Yellow = new Color(0.95f, 0.87f, 0.05f);
    public static Color Red = new Color(0.9f, 0.05f, 0.08f);
    public static Color Blue = new Color(0.04f, 0.45f, 0.65f);
    public static Color Cyan = new Color(0.3f, 0.83f, 0.25f);

    public const string LevelLockName= "button_lock";
    //场景名称
    public const string GameSceneName= "PlayGameScene";
    public const string MainSceneName= "MainScene";
    /// <summary>
    /// Null until some caller sets it; MyAds.PlayComplete compares it with "StoreWnd" and
    /// "BattleEndWnd" and does nothing for any other value, null included.
    /// </summary>
    public static string AdsName = null;
    public const float MoveSpeed = 3f;
    public const float JumpSpeed = 20f;
    //Cvt枚举
    public const string Condition = "ConditionCvt";
    public const string IdleOrWalk = "IdleOrWalk";
    public const string CurrentBattleScene= "CurrentBattleScene";

    #region  UI字典key
    public const string BattleWnd = "BattleWnd";
    public const string BattleEndWnd = "BattleEndWnd";
    #endregion
    
    #region 怪物状态
    public const string Birth = "Birth";
    public const string Mon1 = "Mon1";
    public const string Mon2 = "Mon2";
    public const string Mon3 = "Mon3";
    public const string Mon4 = "Mon4";
    public const string Mon5 = "Mon5";
    public const string Mon6 = "Mon6";
    public const string Mon7 = "Mon7";
    public const string Mon8 = "Mon8";
    public const string Mon9 = "Mon9";
    public const string Mon10 = "Mon10";
    #endregion

    #region 动作字符串

    public const string MonHurt = "Hurt";
    public const string MonDie = "Die";
    public const string MonHurtFly = "HurtFly";
    public const string MonWalk = "Walk";
    public const string MonIdle = "Idle";
    public const string MonAttack1 = "Attack1";
    public const string MonAttack2 = "Attack2";
    public const string MonAttack3 = "Attack3";


    public const string KniAttack1 = "Attack1";
    public const string KniAttack2 = "Attack2";
    public const string KniAttack3 = "Attack3";
    public const string KniDie = "Die";
    public const string KniDownAttack = "DwonAttak";
    public const string KniHurt = "Hurt";
    public const string KniHurtFly = "HurtFly";
    public const string KniIdle = "Idle";
    public const string KniJump = "Jump";

    public const string KniSkill1 = "Skill1";
    public const string KniSkill2 = "Skill2";
    public const string KniSkill3 = "Skill3";
    public const string KniSkill4 = "Skill4";
    public const string KniSkill5 = "Skill5";
    public const string KniSkill6 = "Skill6";
    public const string KniSkill7 = "Skill7";
    public const string KniSkill8 = "Skill8";
    public const string KniWalk = "Walk";
    #endregion

    #region  特效字符串

    public const string KniAtk1Eff = "AttackEffect1";
    public const string KniAtk2Eff = "AttackEffect2";
    public const string KniAtk3Eff = "AttackEffect3";

    //下劈
    public const string KniDwAtkEff = "DownAttack";

    public const string KniSkl1Eff = "SkillEffect1";

    public const string KniSkl2_1Eff = "SkillEffect2_1";
    public const string KniSkl2_2Eff = "SkillEffect2_2";

    public const string KniSkl3Eff = "SkillEffect3";

    public const string KniSkl4_1Eff = "SkillEffect4_1";
    public const string KniSkl4_2Eff = "SkillEffect4_2";

    public const string KniSkl5Eff = "SkillEffect5";
    public const string KniSkl6Eff = "SkillEffect6";

    public const string KniSkl7Eff = "SkillEffect7";

    public const string KniSkl8Eff = "SkillEffect8";


    public const string KniJumpEffect = "JumpEffect";

    #endregion

    #region 音效字符串
    public const string MainCityClip = "MainCity";
    public const string MonsterClip="Monster";
    public const string BossClip = "Boss";
    public const string ClickClip= "Click";
    public const string MenuCancelClip= "MenuCancel";
    public const string GetAwardClip="GetAward";
    public const string MoveWpnClip= "MoveWpn";
    public const string ErrorTipsClip= "ErrorTips";
    public const string ChangeClip= "Change";
    public const string KnirunningClip= "Knirunning";
    public const string PropConfirmClip= "PropComfrim";
    public const string OpenBoxClip = "OpenBox";
    #endregion


    //随机值
    public static string[] RoleTips = {
        "特效不够，文字来凑",
        "你说，人生的捷径是什么，看广告啊",
        "眼泪打湿了我的纸尿裤",
        "我发现啊，咋七兄弟两桌麻将三缺一啊",
        "道士十五狗，全区横着走",
        "同九义，何汝秀",
        "不能动的敌人，才是最好的敌人",
        "君问归期未有期，最爱新疆大盘鸡",
        "从前马很慢，书信很远，一生只够爱一个，但是能纳很多妾",
        "咱兄弟七个不能学隔壁的葫芦娃，救爷爷时一个一个送",
        "我们不熟，不过你可以拿钱跟我套近乎",
        "放假以后，我哥就没有了音讯，我的感觉就像丢了我家的猪一样",
        "万事开头难，然后中间难，最后结尾难",
        "你的意中人是个盖世猴子，有一天他会两段位移，越塔大招来取你狗命",
        "一路上有你，苦一点也愿意，苦多了就算了",
        "凡是能用钱解决的问题我都解决不了，因为穷",
        "我是一块砖，哪里需要哪里搬",
        "我是喜羊羊，青草草原我最狂",
        "操作不下饭，必能登顶，夺冠",
        "我没有哭，我只是眼里进板砖了",
        "QQ秀都没有我秀",
        "你人又不聪明，还学人家秃顶",
        "懵逼树上蒙蔽果，懵逼树下懵逼人",
        "我拿什么整死你，我的爱人",
        "手拿菜刀砍电线，一路火花带闪电"
        }; 
}
public class DataPath
{
    /// <summary>
    /// Each path is built once, when DataPath is first used, by appending a fixed file name to
    /// Unity's per-device persistent data folder.
    /// </summary>
    public static string ReadWpnCfgPath = Application.persistentDataPath+"/WpnConfig.json";
    public static string ReadSkillCfgPath = Application.persistentDataPath + "/SkillConfig.json";
    public static string SvPckWpnJs = Application.persistentDataPath + "/PackJosn.json";
    public static string PropertyJs = Application.persistentDataPath + "/Property.json";
    public static string TaskJs = Application.persistentDataPath + "/TaskJson.json";

    /// <summary>
    /// The escaped backslashes give single backslashes in the strings. Prefixes that end in a
    /// separator expect a name appended; KnightPre has no trailing separator.
    /// </summary>
    public const string BattleScenePre = "ResPrefabs\\BattlePrefs\\BattleScenes\\";
    public const string KnightPre = "ResPrefabs\\Knight";
    public const string SkillEffPre = "ResSkills\\SkillEffect\\";
    public const string MonsterPre = "ResPrefabs\\BattlePrefs\\MonsterPre\\";
    public const string BattleUIPre = "ResPrefabs\\BattlePrefs\\BattleUIWnd\\";
    public const string PackImg = "ResImage\\UI\\Packsack\\";
    public const string UIpre = "ResPrefabs\\UIPre\\";
    public const string LevelImg = "ResImage\\UI\\Select\\";
    public const string Fallpre= "ResPrefabs\\BattlePrefs\\FallObjPre\\";
    public const string BattleEfctpre= "ResPrefabs\\BattlePrefs\\AttackEffct\\";
    public const string BattleWpnImg= "ResWeapon\\";
    public const string MonsterImg = "ResPrefabs\\BattlePrefs\\MonsterImg\\";
    public const string AudioClip = "Audio\\";

}
/// <summary>
/// Player stats: the Self fields hold base values, and the Plane fields hold the totals that
/// UpdateAtk derives from them plus the equipped weapon.
/// </summary>
public class PropData {
    public int Talent;
    //静态显示力量
    public int StrengthPlane;
    //静态显示体力
    public int PowerPlane;

    public int MindPlane;

    public int ArmorPlane;

    //静态遮蔽力量
    public int StrengthSelf;

    //静态遮蔽体力
    public int PowerSelf;

    public int MindSelf;

    public int ArmorSelf;
    //攻击力
    public int Attack;
    //生命值
    public int HP;
    //魔法值
    public int MP;

    //防御力
    public double Defence;

    public double MoveSpeed;

    /// <summary>
    /// Forty experience thresholds; GetLvExp writes all 40 entries, so valid indexes are 0..39.
    /// </summary>
    public int[] LvEXP=new int[40];

    /// <summary>
    /// Percent stats are stored as fractions, not percents: PropBar adds 0.25 for a "25%" entry.
    /// </summary>
    public double DoubleAtk;
    //暴击伤害
    public double DoubleValue;

    public double Dodge;

    public double SkillValue;

    //宝箱间隔
    public uint ClickBoxTime;


    //当前副本等级
    public int GameLevel;
    public int Money;
    public int CurrentEXP;
    public int Lv;
    //装备栏
    public int CurrentWearWpn;
    public bool IsTriggerEffect;


    /// <summary>
    /// Recomputes every derived stat from scratch for the given weapon. Attack restarts at
    /// realAtkValue, the Plane stats at their Self values and the percent stats at zero, so calling
    /// it again, or with another weapon, does not stack earlier bonuses.
    /// </summary>
    public void UpdateAtk(WpnData wpnData)
    {
        //攻击力
        Attack = wpnData.realAtkValue;

        //力量
        //穿戴力量
        StrengthPlane = StrengthSelf;
        PowerPlane = PowerSelf;

        MindPlane = MindSelf;

        ArmorPlane = ArmorSelf;
        //附加属性
        //移动加速度
        MoveSpeed = 0;

        //暴击几率
        DoubleAtk = 0;

        //暴伤
        DoubleValue = 0;

        //闪避
        Dodge = 0;


        SkillValue = 0;

        // PropBar must run after the resets above, because it adds onto them.
        PropBar(wpnData);

        // UniqueAttack comes after PropBar because some of its cases read totals PropBar built
        // (StrengthPlane, PowerPlane, DoubleAtk). The strength multiplier applied next uses the
        // final StrengthPlane: with Attack 100 and StrengthPlane 20 it gives 100*(20+20)/20 = 200,
        // truncated to int, while StrengthPlane 0 leaves Attack unchanged.
        UniqueAttack(wpnData);

        //力量加成
        Attack =(int)( Attack*(StrengthPlane+20)/20d);
        
        //体力加成
        HP =PowerPlane*300;
        //精神
        MP = MindPlane*50;

        // Armour gives diminishing reduction: 10 armour yields 10/20 = 0.5, 30 yields 0.75 and 0
        // yields 0, and non-negative armour stays below 1. HP just above is 300 per PowerPlane
        // point and MP is 50 per MindPlane point.
        Defence= (double)ArmorPlane/(ArmorPlane+10);

    }
    //遍历属性
    public void PropBar(WpnData wpnData)
    {
        // Each entry must be non-null with at least three '*'-separated parts, or the Split or
        // indexing throws. Names not listed below are ignored, and repeated names add up.
        for (int i = 0; i < wpnData.ExtraProp.Length; i++)
        {
            string[] parts = wpnData.ExtraProp[i].Split('*');
            // parts[1] is the property name and parts[2] its value; parts[0], the colour tier, is
            // not read here.
            switch (parts[1])
            {
                case "武器攻击力":
                    // Flat values go through int.Parse, so they must be whole numbers with no '%'.
                    Attack += int.Parse(parts[2]);
                    break;
                case "力量":
                    StrengthPlane += int.Parse(parts[2]);
                    break;
                case "体力":
                    PowerPlane += int.Parse(parts[2]);
                    break;
                case "精神":
                    MindPlane += int.Parse(parts[2]);
                    break;
                case "护甲":
                    ArmorPlane += int.Parse(parts[2]);
                    break;
                case "暴击率":
                    // Percent entries drop the '%' and divide by 100: "20%" adds 0.2.
                    DoubleAtk += double.Parse(parts[2].Replace("%", string.Empty)) / 100.0;
                    break;
                case "暴击伤害":
                    DoubleValue += double.Parse(parts[2].Replace("%", string.Empty)) / 100.0;
                    break;
                case "移动速度":
                    MoveSpeed += double.Parse(parts[2].Replace("%", string.Empty)) / 100.0;
                    break;
                case "闪避":
                    Dodge += double.Parse(parts[2].Replace("%", string.Empty)) / 100.0;
                    break;
                case "技能伤害":
                    SkillValue += double.Parse(parts[2].Replace("%", string.Empty)) / 100.0;
                    break;
                default:
                    break;
            }
        }
    }
    //独特属性
    public void UniqueAttack(WpnData wpnData)
    {
        // Keyed on the weapon's image number. Numbers without a case, and 4 to 7, change nothing.
        // Multipliers truncate to int: case 9 turns Attack 101 into (int)131.3 = 131.
        switch (wpnData.imgNumber)
        {
            case 1:
                StrengthPlane += 10;
                break;
            case 2:
                Attack = (int)(Attack * 1.2f);
                break;
            case 3:
                Attack = (int)(Attack * 1.2f);
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                DoubleValue += 0.3;
                break;
            case 9:
                Attack = (int)(Attack * 1.3f);
                break;
            case 10:
                StrengthPlane += 5;
                PowerPlane += 5;
                MindPlane += 5;
                ArmorPlane += 5;
                break;
            case 20:
                SkillValue += 0.6;
                break;
            case 27:
                // Scales with strength: StrengthPlane 50 gives a factor of 0.8*50/100+1 = 1.4.
                Attack = (int)(Attack * (0.8 * StrengthPlane / 100 + 1));
                break;
            case 28:
                // Adds 70% of the crit chance to crit damage, so DoubleAtk 0.2 adds 0.14.
                DoubleValue += DoubleAtk * 0.7;
                break;
            case 32:
                Attack = (int)(Attack * 1.5f);
                break;
            case 35:
                // Bands by PowerPlane: 90..119 doubles Attack, 120..149 triples it, 150 and up
                // multiplies it by 4.5, and below 90 leaves it as is.
                if (PowerPlane >= 90 && PowerPlane < 120)
                {
                    Attack = Attack * 2;
                }
                else if (PowerPlane >= 120 && PowerPlane < 150)
                {
                    Attack = Attack * 3;
                }
                else if (PowerPlane >= 150)
                {
                    Attack = (int)(Attack * 4.5f);
                }
                break;
            case 44:
                Attack = (int)(Attack * 1.8f);
                break;
            default:
                break;
        }
    }

    //经验获取
    private void GetLvExp()
    {
        LvEXP[0] = 1000;
        LvEXP[1] = 1500;
        LvEXP[2] = 2000;
        LvEXP[3] = 2500;
        LvEXP[4] = 3000;
        LvEXP[5] = 3500;
        LvEXP[6] = 4000;
        LvEXP[7] = 4500;
        LvEXP[8] = 5000;
        LvEXP[9] = 6000;
        LvEXP[10] = 7000;
        LvEXP[11] = 8000;
        LvEXP[12] = 9000;
        LvEXP[13] = 10000;
        LvEXP[14] = 11000;
        LvEXP[15] = 12000;
        LvEXP[16] = 13000;
        LvEXP[17] = 14000;
        LvEXP[18] = 15000;
        LvEXP[19] = 18000;
        LvEXP[20] = 21000;
        LvEXP[21] = 24000;
        LvEXP[22] = 27000;
        LvEXP[23] = 30000;
        LvEXP[24] = 33000;
        LvEXP[25] = 36000;
        LvEXP[26] = 39000;
        LvEXP[27] = 42000;
        LvEXP[28] = 45000;
        LvEXP[29] = 51000;
        LvEXP[30] = 57000;
        LvEXP[31] = 63000;
        LvEXP[32] = 69000;
        LvEXP[33] = 75000;
        LvEXP[34] = 81000;
        LvEXP[35] = 87000;
        LvEXP[36] = 93000;
        LvEXP[37] = 99000;
        LvEXP[38] = 110000;
        LvEXP[39] = 130000;

        //经验衰减
        for (int i = 0; i < 40; i++)
        {
            // Each threshold is lowered by 13 times its index: entry 1 becomes 1500-13 = 1487 and
            // entry 39 becomes 130000-507 = 129493.
            LvEXP[i] = LvEXP[i] - (i * 13);
        }
    }
}

public class SkillData {
    public int SkillNumber;
    public string SkillNameTxt;
    public string StudyLvTxt;
    public string CDTxt;
    //消耗魔法
    public int expendMpTxt;
    public string sklMsgTxt;
    public double AttackValue;
}

public class TaskData {
    public int TaskNumber;

    //任务头
    public string TaskHead;

    public int AwardImg;

    public string AwardCtent;
    public string AwardMsg;
    public string AwardState;



    public int TaskTotal;
    public int TaskProgress;

}
/// <summary>
/// One generated weapon; its ExtraProp strings are written by PropKind and parsed by
/// PropData.PropBar.
/// </summary>
public class WpnData
{
    public string wpnKind;
    public string wpnName;
    public string wpnContent;


    //武器等级与伤害
    public int Lv;
    public int maxAtkValue;
    public int realAtkValue;




    public string wpnQuality;
    public string wpnIntroduce;

    /// <summary>
    /// Exactly three slots; GetPropValue loops over indexes 0..2, and entries stay null until it
    /// runs.
    /// </summary>
    public string[] ExtraProp = new string[3];

    public int imgNumber;
    /// <summary>
    /// wpnProp sets the top of each property range and the size of red bonuses; PropProb sets the
    /// bottom. Both are fractions of each kind's maxValue.
    /// </summary>
    public double wpnProp;
    //装备エ可能性
    public int QualityProb;
    public double PropProb;
    public int StoneCount;

    //是否可以进行属性触发
    public bool IsTriggerEffect;

    //出售价格
    public int SellPrice;
    public int SlotNumber;

    /// <summary>
    /// Rolls realAtkValue and sets wpnQuality to "colour*tier(percent)". Only Lv 1, 10, 20, 30 and
    /// 40 choose a divisor for the percent: 50, 100, 150, 200 and 250.
    /// </summary>
    public void GetRealAtk()
    {
        //计算副本加成倍数
        int LvUpProb=0;
        switch (Lv)
        {
            case 1:
                LvUpProb =50;
                break;
            case 10:
                LvUpProb=100;
                break;
            case 20:
                LvUpProb=150;
                break;
            case 30:
                LvUpProb=200;
                break;
            case 40:
                LvUpProb=250;
                break;
        }

        //武器伤害
        realAtkValue = UnityEngine.Random.Range(maxAtkValue- QualityProb, maxAtkValue );
        int isRed = UnityEngine.Random.Range(0, 100);//随机是否生成红色品质

        //质量预估
        int QualityCmpr=(int)((realAtkValue * 1d / LvUpProb) * 100);
        // The percent is the roll over the level divisor, truncated: Lv 10 and a roll of 85 give
        // 85 and the pink middle tier. Up to 70 is white, 71..90 pink and 91..99 yellow. A percent
        // of 100 or more matches no branch and leaves wpnQuality as it was.
        if (QualityCmpr<=70)
        {
            wpnQuality = "白色*下级("+ QualityCmpr+"%)";
        }
        else if (70 < QualityCmpr && QualityCmpr <= 90)
        {
            wpnQuality = "粉色*中级("+ QualityCmpr+"%)";
        }
        else if (90 < QualityCmpr && QualityCmpr < 100)
        {
            wpnQuality = "黄色*上级("+ QualityCmpr+"%)";
        }
        //执行红色品质判断
        if (isRed == 99)
        {
            // A 1-in-100 chance (only 99 out of 0..99) that overrides any tier: damage becomes
            // maxAtkValue plus 50*wpnProp, so wpnProp 1.5 adds 75.
            wpnQuality = "红色*顶级(100%)";
            realAtkValue = maxAtkValue + (int)(50 * wpnProp);
        }
    }

    /// <summary>
    /// Fills all three ExtraProp slots, each with a kind picked uniformly from ten (Range 0..9), so
    /// two slots can share a kind and PropBar then sums them. isPropChange is passed on to
    /// PropKind, where false forces slot 0 to the red tier.
    /// </summary>
    public void GetPropValue(bool isPropChange =false)
    {
        for (int i = 0; i < 3; i++)
        {

            //random值用于随机获得了属性的类型
            int random = UnityEngine.Random.Range(0, 10);
            switch (random)
            {
                case 0:
                    PropKind(i, "武器攻击力", 60, 40,isPropChange);
                    break;
                case 1:
                    PropKind(i, "暴击率", 30, 20, isPropChange);
                    // Percent kinds get a trailing '%', which PropBar strips before parsing.
                    ExtraProp[i] += "%";
                    break;
                case 2:
                    PropKind(i, "力量", 20, 10, isPropChange);
                    break;
                case 3:
                    PropKind(i, "体力", 20, 10, isPropChange);
                    break;
                case 4:
                    PropKind(i, "精神", 20, 10, isPropChange);
                    break;
                case 5:
                    PropKind(i, "护甲", 20, 10, isPropChange);
                    break;
                case 6:

                    PropKind(i, "闪避", 15, 5,isPropChange);
                    ExtraProp[i] += "%";
                    break;
                case 7:
                    PropKind(i, "暴击伤害", 30, 20,isPropChange);
                    ExtraProp[i] += "%";
                    break;
                case 8:

                    PropKind(i, "移动速度", 20, 10,isPropChange);
                    ExtraProp[i] += "%";
                    break;
                case 9:

                    PropKind(i, "技能伤害", 30, 20,isPropChange);
                    ExtraProp[i] += "%";
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Writes slot i as "colour*kind*value". Min and Max are maxValue scaled by PropProb and
    /// wpnProp and truncated; maxValue 20, PropProb 0.5 and wpnProp 1 give Min 10, Max 20 and Value
    /// 10..19.
    /// </summary>
    public void PropKind(int i, string propKind, int maxValue, int extraValue,bool isPropChange)
    {

        int Min = (int)(maxValue * PropProb);
        int Max = (int)(maxValue * wpnProp);
        int Value = UnityEngine.Random.Range(Min, Max);
        int IsRed = UnityEngine.Random.Range(0, 100);

        if (propKind == "武器攻击力")
        {
            // Replaces the first roll with one in thirds, so the value is a multiple of 3: Min 30
            // and Max 60 give Range(10, 20) times 3, that is 30..57.
            Value = UnityEngine.Random.Range(Min / 3, Max / 3) * 3;
        }

        // Tiers compare against Max: with Max 20, up to 14 is white, 15..18 pink and 19 yellow. A
        // Value equal to Max, possible only when Min equals Max, matches no branch and leaves the
        // slot as it was unless the red rule below applies.
        if (Value <= Max * 0.7f)
        {
            ExtraProp[i] = "白色*"+propKind +"*"+Value.ToString();
        }
        else if (Max * 0.7f < Value && Value <= Max * 0.9f)
        {
            ExtraProp[i] = "粉色*"+ propKind + "*"+Value.ToString();
        }
        else if (Max * 0.9f < Value && Value < Max)
        {
            ExtraProp[i] = "黄色*"+propKind + "*" + Value.ToString();
        }

        // Red comes from a 3-in-100 roll (97..99), or always for slot 0 when isPropChange is
        // false. The value then exceeds Max by extraValue*wpnProp, for example 20 + 10*1 = 30.
        if (IsRed >= 97 || (i == 0 && !isPropChange))
        {
            Value = Max + (int)(extraValue * wpnProp);
            ExtraProp[i] = "红色*" + propKind + "*" + Value.ToString();
        }
    }
}
public class PackData
{
    /// <summary>
    /// Thirty-two slots, all null until filled.
    /// </summary>
    public WpnData[] packWpnAry = new WpnData[32];
}
