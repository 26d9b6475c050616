/*
 * Drives the main city screens end to end. Each test starts the game, may rewrite save JSON and
 * restart World, clicks or drags UI objects by hierarchy path, and then checks both the shown text
 * and the saved files. The helpers here turn paths into typed commands, fail on the first logged
 * engine error, read and rewrite saves, and build weapons from the config with a fixed attack and
 * quality; MainCityRulesTests reuses them by static import. The pack starts with four bundled
 * items in slots 0 to 3, a weapon in 0 and stones in 1 to 3, so added weapons go from slot 4 on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;
using static TestGame;

public class MainCityTests
{
    /// <summary>
    /// Window roots end in a slash so a child name can be appended; Cfm and Award are the buttons
    /// that close the confirm and award dialogs.
    /// </summary>
    internal const string Main = Canvas + "MainCityWnd/", Pack = Canvas + "PacksackWnd/", Prop = Canvas + "PropertyWnd/",
        Store = Canvas + "StroeWnd/", Cfm = Canvas + "ConfirmWnd/ConfrimBtn", Award = Canvas + "AwardWnd/ConfrimBtn";
    /// <summary>
    /// For example, Item(4) is the item object inside pack slot 4.
    /// </summary>
    internal static string Item(int slot) => Pack + "PackSolts/" + slot + "/PackWeap(Clone)";

    /// <summary>Typed commands in turn; none may print anything or make the game throw.</summary>
    internal static void Play(params string[] commands)
    {
        foreach (string c in commands)
        {
            Do(c);
            // Errors are checked after each command, so the failure names the command that raised
            // them.
            Assert.True(Engine.Errors.Count == 0, c + ": " + string.Join("\n", Engine.Errors));
        }
    }
    internal static void Click(params string[] paths) => Play(paths.Select(p => "click " + p).ToArray());
    internal static string[] Texts(string at, params string[] names) => names.Select(n => Text(at + n)).ToArray();
    /// <summary>
    /// Any child of TipsWnd matches, so a tip from an earlier click still counts.
    /// </summary>
    internal static bool Tipped(string tip) => Obj(Canvas + "TipsWnd").transform.Cast<Transform>().Any(t => t.GetChild(0).GetComponent<Text>().text == tip);
    /// <summary>
    /// Deserializes the save, lets the caller change it, and writes it back.
    /// </summary>
    internal static void Edit<T>(string file, Action<T> change) { T d = Save<T>(file); change(d); Write(d, file); }
    internal static WpnData[] Slots() => Save<PackData>("PackJosn.json").packWpnAry;
    internal static PropData Player() => Save<PropData>("Property.json");
    internal static TaskData[] Tasks() => Save<TaskData[]>("TaskJson.json");
    /// <summary>A weapon from the config with a known attack, quality and (when given) extras.</summary>
    internal static WpnData Weapon(int img, int atk = 40, params string[] extras)
    {
        // First throws if the config has no weapon with this image number.
        WpnData w = Save<WpnData[]>("WpnConfig.json").First(x => x.imgNumber == img);
        w.realAtkValue = atk;
        // A fixed quality keeps tests independent of the random roll.
        w.wpnQuality = "白色*下级(50%)";
        // Extras are replaced only when exactly three are given; otherwise the config's own extras
        // stay.
        if (extras.Length == 3) w.ExtraProp = extras;
        return w;
    }
    /// <summary>Starts, puts these weapons into the pack from slot 4 on, starts again.</summary>
    static void StartWith(params WpnData[] weapons)
    {
        Start();
        Edit<PackData>("PackJosn.json", p => weapons.CopyTo(p.packWpnAry, 4));
        // The restart lets the game load the edited pack.
        World.Start();
    }
    /// <summary>Weapons count 1 each, stones by their count (the bundled pack holds 15).</summary>
    static int Stock() => Slots().Where(w => w != null).Sum(w => w.imgNumber > 100 ? w.StoneCount : 1);

    [Fact]
    public void J1_FirstStartCopiesDefaultsShowsLevelCoinsAndMusic()
    {
        Start();
        foreach (string f in new[] { "Property.json", "PackJosn.json", "TaskJson.json", "SkillConfig.json", "WpnConfig.json" })
            Assert.True(File.Exists(Path.Combine(SaveDir, f)), f);
        Assert.Equal("LV1", Text(Canvas + "MainCityWnd/LvTxt"));
        Assert.Equal("300", Text(Canvas + "MainCityWnd/CoinTxt"));
        Assert.False(Shown(Canvas + "PacksackWnd"));
        Assert.False(Shown(Canvas + "StroeWnd"));
        // The main city music must be both loaded and playing.
        Assert.Equal("MainCity", AudioSrc.Instance.BGMAudio.clip.name);
        Assert.True(AudioSrc.Instance.BGMAudio.isPlaying);

        // A second start keeps the saved money.
        var prop = Save<PropData>("Property.json");
        // The save is written directly and the game restarted, proving that a later start reads
        // the save rather than the defaults.
        prop.Money = 1234;
        Write(prop, "Property.json");
        World.Start();
        Assert.Equal("1234", Text(Canvas + "MainCityWnd/CoinTxt"));
    }

    [Fact]
    public void J2_PropertyPointsConfirmResetAndQuit()
    {
        Start();
        Click(Main + "PropertyBtn");
        // Defaults: 2 talent points, strength 40 and attack 93.
        Assert.Equal(new[] { "2", "40", "93", "7500", "减伤50%", "17%" }, Texts(Prop, "TalentTxt", "StrengthTxt", "AttackTxt", "HpTxt", "DefenceTxt", "DoubleTxt"));
        // With two points, the third click only raises the tip; the preview goes from 40 to 42
        // strength and from 93 to 96 attack.
        Click(Prop + "StrengthRight", Prop + "StrengthRight", Prop + "StrengthRight");
        Assert.True(Tipped("天赋点不足"));
        Assert.Equal(new[] { "0", "42", "96" }, Texts(Prop, "TalentTxt", "StrengthTxt", "AttackTxt"));
        // Left takes back one pending point, so confirm saves StrengthSelf 11 and Talent 1.
        Click(Prop + "StrengthLeft", Prop + "ConfirmBtn", Cfm);
        Assert.Equal((11, 1), (Player().StrengthSelf, Player().Talent));

        // Quit drops the unconfirmed point.
        Click(Prop + "PowerRight", Prop + "QuitBtn", Main + "PropertyBtn");
        // Reopening shows Power as saved and the talent point still free.
        Assert.Equal(new[] { "25", "1" }, Texts(Prop, "PowerTxt", "TalentTxt"));
        Assert.Equal(10, Player().PowerSelf);

        // Reset spends the one 属性石; a second reset has none.
        Click(Prop + "ResetBtn", Cfm);
        // Reset refunds the confirmed point and uses the single 属性石 in slot 3.
        Assert.Equal((10, 2, 0), (Player().StrengthSelf, Player().Talent, Slots()[3].StoneCount));
        Assert.Equal(new[] { "40", "2" }, Texts(Prop, "StrengthTxt", "TalentTxt"));
        Click(Prop + "ResetBtn", Cfm);
        Assert.True(Tipped("属性石不足"));
    }

    [Fact]
    public void J3_BackpackShowsCoinsItemsWeaponAndStoneDetails()
    {
        StartWith(Weapon(11, 80, "黄色*闪避*12%", "白色*精神*5", "红色*护甲*25"));
        Click(Main + "PackBtn");
        Assert.Equal(("300", "10"), (Text(Pack + "CoinTxt"), Text(Item(1) + "/Count")));
        // The four bundled items plus the added weapon fill slots 0 to 4, and slot 5 is empty.
        Assert.True(Enumerable.Range(0, 5).All(i => Shown(Item(i))) && !Shown(Item(5)));

        Click(Item(4));
        string w = Pack + "WpnItemProp/";
        // Each extra is shown as name plus value, and the last field is the sell price.
        Assert.Equal(new[] { "智慧之剑", "神器", "10", "下级(50%)", "80", "闪避+12%", "精神+5", "护甲+25", "200" },
            Texts(w, "WpnNameTxt", "KindTxt", "WpnLvTxt", "QualityTxt", "WpnAtkTxt", "WpnPropTxt0", "WpnPropTxt1", "WpnPropTxt2", "WpnSellTxt"));
        // The text colour follows the tier: the 神器 kind is pink, the yellow extra yellow, the red
        // extra red.
        Assert.Equal(new[] { DataMsg.Pink, DataMsg.Yellow, DataMsg.Red },
            new[] { "KindTxt", "WpnPropTxt0", "WpnPropTxt2" }.Select(n => Obj(w + n).GetComponent<Text>().color));

        Click(Item(1));
        Assert.True(Shown(Pack + "StoneItemProp") && !Shown(Pack + "WpnItemProp"));
        Assert.Equal(new[] { "洗练石", "5" }, Texts(Pack + "StoneItemProp/", "StoneNameTxt", "StoneSellTxt"));
    }

    [Fact]
    public void J4_WearMovesBadgeSavesAttackRefusesHighLevelAndWorn()
    {
        StartWith(Weapon(5, 40, "白色*武器攻击力*20", "白色*暴击率*10%", "白色*护甲*10"), Weapon(8, 90));
        // The saved attack is (40 + 20) x1.5 = 90 at the default strength, and the crit extra
        // saves as 0.1.
        Click(Main + "PackBtn", Item(4), Pack + "WearBtn");
        Assert.True(Shown(Item(4) + "/WearWpnImg") && !Shown(Item(0) + "/WearWpnImg"));
        Assert.Equal((4, 90, 0.1), (Player().CurrentWearWpn, Player().Attack, Player().DoubleAtk));

        Click(Pack + "WearBtn");
        Assert.True(Tipped("该武器已装备"));
        // Weapon 8 is above the player's level, and the worn index stays 4.
        Click(Item(5), Pack + "WearBtn");
        Assert.True(Tipped("等级不足"));
        Assert.Equal(4, Player().CurrentWearWpn);
    }

    [Fact]
    public void J5_SellSplitDiscardAndWornRefused()
    {
        StartWith(Weapon(5), Weapon(11), Weapon(6));
        // The worn weapon in slot 0 must refuse sell, split and, below, discard, each with its own
        // tip.
        Click(Main + "PackBtn", Item(0), Pack + "SellBtn", Pack + "SplitBtn");
        // Dropped where no UI is under the pointer (the hidden store).
        Play("drag " + Item(0) + " " + Canvas + "StroeWnd");
        Assert.True(Tipped("装备武器不能出售") && Tipped("装备武器不能分解") && Tipped("装备武器不允许丢弃"));
        Assert.True(Shown(Item(0)) && !Shown(Canvas + "ConfirmWnd"));

        Click(Item(4), Pack + "SellBtn", Cfm);
        Assert.True(Shown(Canvas + "AwardWnd") && !Shown(Item(4)));
        // Selling the Lv weapon 5 at attack 40 adds 50 coins: 300 becomes 350, on screen and in
        // the save.
        Assert.Equal(("350", 350), (Text(Pack + "CoinTxt"), Player().Money));
        Click(Pack + "QuitBtn");
        Assert.Equal("350", Text(Main + "CoinTxt"));
        Click(Main + "PackBtn");

        // 神器 at Lv 10 splits into 20 洗练石.
        Click(Award, Item(5), Pack + "SplitBtn", Cfm, Award);
        Assert.Equal((30, "30", 1), (Slots()[1].StoneCount, Text(Item(1) + "/Count"), Tasks()[9].TaskProgress));

        // Dropping on the pack window itself, not on a slot, asks to discard.
        Play("drag " + Item(6) + " " + Canvas + "PacksackWnd");
        Assert.Equal("确认丢弃物品吗？", Text(Canvas + "ConfirmWnd/CfmContentTxt"));
        Click(Cfm);
        Assert.True(!Shown(Item(6)) && !Shown(Canvas + "ConfirmWnd"));
        // Only the bundled slots 0 to 3 remain: 4 was sold, 5 split and 6 discarded.
        Assert.Equal(new[] { true, true, true, true, false, false, false }, Slots().Take(7).Select(s => s != null));
    }

    [Fact]
    public void J6_DragMovesSwapsReturnsAndWornIndexFollows()
    {
        Start();
        Click(Main + "PackBtn");
        Play("drag " + Item(0) + " " + Pack + "PackSolts/5");
        Assert.True(Shown(Item(5) + "/WearWpnImg") && !Shown(Item(0)));
        // The worn index follows the weapon from slot 0 to 5.
        Assert.Equal((4, 5), (Slots()[5].imgNumber, Player().CurrentWearWpn));

        // Dropping on an occupied slot swaps the two items; dropping on the slot container returns
        // the item to where it came from.
        Play("drag " + Item(5) + " " + Item(1), "drag " + Item(1) + " " + Pack + "PackSolts");
        Assert.Equal((4, 101, 1), (Slots()[1].imgNumber, Slots()[5].imgNumber, Player().CurrentWearWpn));
        Assert.True(Shown(Item(1) + "/WearWpnImg"));
        // The restart proves that the swap and the worn badge were saved.
        World.Start();
        Click(Main + "PackBtn");
        Assert.True(Shown(Item(1) + "/WearWpnImg") && Text(Item(5) + "/Count") == "10");
    }

    [Fact]
    public void J7_QualityChangeCostsStonesByLevel()
    {
        StartWith(Weapon(23));
        Click(Main + "PackBtn", Item(0), Pack + "QualityBtn");
        // The bundled weapon in slot 0 costs one 品质石.
        Assert.Equal("确认花费1个品质石对装备进行品质调整吗？", Text(Canvas + "ConfirmWnd/CfmContentTxt"));
        Click(Cfm);
        WpnData w = Slots()[0];
        Assert.NotEqual("白色*下级(62%)", w.wpnQuality);
        // The panel shows the rerolled attack and tier.
        Assert.Equal(new[] { w.realAtkValue.ToString(), w.wpnQuality.Split('*')[1] }, Texts(Pack + "WpnItemProp/", "WpnAtkTxt", "QualityTxt"));
        // The 品质石 stack in slot 2 drops from 3 to 2.
        Assert.Equal((2, "2"), (Slots()[2].StoneCount, Text(Item(2) + "/Count")));

        // Weapon 23 costs more than the 2 stones left, so nothing is spent.
        Click(Item(4), Pack + "QualityBtn", Cfm);
        Assert.True(Tipped("品质石不足"));
        Assert.Equal(2, Slots()[2].StoneCount);
    }

    [Fact]
    public void J8_RerollKeepsTwoLocksCostsStonesAndCountsTask()
    {
        Start();
        Edit<PackData>("PackJosn.json", p => p.packWpnAry[1].StoneCount = 4);
        World.Start();
        string c = Canvas + "PropChgeWnd/";
        Click(Main + "PackBtn", Item(0), Pack + "ChangePropBtn");
        // "1/4" is the cost with no locks against the four stones held.
        Assert.Equal(("1/4", "    力量+30"), (Text(c + "SpendPropTxt"), Text(c + "Prop0/Label")));

        // A third lock releases the first one.
        Click(c + "Prop0", c + "Prop1", c + "Prop2");
        // Only two locks are allowed; the third releases the oldest one.
        Assert.Equal(new[] { false, true, true }, Enumerable.Range(0, 3).Select(i => Obj(c + "Prop" + i).GetComponent<Toggle>().isOn));
        Assert.Equal("3/4", Text(c + "SpendPropTxt"));

        Click(c + "ConfirmBtn");
        string[] extra = Slots()[0].ExtraProp, p0 = extra[0].Split('*');
        // The locked extras 1 and 2 are kept, and only extra 0 is rerolled.
        Assert.Equal(new[] { "白色*暴击率*17%", "粉色*体力*15" }, extra.Skip(1));
        Assert.Equal("    " + p0[1] + "+" + p0[2], Text(c + "Prop0/Label"));
        // Four stones minus three for two locks leaves 1, and task 3 counts the reroll.
        Assert.Equal((1, "3/1", 1), (Slots()[1].StoneCount, Text(c + "SpendPropTxt"), Tasks()[3].TaskProgress));

        Click(c + "ConfirmBtn");
        // A second reroll needs 3 stones with only 1 held.
        Assert.True(Tipped("洗练石不足"));
        Assert.Equal(1, Slots()[1].StoneCount);
    }

    [Fact]
    public void J9_SkillClickShowsItsDetails()
    {
        Start();
        string s = Canvas + "SkillWnd/";
        Click(Main + "SkillBtn");
        Assert.False(Shown(s + "SkillMsg"));
        Click(s + "SkillFather/Skill2");
        Assert.Equal(new[] { "朱雀炎弹", "10", "15", "40" }, Texts(s + "SkillMsg/", "SkillNameTxt", "StudyLvTxt", "CDTxt", "expendMpTxt"));
        Assert.StartsWith("化作朱雀烈焰向前突进", Text(s + "SkillMsg/sklMsgTxt"));
        // Only the clicked skill shows its Selected marker.
        Assert.True(Shown(s + "SkillFather/Skill2/Selected") && !Shown(s + "SkillFather/Skill1/Selected"));
    }

    [Fact]
    public void J10_TasksSortClaimableUnfinishedClaimedAndClaimGrantsCoins()
    {
        Start();
        TaskData[] file = Tasks();
        // The headings are read before the edit so they can name the expected order.
        Edit<TaskData[]>("TaskJson.json", t => { t[9].AwardState = "未领取"; t[9].TaskProgress = 50; t[2].AwardState = "已领取"; });
        World.Start();
        Transform rows = Obj(Canvas + "TaskWnd/TaskFather").transform;
        string Row(int i, int part) => rows.GetChild(i).GetChild(part).GetComponent<Text>().text;
        string[] Heads(params int[] order) => order.Select(n => file[n].TaskHead).ToArray();

        Click(Main + "TaskBtn");
        // Claimable rows come first, unfinished rows follow in index order, and claimed rows come
        // last.
        Assert.Equal(Heads(9, 0, 1, 3, 4, 5, 6, 7, 8, 2), Enumerable.Range(0, 10).Select(i => Row(i, 0)));
        // Part 5 is progress over total; the item task shows the 4 bundled items out of 32.
        Assert.Equal(("4/32", "10/10"), (Row(1, 5), Row(9, 5)));
        Assert.True(rows.GetChild(9).GetChild(6).GetChild(0).GetComponent<Image>().enabled);

        // The claimable row is the first; its claim button grants 金币×5000.
        Click(Canvas + "TaskWnd/TaskFather/TaskPre(Clone)/ClaimBtn");
        Assert.True(Shown(Canvas + "AwardWnd"));
        Assert.Equal((5300, "已领取"), (Player().Money, Tasks()[9].AwardState));
        // Once claimed, row 9 joins the claimed rows at the end, after row 2.
        Assert.Equal(Heads(0, 1, 3, 4, 5, 6, 7, 8, 2, 9), Enumerable.Range(0, 10).Select(i => Row(i, 0)));
        Assert.Equal("50/50", Row(9, 5));
    }

    [Fact]
    public void J11_StoreSellsAChestForCoinsTipsWhenShortOrFull()
    {
        Start();
        Click(Main + "StoreBtn");
        // At level 1 the price and the coin total are both 300.
        Assert.Equal(new[] { "300", "300" }, Texts(Store, "SellCoinTxt", "CoinTotalTxt"));
        Click(Store + "CionBuyBtn");
        Assert.Equal("确定花费300金币购买宝箱吗？", Text(Canvas + "ConfirmWnd/CfmContentTxt"));
        Click(Cfm);
        Assert.True(Shown(Canvas + "AwardWnd") && Stock() > 15);
        // The chest costs all 300 coins, leaving 0.
        Assert.Equal(("0", 0), (Text(Store + "CoinTotalTxt"), Player().Money));
        Click(Award, Store + "CionBuyBtn", Cfm);
        Assert.True(Tipped("金币不足"));

        // The pack is filled to 32 and occupied slots are kept.
        Edit<PackData>("PackJosn.json", p => { for (int i = 0; i < 32; i++) p.packWpnAry[i] ??= Weapon(6); });
        Edit<PropData>("Property.json", p => p.Money = 1000);
        World.Start();
        Click(Main + "StoreBtn", Store + "CionBuyBtn", Cfm);
        Assert.True(Tipped("背包已满，请清理背包"));
        // A full pack refuses the sale and keeps the coins.
        Assert.Equal(1000, Player().Money);
    }

    [Fact]
    public void J12_RewardedAdGivesFreeChestThenCountdownAndAppWallShows()
    {
        Start();
        Click(Main + "StoreBtn", Store + "AdsBtn");
        // With no video ready, only the loading tip appears.
        Assert.True(Tipped("视频正在加载中......") && !Shown(Canvas + "AwardWnd"));

        MintegralHost.AdService.MakeVideoReady("YOUR_REWARDED_VIDEO_UNIT_ID");
        Click(Store + "AdsBtn");
        // Once a video is ready, one click shows it and grants a chest without spending coins.
        Assert.True(Shown(Canvas + "AwardWnd") && Stock() > 15);
        Assert.Equal((1, 300), (MintegralHost.AdService.VideosShown, Player().Money));
        // The countdown starts at 180 s; 2:59 is allowed in case a second passes.
        Assert.Contains(Text(Store + "AdsBtn/Countdown"), new[] { "00:03:00", "00:02:59" });
        Assert.True(Shown(Store + "AdsBtn/Countdown") && !Shown(Store + "AdsBtn/Free"));

        // During the countdown the button takes no click.
        MintegralHost.AdService.MakeVideoReady("YOUR_REWARDED_VIDEO_UNIT_ID");
        Click(Store + "AdsBtn", Main + "ShowWall");
        // The click during the countdown shows no second video, while ShowWall opens the app wall
        // once.
        Assert.Equal((1, 1), (MintegralHost.AdService.VideosShown, MintegralHost.AdService.AppWallShows));
    }
}
