/*
 * Checks the numeric rules behind the main city jobs. Some tests build PropData, WpnData or range
 * objects directly and read the derived values. Others start the game, rewrite save JSON through
 * Edit, click UI paths, and read the screen or the saves again; those helpers come from
 * MainCityTests and TestGame through static imports. Engine.SetSeed makes the random quality and
 * extra rolls repeatable, so a loop of draws can require that every tier appeared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;
using static MainCityTests;
using static TestGame;

/// <summary>The rules the main city jobs rest on.</summary>
public class MainCityRulesTests
{
    /// <summary>
    /// Strength, Mind and Armor are fixed at 10 and only Power varies, so each derived field comes
    /// from UpdateAtk applied to a weapon with attack 100 and the given image number and extras.
    /// </summary>
    static PropData Stats(int img, int power, params string[] extras)
    {
        var p = new PropData { StrengthSelf = 10, PowerSelf = power, MindSelf = 10, ArmorSelf = 10 };
        p.UpdateAtk(new WpnData { imgNumber = img, realAtkValue = 100, ExtraProp = extras });
        return p;
    }

    [Fact]
    public void UpdateAtkAddsExtrasThenUniqueBonusThenStrength()
    {
        // 100 + 20 = 120; Strength 40; x(0.8*40/100 + 1) = 158; x(40 + 20)/20 = 474.
        PropData p = Stats(27, 10, "红色*武器攻击力*20", "白色*力量*30", "粉色*护甲*15");
        // StrengthPlane 40 is Strength 10 plus the white 力量 extra of 30.
        Assert.Equal((474, 40, 3000, 500), (p.Attack, p.StrengthPlane, p.HP, p.MP));
        // Armor 10 plus the pink 护甲 15 gives the 25 in 25/35; the fraction is inexact, so it is
        // compared to 9 decimal places.
        Assert.Equal(25 / 35d, p.Defence, 9);

        // 35 steps on Power, extras included: below 90 none, then x2, x3, x4.5 (then x1.5 for Strength 10).
        string[] none = { "白色*精神*0", "白色*闪避*5%", "白色*体力*0" };
        // The extras add nothing but dodge, so only Power moves the result: 89 stays at 100 x1.5 =
        // 150, then 90, 120 and 150 give 300, 450 and 675.
        Assert.Equal(new[] { 150, 300, 450, 675 }, new[] { 89, 90, 120, 150 }.Select(pw => Stats(35, pw, none).Attack));
        // Power 80 alone is below the 90 step, yet attack is 300, so the 体力 extra of 10 is counted
        // toward that step here.
        PropData ten = Stats(35, 80, "白色*体力*10", "白色*闪避*5%", "白色*精神*0");
        Assert.Equal((300, 27000, 0.05), (ten.Attack, ten.HP, ten.Dodge));

        // 28 adds 0.7 of the crit chance summed from the extras.
        PropData crit = Stats(28, 10, "白色*暴击率*20%", "白色*暴击伤害*10%", "白色*移动速度*15%");
        // Percent extras are read as fractions, 20% as 0.2 and 15% as 0.15; attack is 100 x1.5
        // with no step for image 28.
        Assert.Equal((0.2, 0.15, 150), (crit.DoubleAtk, crit.MoveSpeed, crit.Attack));
        // 0.24 is the sum of fractions, so it is compared to 9 places rather than exactly.
        Assert.Equal(0.24, crit.DoubleValue, 9);
    }

    [Fact]
    public void QualityAndExtraLabelsMatchTheTierOfTheirValue()
    {
        // The fixed seed makes the 800 rolls, and so the final count of labels, the same on every
        // run.
        Engine.SetSeed(11);
        var seen = new HashSet<string>();
        for (int n = 0; n < 800; n++)
        {
            // Lv 10 rates attack 60..99 against 100: 下级 up to 70%, 中级 to 90%, 上级 below 100; red sets 100 + 50*1.2.
            var w = new WpnData { Lv = 10, maxAtkValue = 100, QualityProb = 40, wpnProp = 1.2, PropProb = 0.5 };
            // GetRealAtk rolls realAtkValue and writes wpnQuality as "colour*tier(percent%)". For
            // example, 85 becomes "粉色*中级(85%)".
            w.GetRealAtk();
            string[] q = w.wpnQuality.Split('*');
            int a = w.realAtkValue;
            seen.Add(q[0]);
            // Red skips the percent check: its tier text is fixed and its attack is 100 + 50*1.2 =
            // 160.
            if (q[0] == "红色") Assert.Equal(("顶级(100%)", 160), (q[1], a));
            else Assert.Equal((a <= 70 ? "白色*下级" : a <= 90 ? "粉色*中级" : "黄色*上级") + "(" + a + "%)", w.wpnQuality);

            // 力量 20/10 at wpnProp 1.2: 10..23 tiered against Max 24 at 0.7 and 0.9; red gives 24 + 12.
            w.PropKind(1, "力量", 20, 10, true);
            // Each extra is stored as "colour*name*value", and field 2 is the rolled number.
            string[] e = w.ExtraProp[1].Split('*');
            int v = int.Parse(e[2]);
            seen.Add("extra " + e[0]);
            // The cut-offs are 24*0.7 = 16.8 and 24*0.9 = 21.6, so 16 is white, 20 pink and 22
            // yellow, while red is 24 + 12 = 36. Any other value outside 10..23 maps to "out",
            // which matches no colour and fails.
            Assert.Equal(v == 36 ? "红色" : v < 10 || v > 23 ? "out" : v <= 16.8 ? "白色" : v <= 21.6 ? "粉色" : "黄色", e[0]);

            // The attack bonus goes in steps of 3; a new weapon's first extra is always red.
            w.PropKind(2, "武器攻击力", 60, 40, true);
            int atk = int.Parse(w.ExtraProp[2].Split('*')[2]);
            // Only red 120 or a multiple of 3 from 30 to 71 passes; the raw entry is the failure
            // message.
            Assert.True(atk == 120 || (atk >= 30 && atk < 72 && atk % 3 == 0), w.ExtraProp[2]);
            // With the last flag false the roll is red, and it lands on the same 36 that the red
            // 力量 20/10 roll reached.
            w.PropKind(0, "体力", 20, 10, false);
            Assert.Equal("红色*体力*36", w.ExtraProp[0]);
        }
        // Eight means all four quality colours and all four extra colours came up at least once.
        Assert.Equal(8, seen.Count);
    }

    [Fact]
    public void StorePriceAndRewardsFollowTheLevelBracket()
    {
        Start(1);
        // Levels sit on both sides of each bracket edge: 9 pays 300, 10 and 19 pay 500, 20 pays
        // 800, and 30 and 40 pay 1000.
        foreach (var (lv, price) in new[] { (9, "300"), (10, "500"), (19, "500"), (20, "800"), (30, "1000"), (40, "1000") })
        {
            // The level is rewritten before each store opening, and the price shown must follow
            // it.
            Edit<PropData>("Property.json", p => p.Lv = lv);
            Click(Main + "StoreBtn");
            Assert.Equal(price, Text(Store + "SellCoinTxt"));
        }

        // At Lv 40 each chest holds one weapon 27..43, 洗练石 16..47, 品质石 4..19 or one 属性石.
        Edit<PropData>("Property.json", p => p.Money = 100000);
        Click(Main + "StoreBtn");
        for (int n = 0; n < 20; n++)
        {
            WpnData[] was = Slots();
            Click(Store + "CionBuyBtn", Cfm, Award);
            WpnData[] now = Slots();
            // Only the one slot that is newly filled, or whose stone count grew, is kept; Single
            // fails if a chest touched no slot or two.
            var (id, count) = Enumerable.Range(0, 32).Where(i => now[i] != null && (was[i] == null || now[i].StoneCount != was[i].StoneCount))
                .Select(i => (now[i].imgNumber, now[i].StoneCount - (was[i]?.StoneCount ?? 0))).Single();
            // Ids 101, 103 and 102 are the three stones named above, each with its count range;
            // any other id must be a weapon image from 27 to 43.
            Assert.True(id == 101 ? count >= 16 && count < 48 : id == 103 ? count >= 4 && count < 20 : id == 102 ? count == 1 : id >= 27 && id <= 43, id + "x" + count);
        }
        // Twenty chests at the Lv 40 price of 1000 each.
        Assert.Equal(100000 - 20 * 1000, Player().Money);
    }

    [Fact]
    public void TaskProgressCountsByItsRule()
    {
        Start();
        (int, string)[] States() { TaskData[] t = Tasks(); return new[] { 0, 4, 5, 6, 7 }.Select(n => (t[n].TaskProgress, t[n].AwardState)).ToArray(); }
        // Ten items, 9999 coins, four different 关刀 (one twice), two red extras only, no red quality.
        Edit<PackData>("PackJosn.json", p => new[] { Weapon(32), Weapon(33), Weapon(33), Weapon(34), Weapon(35),
            Weapon(5, 40, "红色*力量*30", "红色*体力*30", "白色*护甲*10") }.CopyTo(p.packWpnAry, 4));
        // 9999 coins is one short of the 10000 reached below.
        Edit<PropData>("Property.json", p => p.Money = 9999);
        Click(Main + "TaskBtn");
        // Each pair is a task's progress and state. The pack holds 10 items, the four bundled plus
        // six copied from slot 4.
        Assert.Equal(new[] { (10, "未完成"), (9999, "未完成"), (0, "未完成"), (0, "未完成"), (4, "未完成") }, States());

        Edit<PackData>("PackJosn.json", p =>
        {
            // All three extras are red here, which the earlier two-red weapon did not meet.
            p.packWpnAry[10] = Weapon(5, 40, "红色*力量*30", "红色*体力*30", "红色*护甲*30");
            p.packWpnAry[11] = Weapon(36);
            // Filling slots 12 to 31 brings the pack to 32 items.
            for (int i = 12; i < 32; i++) p.packWpnAry[i] = Weapon(7);
            // One red-quality weapon takes that task from 0 to 1.
            p.packWpnAry[12].wpnQuality = "红色*顶级(100%)";
        });
        Edit<PropData>("Property.json", p => p.Money = 10000);
        Click(Main + "TaskBtn");
        // Each total is reached, so every state turns from 未完成 to 未领取. Adding image 36 makes five
        // different 关刀.
        Assert.Equal(new[] { (32, "未领取"), (10000, "未领取"), (1, "未领取"), (1, "未领取"), (5, "未领取") }, States());

        // A counted task stops at its total.
        for (int n = 0; n < 3; n++) TaskWnd.Instance.ResetPropTwo();
        // Three calls leave the task at 2, so a call past its total is not counted.
        Assert.Equal((2, "未领取"), (Tasks()[8].TaskProgress, Tasks()[8].AwardState));
    }

    [Fact]
    public void AClaimedRowNoLongerClaims()
    {
        Start();
        // Every row is marked claimed except row 9, so only one claim is possible.
        Edit<TaskData[]>("TaskJson.json", t => { foreach (TaskData d in t) d.AwardState = "已领取"; t[9].AwardState = "未领取"; });
        World.Start();
        string claim = Canvas + "TaskWnd/TaskFather/TaskPre(Clone)/ClaimBtn";
        // The claim button is clicked twice, but only the first grants coins: 300 + 5000 = 5300.
        Click(Main + "TaskBtn", claim, Award, claim);
        Assert.Equal(5300, Player().Money);
    }

    [Fact]
    public void StoreCooldownCountsDownFrom180Seconds()
    {
        Start();
        // Renders seconds left as the store does; for example, 135 becomes "00:02:15". It holds
        // only under ten minutes.
        string Fmt(int left) => "00:0" + left / 60 + ":" + (left % 60).ToString("00");
        // 45 and 175 fall inside the 180-second window, and 181 just past it.
        foreach (int ago in new[] { 45, 175, 181 })
        {
            // ClickBoxTime holds Unix seconds, so subtracting ago places the last free chest that
            // many seconds back.
            Edit<PropData>("Property.json", p => p.ClickBoxTime = (uint)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - ago));
            World.Start();
            Click(Main + "StoreBtn");
            // The store reads the wall clock, so a second may pass.
            if (ago < 180) Assert.Contains(Text(Store + "AdsBtn/Countdown"), new[] { Fmt(180 - ago), Fmt(179 - ago) });
            // Exactly one of the countdown and the free label is visible.
            Assert.Equal((ago < 180, ago >= 180), (Shown(Store + "AdsBtn/Countdown"), Shown(Store + "AdsBtn/Free")));
        }
    }

    [Fact]
    public void SavesKeepChineseTextAndOnlyMissingDefaultsAreRestored()
    {
        Start();
        Edit<PackData>("PackJosn.json", p => p.packWpnAry[4] = Weapon(9));
        // The raw text is kept to check its encoding and, later, that the restore left this file
        // untouched.
        string raw = File.ReadAllText(Path.Combine(SaveDir, "PackJosn.json"));
        Assert.Contains("破军剑", raw);
        Assert.DoesNotContain("\\u", raw);

        File.Delete(Path.Combine(SaveDir, "TaskJson.json"));
        // Only the deleted task file must come back, byte for byte the bundled default.
        new AnalysisJson().ConvertAndroid();
        Assert.Equal(File.ReadAllText(Path.Combine(Engine.ResourcesRoot, "JsonData/SaveJson/TaskJson.json")), File.ReadAllText(Path.Combine(SaveDir, "TaskJson.json")));
        Assert.Equal(raw, File.ReadAllText(Path.Combine(SaveDir, "PackJosn.json")));
    }

    [Fact]
    public void TimeTaskWaitsItsDelayLoopsItsCountAndHoldsDuringPause()
    {
        Start();
        int loops = 0, once = 0, paused = 0;
        // The loop waits 0.1 s and then repeats every 0.1 s up to 3 times; after 0.4 s all three
        // runs are done and the 0.5 s task has not fired.
        TimeTool.Instance.AddTimeTask(0.1f, () => loops++, 0.1f, 3);
        TimeTool.Instance.AddTimeTask(0.5f, () => once++);
        Play("wait 0.4");
        Assert.Equal((3, 0), (loops, once));
        // 1.2 s more fires the one-shot once and leaves the loop at its count of 3.
        Play("wait 0.2", "wait 1");
        Assert.Equal((3, 1), (loops, once));

        // With time scale 0, the task must not fire through a full second of waiting.
        Time.timeScale = 0;
        TimeTool.Instance.AddTimeTask(0.1f, () => paused++);
        Play("wait 1");
        Assert.Equal(0, paused);
        Time.timeScale = 1;
        Play("wait 0.1");
        // It fires once within 0.1 s of time running again.
        Assert.Equal(1, paused);
    }

    [Fact]
    public void SkillRangesIncludeOrExcludeTheirEdges()
    {
        var r = new SklRectRng();
        Vector3 o = Vector3.zero;
        Transform self = new GameObject("self").transform;
        // Size 4 by 2 about the origin; the edges count: (-2,1) is in, while (2.01,0) and (0,1.01)
        // are out.
        bool Center(float x, float y) => r.CenterRectRng(o, new Vector3(x, y, 0), 4, 2);
        // The range ahead starts past the 0.5 offset and reaches 2 in x and 2 in y. So x = 0.5 and
        // y = 0 are out, while (2,2) is in.
        bool Ahead(float x, float y) => r.PosRectRng(o, new Vector3(x, y, 0), 0.5f, 2, 2, self);
        bool Side(float x, float y) => r.SideRectRng(o, new Vector3(x, y, 0), 4, 2, self);

        Assert.Equal(new[] { true, false, false }, new[] { Center(-2, 1), Center(2.01f, 0), Center(0, 1.01f) });
        Assert.Equal(new[] { false, true, true, false, false, false }, new[] { Ahead(0.5f, 1), Ahead(0.51f, 1), Ahead(2, 2), Ahead(2.01f, 1), Ahead(1, 0), Ahead(1, 2.01f) });
        // Side keeps points just inside 2 but drops (2,0) and (0,-2).
        Assert.Equal(new[] { true, false, false }, new[] { Side(-1.99f, 1.99f), Side(2, 0), Side(0, -2) });

        // Turned round, the range ahead is on the left.
        self.rotation = Quaternion.Euler(0, 180, 0);
        // Rotating 180 degrees about y mirrors x, so (-1,1) is ahead and (1,1) is not.
        Assert.Equal(new[] { true, false }, new[] { Ahead(-1, 1), Ahead(1, 1) });
    }

    [Fact]
    public void AStoneStackMadeAgainHoldsOnlyWhatWasPickedUp()
    {
        Start();
        // Emptying slot 2 leaves no stack of 103, so the pickup below must make one.
        Edit<PackData>("PackJosn.json", d => d.packWpnAry[2] = null);
        World.Start();
        MainCityUISys.Instance.GetPackObj(103, 5);
        // A count of 0 stands for a stack that is used up.
        Edit<PackData>("PackJosn.json", d => d.packWpnAry.First(w => w != null && w.imgNumber == 103).StoneCount = 0);
        Click(Canvas + "MainCityWnd/PackBtn");
        // Opening the pack drops the empty stack from the save.
        Assert.DoesNotContain(Save<PackData>("PackJosn.json").packWpnAry, w => w != null && w.imgNumber == 103);
        MainCityUISys.Instance.GetPackObj(103, 1);
        // The new stack holds only the 1 picked up, not the old 5 plus 1.
        Assert.Equal(1, Save<PackData>("PackJosn.json").packWpnAry.Single(w => w != null && w.imgNumber == 103).StoneCount);
    }
}
