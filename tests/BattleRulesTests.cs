/*
 * Battle rules are checked by starting a real level through the BattleTests helpers and then
 * driving game components directly. The tests set the animator clip, call AniConvert,
 * HitTheTarget, UpdateKniEXP and UpdateMonsterHP, or spawn monsters. They then read component
 * state, the saved JSON files and the battle window. Each test first rebuilds the game with Battle
 * or StartWith, so no state carries over from one test to the next. Spawn and Play both step two
 * frames before anything is read, which gives new objects and animator changes time to be picked
 * up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;
using static TestGame;

/// <summary>The rules the battle jobs rest on, run inside a real level.</summary>
public class BattleRulesTests
{
    /// <summary>
    /// Prefix for the battle window's children under the canvas; every UI lookup below appends a
    /// child path to it.
    /// </summary>
    const string Wnd = "GameRoot/Canvas/BattleWnd(Clone)/";

    /// <summary>
    /// A null edit is replaced by one that does nothing, so StartWith always has a delegate to
    /// apply to the saved PropData before the level is entered.
    /// </summary>
    static void Battle(System.Action<PropData> edit = null)
    {
        BattleTests.StartWith(edit ?? (p => { }));
        BattleTests.EnterLevel();
    }
    static GameObject Knight { get { return BattleTests.Knight; } }
    static PlayerControl Pc { get { return BattleTests.Pc; } }

    /// <summary>
    /// Sets the animator's ConditionCvt integer to a clip number, then steps two frames before the
    /// caller reads CurrentAni. For example, the knight test expects 3 to show Attack1.
    /// </summary>
    static void Play(AniMngRoot ani, int clip)
    {
        ani.Ani.SetInteger("ConditionCvt", clip);
        Engine.Step(2);
    }
    static GameObject Spawn(string mon, string tag, int hp, float x)
    {
        // The monster is placed one unit above World.GroundTop and given the tag, HP and level
        // that the test passes, rather than those of its prefab.
        GameObject m = Object.Instantiate(Resources.Load<GameObject>(DataPath.MonsterPre + mon), new Vector3(x, World.GroundTop + 1, 0), Quaternion.identity);
        m.tag = tag;
        m.GetComponent<MonsterConRoot>().HP = hp;
        m.GetComponent<MonsterConRoot>().Lv = 1;
        Engine.Step(2);
        return m;
    }

    [Fact]
    public void KnightAnimationBreakRules()
    {
        // Each AniConvert result says whether the requested clip was taken. While Attack1 plays,
        // Hurt may break in but Jump may not. Clip 7 refuses both Attack1 and Hurt. Clip 14
        // refuses Idle but takes HurtFly. Clip 0 takes Skill3.
        Battle();
        KniAniMng k = KniAniMng.Instance;
        Play(k, 3);
        Assert.Equal("Attack1", k.CurrentAni);
        Assert.False(k.AniConvert("Jump"));
        Assert.True(k.AniConvert("Hurt"));
        Play(k, 7);
        Assert.False(k.AniConvert("Attack1"));
        Assert.False(k.AniConvert("Hurt"));
        Play(k, 14);
        Assert.False(k.AniConvert("Idle"));
        Assert.True(k.AniConvert("HurtFly"));
        Play(k, 0);
        Assert.True(k.AniConvert("Skill3"));
    }

    [Fact]
    public void MonsterAnimationBreakRules()
    {
        // Walk cannot replace Hurt, but HurtFly can. Once clip 4 has played, a request for Attack1
        // still leaves Die.
        Battle();
        var ani = Spawn("Mon1", "Monster", 1000, 30).GetComponent<MonAniMng>();
        Play(ani, 2);
        Assert.Equal("Hurt", ani.CurrentAni);
        ani.AniConvert("Walk");
        Engine.Step(2);
        Assert.Equal("Hurt", ani.CurrentAni);
        ani.AniConvert("HurtFly");
        Engine.Step(2);
        Assert.Equal("HurtFly", ani.CurrentAni);
        Play(ani, 4);
        ani.AniConvert("Attack1");
        Engine.Step(2);
        Assert.Equal("Die", ani.CurrentAni);
    }

    [Fact]
    public void KnightHitsRespectInvincibleDodgeAndDefence()
    {
        Battle();
        var hit = new SkillReleaser();
        // Child 7 of the knight is the aim point, so this test depends on the order of the knight
        // prefab's children. A hit 3 units to its right misses and returns false.
        Vector3 at = Knight.transform.GetChild(7).position;
        Assert.False(hit.HitTheTarget(at + new Vector3(3, 0, 0), Knight, 1, 1, 100, "Hurt", 1, false));
        Pc.currentDefence = 0.3;
        // Worked numbers: 100 damage with 0.3 defence takes 70, and 7500 − 70 = 7430. The next two
        // hits return true but leave HP at 7430, because of invincibility and then a dodge of 1.
        Assert.True(hit.HitTheTarget(at, Knight, 1, 1, 100, "Hurt", 1, false));
        Assert.Equal(7430, Pc.currentHP);
        Pc.CurrentState = RoleState.Invincible;
        Assert.True(hit.HitTheTarget(at, Knight, 1, 1, 100, "Hurt", 1, false));
        Assert.Equal(7430, Pc.currentHP);
        Pc.CurrentState = RoleState.Normal;
        Pc.currentDodge = 1;
        Assert.True(hit.HitTheTarget(at, Knight, 1, 1, 100, "Hurt", 1, false));
        Assert.Equal(7430, Pc.currentHP);
    }

    [Fact]
    public void ExpPassesSeveralLevelsAndStopsAtForty()
    {
        Battle();
        // Starting from level 1, 150 and 7 take the knight up two levels. A Talent of 6 here,
        // against 4 after J16's single level-up from the same start, fits two points per level
        // gained.
        BattleWnd.Instance.UpdateKniEXP(150, 7);
        var prop = Save<PropData>("Property.json");
        Assert.Equal(3, prop.Lv);
        Assert.Equal(513, prop.CurrentEXP);
        Assert.Equal(6, prop.Talent);
        Assert.Equal(307, prop.Money);
        Assert.Equal("LV3", Text(Wnd + "LV"));
        Assert.Equal(1f, Obj(Wnd + "ExpBar/Exp1").GetComponent<Image>().fillAmount);
        // The bar fill is the ratio scaled to ten units, each image holding one unit. For example,
        // 513 / 1974 ≈ 0.2599, and × 10 = 2.599. That fills Exp0 and Exp1 and leaves 0.599 for
        // Exp2, so Exp3 stays at 0.
        Assert.Equal(513f / 1974 * 10 - 2, Obj(Wnd + "ExpBar/Exp2").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(0f, Obj(Wnd + "ExpBar/Exp3").GetComponent<Image>().fillAmount);

        Battle(p => p.Lv = 40);
        // At level 40, extra EXP gives no further level, and CurrentEXP stops at LvEXP[39], the
        // last entry when levels count from 1.
        BattleWnd.Instance.UpdateKniEXP(10000, 0);
        prop = Save<PropData>("Property.json");
        Assert.Equal(40, prop.Lv);
        Assert.Equal(prop.LvEXP[39], prop.CurrentEXP);
    }

    [Fact]
    public void BossBarsStepDownAndHideWhenTheBossIsEmpty()
    {
        Battle();
        GameObject boss = Spawn("Mon1", "Boss", 1000, 30);
        // 500 damage to a boss with 1000 HP leaves half, which shows ×3. The second 500 empties
        // it, which shows ×1, and within five seconds the whole BossHP panel is hidden.
        BattleWnd.Instance.UpdateMonsterHP(boss, 500);
        Do("wait 1");
        Assert.Equal("×3", Text(Wnd + "BossHP/HPBarCountTxt"));
        Assert.True(Shown(Wnd + "BossHP"));
        BattleWnd.Instance.UpdateMonsterHP(boss, 500);
        Do("wait 5");
        Assert.Equal("×1", Text(Wnd + "BossHP/HPBarCountTxt"));
        Assert.False(Shown(Wnd + "BossHP"));
    }

    [Fact]
    public void LackOfMpLocksEachSkillAtItsOwnCost()
    {
        Battle(p => p.Lv = 10);
        Pc.currentMP = 45;
        // One frame lets the battle window react to the new MP. At 45 MP skill 2 stays usable,
        // while skill 5 is locked and drawn at 0.4 alpha, so each key is judged against its own
        // cost.
        Engine.Step();
        Assert.True(Obj(Wnd + "SkillKey2").GetComponent<MyEventSystem>().enabled);
        Assert.False(Obj(Wnd + "SkillKey5").GetComponent<MyEventSystem>().enabled);
        Assert.Equal(0.4f, Obj(Wnd + "SkillKey5").GetComponent<Image>().color.a, 3);
    }

    [Fact]
    public void AnEndedCooldownClearsItsCount()
    {
        Battle(p => p.Lv = 10);
        Do("click " + Wnd + "SkillKey2");
        Do("wait 1");
        // One second after the cast the count reads 14. After the cooldown ends the text is empty,
        // not "0".
        Assert.Equal("14", Text(Wnd + "SkillKey2/CDText"));
        Do("wait 15");
        Assert.True(string.IsNullOrEmpty(Text(Wnd + "SkillKey2/CDText")));
    }

    [Fact]
    public void MoveSpeedPropertyWalksFaster()
    {
        Battle(p => p.MoveSpeed = 0.5);
        float x = Knight.transform.position.x;
        Do("press " + Wnd + "RightKey");
        Do("wait 1");
        Do("release " + Wnd + "RightKey");
        // With MoveSpeed 0.5 in the save, one second of walking must cover between 4.2 and 4.8
        // units.
        Assert.InRange(Knight.transform.position.x - x, 4.2f, 4.8f);
    }

    [Fact]
    public void Mon1AttacksTheKnightInFrontOnEitherSide()
    {
        Battle();
        Knight.transform.position = new Vector3(29.2f, World.GroundTop + 1, 0);
        GameObject m = Spawn("Mon1", "Monster", 1000, 30);
        // The monster is turned 180° about y, with the knight 0.8 units to its left, so the attack
        // must still aim at the side the knight is on.
        m.transform.Rotate(new Vector3(0, 180, 0));
        Do("wait 0.8");
        Assert.Equal("Attack1", m.GetComponent<MonAniMng>().CurrentAni);
    }

    [Fact]
    public void Skill3LandsItsHitOnAMonsterInItsArea()
    {
        // Level 25 in the save is what this test uses to make SkillKey3 usable. The monster gets
        // 100000 HP, so it survives both casts.
        Battle(p => p.Lv = 25);
        GameObject m = Spawn("Mon1", "Monster", 100000, 3);
        Do("click " + Wnd + "SkillKey3");
        // The hit is delayed: HP is still full after 0.5 s and has fallen by 1.5 s.
        Do("wait 0.5");
        Assert.Equal(100000, m.GetComponent<MonsterConRoot>().currentHP);
        Do("wait 1");
        float hp = m.GetComponent<MonsterConRoot>().currentHP;
        Assert.True(hp < 100000);
        // A second cast after the 80 s cooldown lands its hit too.
        Do("wait 80");
        Do("click " + Wnd + "SkillKey3");
        Do("wait 1.5");
        Assert.True(m.GetComponent<MonsterConRoot>().currentHP < hp);
    }

    [Fact]
    public void Mon7FireRunsAheadAndItsTrapFixesTheKnight()
    {
        Battle();
        // Past the wave triggers. It turns to the knight on its left; its fire waves run that way and burn him, the trap comes 8 s later.
        Knight.transform.position = new Vector3(117, World.GroundTop + 1, 0);
        // Attack 1000 makes the fire's damage show within three seconds. Moving the knight to 119
        // afterwards puts him where the later trap lands.
        Spawn("Mon7", "Monster", 100000, 120).GetComponent<MonsterConRoot>().Attack = 1000;
        Do("wait 3");
        Assert.True(Pc.currentHP < 7500);
        Knight.transform.position = new Vector3(119, World.GroundTop + 1, 0);
        Do("wait 7");
        Assert.Equal(RoleState.Fixed, Pc.CurrentState);
    }

    [Fact]
    public void Mon6KilledInItsComboSwingsNoMore()
    {
        Battle();
        Knight.transform.position = new Vector3(31, World.GroundTop + 1, 0);
        MonsterConRoot m = Spawn("Mon6", "Monster", 100000, 30).GetComponent<MonsterConRoot>();
        // Steps at most 120 frames until the monster's audio plays Mon6_1. The ?. handles the time
        // before any clip has been set.
        for (int i = 0; i < 120 && m.MonAudio.clip?.name != "Mon6_1"; i++) Engine.Step();
        m.currentHP = 0;
        Do("wait 0.9");
        // If the combo had gone on after the kill, another swing sound would have replaced
        // MonsterDie.
        Assert.Equal("MonsterDie", m.MonAudio.clip.name);
    }

    [Fact]
    public void Level22SummonsItsFirstTimedLineupByName()
    {
        // Level 22 must be unlocked in the save before EnterLevel(22) can click its button.
        BattleTests.StartWith(p => p.GameLevel = 22);
        BattleTests.EnterLevel(22);
        Knight.transform.position = new Vector3(88, World.GroundTop + 1, 0);
        Engine.Step(2);
        // Only monsters past x = 74 count, ordered left to right. Names carry the (Clone) suffix
        // that Instantiate gives, and each HP is the value the lineup set.
        var lineup = GameObject.FindGameObjectsWithTag("Monster").Where(m => m.transform.position.x > 74).OrderBy(m => m.transform.position.x);
        Assert.Equal(new[] { "Mon1(Clone) 10500", "Mon4(Clone) 8400", "Mon6(Clone) 15750" }, lineup.Select(m => m.name + " " + m.GetComponent<MonsterConRoot>().HP));
    }
}
