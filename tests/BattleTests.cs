/*
 * Battles are played end to end as a player would play them. Clicks, key presses and waits are
 * sent as text commands to Do, and the tests then check the active scene, window texts and bars,
 * the saved JSON and the knight's and monsters' state. StartWith resets the game, edits
 * Property.json and writes it back before World.Start, and EnterLevel goes from the main city
 * through level select into a battle. Walk, Face and FightUntil form a simple scripted player.
 * BattleRulesTests also uses these helpers. Most tests end by asserting that the engine logged no
 * errors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;
using static TestGame;

public class BattleTests
{
    const string Wnd = "GameRoot/Canvas/BattleWnd(Clone)/";
    /// <summary>
    /// Prefix for the battle end window, which holds the win and lose panels.
    /// </summary>
    const string End = "GameRoot/Canvas/BattleEndWnd(Clone)/";

    /// <summary>
    /// The level button is found by its number. J13 shows that clicking a locked level leaves the
    /// main scene active. The 0.2 s wait lets the battle scene load.
    /// </summary>
    internal static void EnterLevel(int level = 1)
    {
        Do("click " + Canvas + "MainCityWnd/SelGameBtn");
        Do("click " + Canvas + "SelGameWnd/Content/" + level);
        Do("wait 0.2");
    }
    /// <summary>
    /// The knight is looked up by name on each call, so these properties only work while a battle
    /// scene holds it.
    /// </summary>
    internal static GameObject Knight { get { return GameObject.Find("Knight"); } }
    internal static PlayerControl Pc { get { return Knight.GetComponent<PlayerControl>(); } }
    static GameObject[] Foes()
    {
        // Both tags count as foes, but monsters already marked isDie are left out, so FightUntil
        // never chases a dying one.
        return GameObject.FindGameObjectsWithTag("Monster").Concat(GameObject.FindGameObjectsWithTag("Boss"))
            .Where(m => !m.GetComponent<MonsterConRoot>().isDie).ToArray();
    }
    static void Face(float dir)
    {
        // PlayerDir is compared against +1 or −1, the two values J14 sees. A press and release
        // with no wait turns the knight without walking him far.
        if (Pc.PlayerDir() == dir) return;
        string key = dir > 0 ? "RightKey" : "LeftKey";
        Do("press " + Wnd + key);
        Do("release " + Wnd + key);
    }
    /// <summary>Walks one way, double-jumping the wooden wall when it stands just ahead.</summary>
    static void Walk(float dir, float seconds)
    {
        string key = dir > 0 ? "RightKey" : "LeftKey";
        // Signed distance, along the walking direction, to the object tagged wooden; a positive
        // value means the wall is ahead.
        float wall = (GameObject.FindWithTag("wooden").transform.position.x - Knight.transform.position.x) * dir;
        Do("press " + Wnd + key);
        // When the wall is within 2.4 units ahead, two jumps 0.3 s apart clear it. The requested
        // time is then replaced by 0.9 s, so even a short step such as Walk(1, 0.15) carries the
        // knight over.
        if (wall > 0 && wall < 2.4f) { Do("click " + Wnd + "JumpKey"); Do("wait 0.3"); Do("click " + Wnd + "JumpKey"); seconds = 0.9f; }
        // Invariant culture keeps the decimal point in the wait text, whatever the current
        // culture.
        Do("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Do("release " + Wnd + key);
    }
    /// <summary>Plays as a player would: walks right to the next wave and fights the nearest monster.</summary>
    static void FightUntil(System.Func<bool> done, float seconds = 300)
    {
        // t counts passes at 0.3 each, not measured game time. The default of 300 therefore allows
        // about 1000 passes, even though a pass that jumps a wall takes longer.
        for (float t = 0; t < seconds && !done(); t += 0.3f)
        {
            Assert.True(Pc.currentHP > 0, "the knight died");
            GameObject[] foes = Foes();
            // With no foe alive the knight keeps walking right, which is how he reaches the next
            // wave.
            if (foes.Length == 0) { Walk(1, 0.3f); continue; }
            GameObject m = foes.OrderBy(f => Mathf.Abs(f.transform.position.x - Knight.transform.position.x)).First();
            float dx = m.transform.position.x - Knight.transform.position.x;
            // A foe more than one unit away is approached in 0.15 s steps. A nearer one is faced
            // and attacked, with 0.3 s between swings.
            if (Mathf.Abs(dx) > 1f) { Walk((dx > 0 ? 1f : -1f), 0.15f); Do("wait 0.15"); }
            else { Face((dx > 0 ? 1f : -1f)); Do("click " + Wnd + "AttackKey"); Do("wait 0.3"); }
        }
        // On failure the message lists the knight, monster and boss lines from Program.Show, split
        // at line feeds, and the first three engine errors.
        Assert.True(done(), "not done in time\n" + string.Join("\n", Program.Show().Split((char)10).Where(l => l.StartsWith("knight") || l.StartsWith("monster") || l.StartsWith("boss"))) + string.Join("\n", Engine.Errors.Take(3)));
    }

    /// <summary>
    /// Depth first, yields the text of each active Text component. Children of an inactive object
    /// are still visited, but they are inactive too, so they yield nothing.
    /// </summary>
    static System.Collections.Generic.IEnumerable<string> Texts(Transform t)
    {
        var text = t.GetComponent<Text>();
        if (text != null && t.gameObject.activeInHierarchy) yield return text.text;
        foreach (Transform c in t) foreach (string s in Texts(c)) yield return s;
    }
    static Image Img(string path) { return Obj(path).GetComponent<Image>(); }
    static int Stones(int id)
    {
        // Empty pack slots are null and skipped. The stone counts of every slot with that image
        // number are added up.
        return Save<PackData>("PackJosn.json").packWpnAry.Where(w => w != null && w.imgNumber == id).Sum(w => w.StoneCount);
    }
    internal static void StartWith(System.Action<PropData> edit, int seed = 0)
    {
        // The order matters: the reset comes first, then the edited PropData is written, and only
        // then is World.Start called with the same seed.
        Start(seed);
        var prop = Save<PropData>("Property.json");
        edit(prop);
        Write(prop, "Property.json");
        World.Start(seed);
    }

    [Fact]
    public void J13_OnlyUnlockedLevelsEnterAndTheBattleShowsTheKnight()
    {
        Start();
        Do("click " + Canvas + "MainCityWnd/SelGameBtn");
        // Only level 1 is unlocked in a fresh save, so the click on level 2 leaves MainScene
        // active.
        Do("click " + Canvas + "SelGameWnd/Content/2");
        Assert.Equal("MainScene", Engine.ActiveScene);
        Do("click " + Canvas + "SelGameWnd/Content/1");
        Assert.Equal("PlayGameScene", Engine.ActiveScene);
        Assert.Equal(1f, Img(Canvas + "LoadWnd/LoadBarImg").fillAmount);
        Assert.False(Shown(Canvas + "LoadWnd"));
        Assert.True(GameObject.Find("1(Clone)") != null);
        Assert.Equal("4", Obj("Knight/arm/weapon").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("LV1", Text(Wnd + "LV"));
        Assert.Equal(1f, Img(Wnd + "KniHP").fillAmount);
        Assert.Equal(1f, Img(Wnd + "KniMP").fillAmount);
        Assert.Equal(0f, Img(Wnd + "ExpBar/Exp0").fillAmount);
        Assert.Equal("×5", Text(Wnd + "BossHP/HPBarCountTxt"));
        Assert.Equal(1f, Img(Wnd + "SkillKey1").color.a);
        // At level 1 the first skill key is fully shown, while the second has alpha 0.
        Assert.Equal(0f, Img(Wnd + "SkillKey2").color.a);
        Assert.Equal("Monster", AudioSrc.Instance.BGMAudio.clip.name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J14_KnightMovesTurnsJumpsAttacksAndCastsSkills()
    {
        Start();
        EnterLevel();
        float x0 = Knight.transform.position.x;
        Walk(1, 1);
        Assert.True(Knight.transform.position.x > x0 + 2.5f);
        Assert.Equal(1f, Pc.PlayerDir());
        float x1 = Knight.transform.position.x;
        // Holding A for 0.5 s must both turn the knight to −1 and move him back more than one
        // unit.
        Do("key A down"); Do("wait 0.5"); Do("key A up");
        Assert.Equal(-1f, Pc.PlayerDir());
        Assert.True(Knight.transform.position.x < x1 - 1f);
        Do("key D down"); Do("key D up");
        Assert.Equal(1f, Pc.PlayerDir());

        Do("click " + Wnd + "JumpKey");
        Do("wait 0.1");
        Assert.True(Knight.transform.position.y > World.GroundTop + 2.5f);
        Do("click " + Wnd + "JumpKey");
        // A second click while in the air counts a double jump.
        Assert.Equal(2, Pc.jumpCount);
        Do("wait 0.1");
        Do("click " + Wnd + "AttackKey");
        Do("wait 0.05");
        // An attack in the air plays DwonAttak, which is the clip name as the game spells it.
        Assert.Equal("DwonAttak", KniAniMng.Instance.CurrentAni);
        Do("wait 1.5");
        Assert.True(Pc.isGronud);

        // Each click 0.1 s after the last moves the combo on: Attack1, Attack2, Attack3.
        foreach (string clip in new[] { "Attack1", "Attack2", "Attack3" })
        {
            Do("click " + Wnd + "AttackKey");
            Do("wait 0.1");
            Assert.Equal(clip, KniAniMng.Instance.CurrentAni);
        }
        // The weapon trail is on right after the combo and off again one second later.
        Assert.True(Knight.GetComponent<MyWeaponTrail>().myTrail.IsTrailing);
        Do("wait 1");
        Assert.False(Knight.GetComponent<MyWeaponTrail>().myTrail.IsTrailing);

        Do("click " + Wnd + "SkillKey1");
        Do("wait 0.5");
        // After one cast MP is 475. It stays 475 when the cooling skill 1 is clicked again, and
        // when the still-locked skill 2 is clicked.
        Assert.Equal(475, Pc.currentMP);
        Assert.False(Obj(Wnd + "SkillKey1").GetComponent<MyEventSystem>().enabled);
        Assert.Equal("5", Text(Wnd + "SkillKey1/CDText"));
        Do("click " + Wnd + "SkillKey1");
        Do("click " + Wnd + "SkillKey2");
        Do("wait 0.5");
        Assert.Equal(475, Pc.currentMP);
        Do("wait 6");
        Assert.True(Obj(Wnd + "SkillKey1").GetComponent<MyEventSystem>().enabled);
        Pc.currentMP = 10;
        Do("wait 0.1");
        Do("click " + Wnd + "SkillKey6");
        Do("wait 0.5");
        // With only 10 MP, skill 6 does not cast and no MP is spent.
        Assert.Equal(10, Pc.currentMP);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15_WavesAppearAheadAndMonstersHitLessDefenceOrMiss()
    {
        Start();
        EnterLevel();
        Walk(1, 6);
        // Six seconds of walking reach no wave. After 1.5 s more, three foes are present.
        Assert.Empty(Foes());
        Walk(1, 1.5f);
        Assert.Equal(3, Foes().Length);
        for (int i = 0; i < 40 && Pc.currentHP == 7500; i++) Do("wait 0.5");
        // Waits up to 40 × 0.5 = 20 s for the first hit, which costs 150 HP at the default
        // defence.
        Assert.Equal(7350, Pc.currentHP);

        StartWith(p => p.Dodge = 1);
        EnterLevel();
        Walk(1, 7.5f);
        bool dodged = false;
        // With Dodge 1 in the save, the dodge tip must appear within 80 × 0.25 = 20 s, and HP
        // stays at 7500.
        for (int i = 0; i < 80 && !dodged; i++) { Do("wait 0.25"); dodged = Texts(Obj(Canvas + "TipsWnd").transform).Contains("闪避"); }
        Assert.True(dodged);
        Assert.Equal(7500, Pc.currentHP);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15_Mon6BleedsTheKnight()
    {
        StartWith(p => p.GameLevel = 23);
        EnterLevel(23);
        // Fights on level 23 until the knight is bleeding; after that HP must fall within 1.1 s.
        FightUntil(() => Pc.CurrentState == RoleState.StreamBlood, 120);
        int hp = Pc.currentHP;
        Do("wait 1.1");
        Assert.True(Pc.currentHP < hp);
    }

    [Fact]
    public void J16_KillsGiveDamageNumbersBarsExpCoinsAndLevelUps()
    {
        // CurrentEXP starts at 990, so the kills in the first wave are enough for a level-up.
        StartWith(p => p.CurrentEXP = 990);
        EnterLevel();
        Walk(1, 7.5f);
        FightUntil(() => Obj(Wnd + "MonsterHP").activeSelf, 30);
        Assert.True(Img(Wnd + "MonsterHP/MonsterUpHP").fillAmount < 1);
        // The damage number shown in the tips window must be one of the two amounts this test
        // accepts.
        Assert.Contains(Texts(Obj(Canvas + "TipsWnd").transform), t => t == "93" || t == "139");
        FightUntil(() => Save<PropData>("Property.json").Lv == 2, 30);
        var prop = Save<PropData>("Property.json");
        Assert.Equal(310, prop.Money);
        Assert.Equal(4, prop.Talent);
        Assert.Equal(10, prop.CurrentEXP);
        Assert.Equal("LV2", Text(Wnd + "LV"));
        // A level-up refills the knight to the new full HP in the save.
        Assert.Equal(prop.HP, Pc.currentHP);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J17_GravesBreakIntoPiecesHiddenObjectsAndWoodenWalls()
    {
        Start();
        EnterLevel();
        // The knight walks left to the grave, and one attack breaks it into a piece tagged 101.
        Walk(-1, 1.6f);
        Do("click " + Wnd + "AttackKey");
        Do("wait 0.1");
        Assert.Null(GameObject.FindWithTag("grave"));
        GameObject piece = GameObject.FindWithTag("101");
        Assert.NotNull(piece);
        Do("wait 1.5");
        for (int i = 0; i < 20 && piece != null; i++)
            Walk(piece.transform.position.x > Knight.transform.position.x ? 1 : -1, 0.1f);
        Do("wait 0.2");
        Assert.True(piece == null);
        Assert.Equal(11, Stones(101));

        Pc.currentHP = 5000;
        // The walking time is the distance to x = 10 divided by 3, the test's figure for the
        // knight's speed in units per second.
        Walk(1, (10 - Knight.transform.position.x) / 3f);
        Do("wait 1.5");
        Assert.Null(GameObject.FindWithTag("hp"));
        // 5000 + 2250 = 7250 after the hidden HP object is collected.
        Assert.Equal(7250, Pc.currentHP);

        Pc.transform.position = new Vector3(48, World.GroundTop + 1, 0);
        Do("key D down"); Do("wait 0.6"); Do("key D up");
        Do("wait 0.1");
        // Walking into the wooden wall at x = 48 costs 375 HP and throws the knight above
        // GroundTop + 2.1.
        Assert.Equal(7250 - 375, Pc.currentHP);
        Assert.True(Knight.transform.position.y > World.GroundTop + 2.1f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J18_WinningUnlocksTheNextLevelShowsRewardsAndLeadsOn()
    {
        Start();
        EnterLevel();
        int weapons = Save<PackData>("PackJosn.json").packWpnAry.Count(w => w != null && w.imgNumber < 100);
        FightUntil(() => Shown(End + "WinPanel"));
        // Winning level 1 unlocks level 2 in the save.
        Assert.Equal(2, Save<PropData>("Property.json").GameLevel);
        Assert.Equal("+300", Text(End + "WinPanel/ExpTxt"));
        Assert.Equal("+300", Text(End + "WinPanel/CoinTxt"));
        Assert.Equal("额外加成+0", Text(End + "WinPanel/AddCoinTxt"));
        Assert.True(Save<PackData>("PackJosn.json").packWpnAry.Count(w => w != null && w.imgNumber < 100) > weapons);
        int stones = Stones(101) + Stones(103) + Stones(102);
        weapons = Save<PackData>("PackJosn.json").packWpnAry.Count(w => w != null && w.imgNumber < 100);
        Do("click " + End + "WinPanel/Box0");
        Assert.True(Shown(Canvas + "AwardWnd"));
        string shown = Text(Canvas + "AwardWnd/CountText");
        // Box 0 gives either stones, with their count shown, or a weapon, with an empty count.
        // Each branch checks that the pack grew by that much.
        if (string.IsNullOrEmpty(shown))
            Assert.Equal(weapons + 1, Save<PackData>("PackJosn.json").packWpnAry.Count(w => w != null && w.imgNumber < 100));
        else
            Assert.Equal(stones + int.Parse(shown), Stones(101) + Stones(103) + Stones(102));
        // The opened box shows sprite 106.
        Assert.Equal("106", Img(End + "WinPanel/Box0").sprite.name);
        Do("click " + Canvas + "AwardWnd/ConfrimBtn");
        Do("click " + End + "WinPanel/WinNextBtn");
        Do("wait 0.2");
        // WinNextBtn loads level 2, and the knight starts it at full HP.
        Assert.True(GameObject.Find("2(Clone)") != null);
        Assert.Equal(7500, Pc.currentHP);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J12_BattleEndBoxNeedsAVideoThenOpens()
    {
        Start();
        EnterLevel();
        FightUntil(() => Shown(End + "WinPanel"));
        Do("click " + End + "WinPanel/Box1");
        // Without a ready video, clicking box 1 only shows the loading tip.
        Assert.Contains("视频正在加载中......", Texts(Obj(Canvas + "TipsWnd").transform));
        MintegralHost.AdService.MakeVideoReady("YOUR_REWARDED_VIDEO_UNIT_ID");
        Do("click " + End + "WinPanel/Box1");
        Assert.True(Shown(Canvas + "AwardWnd"));
        Assert.Equal("107", Img(End + "WinPanel/Box1").sprite.name);
        // An opened box stops catching raycasts, so it cannot be clicked again.
        Assert.False(Img(End + "WinPanel/Box1").raycastTarget);
        Do("click " + Canvas + "AwardWnd/ConfrimBtn");
        // With the pack full the video for box 2 gives nothing and leaves the box to click.
        var pack = Save<PackData>("PackJosn.json");
        // The ??= fills every empty slot among the first 32 with slot 0's item and leaves filled
        // slots as they are.
        for (int i = 0; i < 32; i++) pack.packWpnAry[i] ??= pack.packWpnAry[0];
        Write(pack, "PackJosn.json");
        MintegralHost.AdService.MakeVideoReady("YOUR_REWARDED_VIDEO_UNIT_ID");
        Do("click " + End + "WinPanel/Box2");
        Assert.Contains("背包已满，无法领取", Texts(Obj(Canvas + "TipsWnd").transform));
        // A refused reward keeps raycastTarget on, so the box can still be clicked.
        Assert.True(Img(End + "WinPanel/Box2").raycastTarget);
        Do("click " + End + "WinPanel/WinGoHomeBtn");
        Do("wait 0.2");
        Assert.Equal("MainScene", Engine.ActiveScene);
        var prop = Save<PropData>("Property.json");
        // The main city shows the saved coins, which now exceed 300.
        Assert.Equal(prop.Money.ToString(), Text(Canvas + "MainCityWnd/CoinTxt"));
        Assert.True(prop.Money > 300);
        Assert.True(Shown(Canvas + "MainCityWnd"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J19_AtZeroHpTheKnightDiesThenTheLosePanelPausesTheGame()
    {
        StartWith(p => p.HP = 50);
        EnterLevel();
        Walk(1, 7.5f);
        // With 50 HP the first wave kills the knight; the test waits up to 60 × 0.5 = 30 s.
        for (int i = 0; i < 60 && Pc.currentHP > 0; i++) Do("wait 0.5");
        Do("wait 1");
        Assert.False(Shown(End + "LoserPanel"));
        Do("wait 1");
        // The lose panel appears between one and two seconds after death and stops time.
        Assert.True(Shown(End + "LoserPanel"));
        Assert.Equal("Die", KniAniMng.Instance.CurrentAni);
        Assert.Equal(0f, Time.timeScale);
        // Task 2's progress rises to 1 with this death.
        Assert.Equal(1, Save<TaskData[]>("TaskJson.json")[2].TaskProgress);
        Do("click " + End + "LoserPanel/LoserAgainBtn");
        Do("wait 0.2");
        Assert.Equal(1f, Time.timeScale);
        // Trying again restores time and reloads level 1. HP goes back to the saved 50.
        Assert.Equal(50, Pc.currentHP);
        Assert.True(GameObject.Find("1(Clone)") != null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J20_PauseFreezesContinueResumesHomeReturns()
    {
        Start();
        EnterLevel();
        Do("click " + Wnd + "PauseBtn");
        Assert.True(Shown(Wnd + "PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        float x = Knight.transform.position.x;
        Do("key D down"); Do("wait 1"); Do("key D up");
        // While time is stopped, holding D for a second does not move the knight.
        Assert.Equal(x, Knight.transform.position.x);
        Do("click " + Wnd + "PausePanel/ContinueBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown(Wnd + "PausePanel"));
        Do("click " + Wnd + "PauseBtn");
        Do("click " + Wnd + "PausePanel/GoHomeBtn");
        Do("wait 0.2");
        Assert.Equal("MainScene", Engine.ActiveScene);
        // Going home from the pause panel restores time and switches the music to MainCity.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown(Canvas + "MainCityWnd"));
        Assert.Equal("MainCity", AudioSrc.Instance.BGMAudio.clip.name);
        Do("click " + Canvas + "MainCityWnd/PackBtn");
        Assert.True(Shown(Canvas + "PacksackWnd"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LeavingDuringACooldownLeavesTheNextBattleRunning()
    {
        Start();
        EnterLevel();
        // The first battle is left while skill 1 is still cooling down.
        Do("click " + Wnd + "SkillKey1");
        Do("wait 1");
        Do("click " + Wnd + "PauseBtn");
        Do("click " + Wnd + "PausePanel/GoHomeBtn");
        Do("wait 0.2");
        // A skill pressed in the air waits for the ground; leave before it lands.
        EnterLevel();
        // The second battle is left while a skill pressed in the air is still waiting for the
        // knight to land.
        Do("click " + Wnd + "JumpKey");
        Do("click " + Wnd + "SkillKey1");
        Do("click " + Wnd + "PauseBtn");
        Do("click " + Wnd + "PausePanel/GoHomeBtn");
        Do("wait 0.2");
        EnterLevel();
        int hp = Pc.currentHP;
        Walk(1, 7.5f);
        // In a third battle the wave must still hurt the knight within 60 × 0.5 = 30 s, which
        // shows the game was not left stopped.
        for (int i = 0; i < 60 && Pc.currentHP == hp; i++) Do("wait 0.5");
        Assert.True(Pc.currentHP < hp);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J21_PlayerTestControllerMovesTurnsAttacksAndJumps()
    {
        Start();
        // The main scene's KnightPanel answers to the same keys: D moves it right, A turns it so
        // right.x is negative, X holds isAttack on, and C lifts it.
        GameObject panel = Obj("Camera/KnightPanel");
        float x = panel.transform.position.x;
        Do("key D down"); Do("wait 0.5"); Do("key D up");
        Assert.True(panel.transform.position.x > x + 2);
        Do("key A down"); Do("wait 0.5"); Do("key A up");
        Assert.True(panel.transform.right.x < 0);
        Do("key X down");
        Assert.True(panel.GetComponent<Animator>().GetBool("isAttack"));
        Do("key X up");
        float y = panel.transform.position.y;
        Do("key C down");
        Do("wait 0.2");
        Assert.True(panel.transform.position.y > y);
        Assert.Empty(Engine.Errors);
    }
}
