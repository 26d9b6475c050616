// The host's part of Unity: the scenes (MainScene, PlayGameScene), the prefabs the game loads, the animator
// tables and the inspector's field values, built as the game's code walks them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

public static class World
{
    /// <summary>Resets the engine, registers scenes and prefabs, loads MainScene and runs its first frames.</summary>
    public static void Start(int seed = 0)
    {
        // Scenes and prefabs are registered before LoadScene, so both are known by the time
        // MainScene's builder and its components run.
        Engine.Reset();
        Engine.SetSeed(seed);
        Engine.RegisterScene("MainScene", BuildMainScene);
        Engine.RegisterScene("PlayGameScene", BuildBattleScene);
        RegisterPrefabs();
        Engine.LoadScene("MainScene");
        Engine.Step(3);
    }

    // ---------- helpers ----------
    static GameObject Obj(string name, Transform parent, params Type[] comps)
    {
        var go = new GameObject(name, comps);
        // SetParent with worldPositionStays false keeps the new object's local position, rotation
        // and scale as they are, so callers set localPosition afterwards relative to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }
    static GameObject UI(string name, Transform parent, params Type[] comps)
    {
        // RectTransform is placed first in the component list, so every UI object gets one instead
        // of a plain Transform.
        return Obj(name, parent, new[] { typeof(RectTransform) }.Concat(comps).ToArray());
    }
    static T Add<T>(string name, Transform parent) where T : Component
    {
        // Asking for Transform or RectTransform gives a bare UI object and returns its transform;
        // Button and Toggle come with an Image beside them; any other type is added alone on a UI
        // object.
        if (typeof(T) == typeof(Transform) || typeof(T) == typeof(RectTransform)) return UI(name, parent).transform as T;
        if (typeof(T) == typeof(Button)) return UI(name, parent, typeof(Image), typeof(Button)).GetComponent<T>();
        if (typeof(T) == typeof(Toggle)) return UI(name, parent, typeof(Image), typeof(Toggle)).GetComponent<T>();
        return UI(name, parent, typeof(T)).GetComponent<T>();
    }
    static Button[] Buttons(Transform parent, params string[] names) { return names.Select(n => Add<Button>(n, parent)).ToArray(); }
    /// <summary>
    /// A 64 by 64 texture named after its use, wrapped in a sprite covering the whole texture with
    /// its pivot at the bottom-left corner.
    /// </summary>
    static Sprite Blank(string name) { return Sprite.Create(new Texture2D(64, 64) { name = name }, new Rect(0, 0, 64, 64), Vector2.zero); }

    /// <summary>The inspector's part: each public UI field still empty gets a child of the window named after it.</summary>
    static void Fill(Component wnd, params string[] skip)
    {
        foreach (FieldInfo f in wnd.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields declared on WindowRoot itself, names in skip, and fields already holding a
            // live object are passed over; a value that is not a UnityEngine.Object casts to null
            // and so is not skipped here.
            if (f.DeclaringType == typeof(WindowRoot) || skip.Contains(f.Name) || (f.GetValue(wnd) as UnityEngine.Object) != null) continue;
            Transform t = wnd.transform;
            // Only Text, Image, Button, GameObject and Transform fields are created; arrays and
            // other types give null and stay as they were, so array fields such as SelfUIBtn are
            // assigned by the builders themselves.
            object v = f.FieldType == typeof(Text) ? Add<Text>(f.Name, t)
                     : f.FieldType == typeof(Image) ? Add<Image>(f.Name, t)
                     : f.FieldType == typeof(Button) ? Add<Button>(f.Name, t)
                     : f.FieldType == typeof(GameObject) ? UI(f.Name, t, typeof(Image))
                     : f.FieldType == typeof(Transform) ? Add<Transform>(f.Name, t)
                     : (object)null;
            if (v != null) f.SetValue(wnd, v);
        }
    }
    static T Window<T>(Transform canvas) where T : WindowRoot
    {
        // Each window is a UI child of the canvas named after its class, with an Image and the
        // window component itself.
        return UI(typeof(T).Name, canvas, typeof(Image), typeof(T)).GetComponent<T>();
    }

    // ---------- MainScene ----------
    static void BuildMainScene()
    {
        GameObject root = Obj("GameRoot", null, typeof(GameRoot), typeof(ResSrc), typeof(AudioSrc), typeof(AudioSource), typeof(AudioSource),
                              typeof(MainCityUISys), typeof(TimeTool), typeof(MyAds));
        Transform canvas = UI("Canvas", root.transform).transform;

        var main = Window<MainCityWnd>(canvas);
        // The order of these names fixes SelfUIBtn's indices, which MainCityWnd.Init reads as 0
        // level select through 5 store.
        main.SelfUIBtn = Buttons(main.transform, "SelGameBtn", "PackBtn", "SkillBtn", "PropertyBtn", "TaskBtn", "StoreBtn");
        Fill(main);
        var ads = root.GetComponent<MyAds>();
        // ShowWall is wired here, while the window's own six buttons are wired by
        // MainCityWnd.Init.
        ads.ShowWall = Add<Button>("ShowWall", main.transform);
        ads.ShowWall.onClick.AddListener(ads.ShowAppWall);
        ads.LoadAds = Add<Text>("LoadAds", main.transform);

        var sel = Window<SelGameWnd>(canvas);
        sel.Content = Add<Transform>("Content", sel.transform);
        // Forty level entries named 1 to 40, one for each level prefab registered below, all start
        // with the sprite named by DataMsg.LevelLockName.
        for (int i = 1; i <= 40; i++) Add<Image>(i.ToString(), sel.Content).sprite = Blank(DataMsg.LevelLockName);
        Fill(sel);

        var pack = Window<PacksackWnd>(canvas);
        pack.PackSolts = UI("PackSolts", pack.transform, typeof(Image)).transform;
        pack.PackSolts.tag = "Pack";
        for (int i = 0; i < 32; i++) Add<Image>(i.ToString(), pack.PackSolts).tag = "slot";
        pack.WpnItemProp = UI("WpnItemProp", pack.transform, typeof(Image));
        Transform wp = pack.WpnItemProp.transform;
        // Each name has to match a public field of PacksackWnd exactly; otherwise GetField gives
        // null and the SetValue call throws.
        foreach (string n in new[] { "WpnNameTxt", "WpnLvTxt", "KindTxt", "QualityTxt", "WpnAtkTxt", "wpnContentTxt", "wpnIntroduceTxt", "WpnSellTxt" })
            typeof(PacksackWnd).GetField(n).SetValue(pack, Add<Text>(n, wp));
        pack.WpnPropTxt = new[] { Add<Text>("WpnPropTxt0", wp), Add<Text>("WpnPropTxt1", wp), Add<Text>("WpnPropTxt2", wp) };
        pack.WpnImg = Add<Image>("WpnImg", wp);
        pack.StoneItemProp = UI("StoneItemProp", pack.transform, typeof(Image));
        foreach (string n in new[] { "StoneNameTxt", "StoneIntroduceTxt", "StoneTipsTxt", "StoneSellTxt" })
            typeof(PacksackWnd).GetField(n).SetValue(pack, Add<Text>(n, pack.StoneItemProp.transform));
        pack.SelfUIBtn = Buttons(pack.transform, "QuitBtn", "WearBtn", "ChangePropBtn", "QualityBtn", "SplitBtn", "SellBtn");
        pack.WearWpnImg = Add<Image>("WearWpnImg", pack.transform).transform;
        // Fill runs last so it only creates the fields the lines above left empty.
        Fill(pack);

        var skill = Window<SkillWnd>(canvas);
        skill.SkillFather = Add<Transform>("SkillFather", skill.transform);
        // Skills 1 to 8 each carry a child image named Selected.
        skill.Skills = Enumerable.Range(1, 8).Select(i =>
        {
            Transform s = Add<Image>("Skill" + i, skill.SkillFather).transform;
            Add<Image>("Selected", s);
            return s;
        }).ToArray();
        skill.SkillMsg = UI("SkillMsg", skill.transform, typeof(Image));
        foreach (string n in new[] { "SkillNameTxt", "StudyLvTxt", "CDTxt", "expendMpTxt", "sklMsgTxt" })
            typeof(SkillWnd).GetField(n).SetValue(skill, Add<Text>(n, skill.SkillMsg.transform));
        Fill(skill);

        var prop = Window<PropertyWnd>(canvas);
        prop.LeftBtn = Buttons(prop.transform, "StrengthLeft", "PowerLeft", "MindLeft", "ArmorLeft");
        prop.RightBtn = Buttons(prop.transform, "StrengthRight", "PowerRight", "MindRight", "ArmorRight");
        Fill(prop);

        // TaskWnd gets all of its fields from Fill.
        Fill(Window<TaskWnd>(canvas));

        var store = Window<StroeWnd>(canvas);
        store.AdsBtn = Add<Button>("AdsBtn", store.transform);
        // The ads button carries a label reading 免费 and an empty Countdown text as named children.
        Add<Text>("Free", store.AdsBtn.transform).text = "免费";
        Add<Text>("Countdown", store.AdsBtn.transform);
        Fill(store);

        var change = Window<PropChgeWnd>(canvas);
        // Three toggles Prop0 to Prop2, each with a Label text and an Effect child.
        change.Prop = Enumerable.Range(0, 3).Select(i =>
        {
            Toggle t = Add<Toggle>("Prop" + i, change.transform);
            Add<Text>("Label", t.transform);
            Add<Transform>("Effect", t.transform);
            return t;
        }).ToArray();
        Fill(change);

        Fill(Window<ConfirmWnd>(canvas));
        var award = Window<AwardWnd>(canvas);
        Fill(award);
        Fill(Window<LoadWnd>(canvas));
        // TipsWnd is created without Fill, so its public UI fields keep whatever the component
        // itself gives them.
        Window<TipsWnd>(canvas);

        UI("MainCityParticle", root.transform);
        Obj("UICamera", root.transform, typeof(Camera)).transform.localPosition = new Vector3(0, 0, -10);

        // The main city's knight on show; Player.cs is its keyboard test controller.
        GameObject cam = Obj("Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        // Worked position: the camera sits at z -10, so the panel's local (0, -2, 10) puts it at
        // world (0, -2, 0); its 1 by 2 box reaches down to y -3, where the Stage's top lies.
        GameObject panel = Obj("KnightPanel", cam.transform, typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Player));
        panel.transform.localPosition = new Vector3(0, -2, 10);
        panel.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        panel.GetComponent<Animator>().runtimeAnimatorController = new AnimatorTable { startClip = "Idle" };
        Obj("body upper", panel.transform);
        Obj("sword", panel.transform.Find("body upper"), typeof(SpriteRenderer));
        Obj("PivotPoint", panel.transform);
        // The Stage at world y -3.5 with a 30 by 1 box spans y -4 to -3 and x -15 to 15.
        Obj("Stage", cam.transform, typeof(BoxCollider2D)).transform.localPosition = new Vector3(0, -3.5f, 10);
        cam.transform.Find("Stage").GetComponent<BoxCollider2D>().size = new Vector2(30, 1);
    }

    // ---------- PlayGameScene ----------
    static void BuildBattleScene()
    {
        Obj("BattleSys", null, typeof(BattleSys), typeof(KniAniMng), typeof(BattleUISys), typeof(KniSkillEffect));
        GameObject cam = Obj("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        // With GroundTop -5 the battle camera sits at y -2, three units above the ground's top.
        cam.transform.position = new Vector3(0, GroundTop + 3, -10);
    }

    // ---------- prefabs ----------
    static void RegisterPrefabs()
    {
        Engine.RegisterPrefab(DataPath.KnightPre, Knight);
        for (int i = 1; i <= 10; i++)
        {
            // Each pass copies the counter into its own variable, because a for loop's variable is
            // shared by every lambda that captures it and would read 11 by the time a prefab is
            // built.
            int n = i;
            Engine.RegisterPrefab(DataPath.MonsterPre + "Mon" + n, () => Monster(n));
        }
        Engine.RegisterPrefab(DataPath.MonsterPre + "Birth", () => Effect("Birth"));
        for (int i = 1; i <= 40; i++)
        {
            int n = i;
            Engine.RegisterPrefab(DataPath.BattleScenePre + n, () => Level(n));
        }
        Engine.RegisterPrefab(DataPath.BattleUIPre + "BattleWnd", BattleWndPrefab);
        Engine.RegisterPrefab(DataPath.BattleUIPre + "BattleEndWnd", BattleEndWndPrefab);
        foreach (string n in new[] { "Effect10_1", "Effect10_2", "Effect10_3", "Effect10_4", "Effect2", "Effect3", "Effect4_1", "Effect4_2",
                 "Effect5_1", "Effect5_2", "Effect5_3", "Effect5_4", "Effect6", "Effect7_1", "Effect7_2", "Effect7_3", "Effect8_1", "Effect8_2",
                 "Effect8_3", "Effect8_4", "Effect8_5", "Effect9_2", "Effect9_3", "Effect9_4", "FlareLight", "FlareLightPink",
                 "GetSceneObj", "HurtStoneEfct", "KniAtkEfect", "MonAtkEfect", "MonDieEfct" })
        {
            string name = n;
            Engine.RegisterPrefab(DataPath.BattleEfctpre + name, () => Effect(name));
        }
        // Mon9's drops fall through everything.
        Engine.RegisterPrefab(DataPath.BattleEfctpre + "Effect9_1", () => { var go = Effect("Effect9_1"); go.AddComponent<Rigidbody2D>().gravityScale = 3; return go; });
        foreach (string n in new[] { "AttackEffect1", "AttackEffect2", "AttackEffect3", "DownAttack", "JumpEffect", "SkillEffect1", "SkillEffect2_1",
                 "SkillEffect2_2", "SkillEffect3", "SkillEffect4_1", "SkillEffect4_2", "SkillEffect5", "SkillEffect6", "SkillEffect7", "SkillEffect8" })
        {
            string name = n;
            Engine.RegisterPrefab(DataPath.SkillEffPre + name, () => Effect(name));
        }
        Engine.RegisterPrefab(DataPath.UIpre + "AwardEffect", () => Effect("AwardEffect"));
        Engine.RegisterPrefab(DataPath.UIpre + "levelup", () => Effect("levelup"));
        Engine.RegisterPrefab(DataPath.UIpre + "TipsImg", () => { var go = UI("TipsImg", null, typeof(Image)); Add<Text>("Text", go.transform); return go; });
        Engine.RegisterPrefab(DataPath.UIpre + "HurtValue", () => UI("HurtValue", null, typeof(Text)));
        Engine.RegisterPrefab(DataPath.UIpre + "RoleState", () => UI("RoleState", null, typeof(Text)));
        Engine.RegisterPrefab(DataPath.UIpre + "FallWpnTxt", () =>
        {
            var go = UI("FallWpnTxt", null, typeof(Text));
            Add<Text>("Outline", Add<Transform>("Back", go.transform));
            return go;
        });
        Engine.RegisterPrefab(DataPath.UIpre + "PackWeap", () =>
        {
            var go = UI("PackWeap", null, typeof(Image));
            go.tag = "PackObj";
            Add<Text>("Count", go.transform);
            return go;
        });
        Engine.RegisterPrefab(DataPath.UIpre + "TaskPre", () =>
        {
            var go = UI("TaskPre", null, typeof(Image));
            Add<Text>("TaskHead", go.transform);
            Add<Image>("AwardImg", go.transform);
            Add<Text>("AwardCtent", go.transform);
            Add<Text>("AwardMsg", go.transform);
            Add<Image>("Fill", Add<Image>("Bar", go.transform).transform);
            Add<Text>("Progress", go.transform);
            Add<Image>("Claimed", Add<Image>("ClaimBtn", go.transform).transform).enabled = false;
            return go;
        });
        // Drops differ only in name, layer and tag: 101 goes on layer 14 with tag 101, the rest on
        // layer 8, untagged.
        Engine.RegisterPrefab(DataPath.Fallpre + "Wpn", () => Drop("Wpn", 8, "Untagged"));
        Engine.RegisterPrefab(DataPath.Fallpre + "Coin", () => Drop("Coin", 8, "Untagged"));
        Engine.RegisterPrefab(DataPath.Fallpre + "102", () => Drop("102", 8, "Untagged"));
        Engine.RegisterPrefab(DataPath.Fallpre + "101", () => Drop("101", 14, "101"));
    }

    /// <summary>Effects and art are blank placeholders; a few parts as children for the code that walks them.</summary>
    static GameObject Effect(string name)
    {
        var go = Obj(name, null, typeof(SpriteRenderer));
        for (int i = 0; i < 3; i++) Obj("part" + i, go.transform, typeof(SpriteRenderer));
        return go;
    }

    static GameObject Drop(string name, int layer, string tag)
    {
        var go = Obj(name, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
        go.GetComponent<SpriteRenderer>().sprite = Blank(name);
        go.layer = layer;
        go.tag = tag;
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        go.GetComponent<Rigidbody2D>().gravityScale = 3;
        return go;
    }

    public static AnimatorTable KnightAnimator()
    {
        var t = new AnimatorTable { parameter = DataMsg.Condition };
        // The numbers are the values of the DataMsg.Condition parameter that select each clip,
        // paired with its length: condition 3 plays Attack1 at 0.4.
        t.Add(0, "Idle", 1f).Add(1, "Walk", 0.8f).Add(2, "Jump", 0.8f).Add(3, "Attack1", 0.4f).Add(4, "Attack2", 0.4f).Add(5, "Attack3", 0.5f);
        // The skill clips play to their end (exit time), each as long as KniSkillEffect's timers for it.
        float[] skillLengths = { 2.2f, 0.7f, 1.5f, 1.5f, 2f, 0.4f, 1f, 1.4f };
        // Skill i takes condition 5 + i and length skillLengths[i - 1], so Skill1 is condition 6
        // at 2.2 and Skill8 condition 13 at 1.4; Add returns the table, whose clips entry for that
        // condition goes into toEnd.
        for (int i = 1; i <= 8; i++) t.toEnd.Add(t.Add(5 + i, "Skill" + i, skillLengths[i - 1]).clips[5 + i]);
        t.Add(14, "Hurt", 0.4f).Add(15, "HurtFly", 0.6f).Add(16, "Die", 1f).Add(17, "DwonAttak", 0.5f);
        // The three ground attacks and the down attack fire heroAttack and HeroHeadAttack;
        // heroAttack is the MyWeaponTrail method that sets and starts the weapon trail.
        foreach (string clip in new[] { "Attack1", "Attack2", "Attack3", "DwonAttak" }) t.events[clip] = new[] { "heroAttack", "HeroHeadAttack" };
        return t;
    }

    /// <summary>Longer clips where a kind's code checks its attack clip later (MonAniMng leaves a clip past 90%).</summary>
    static readonly (int mon, string clip, float length)[] LongClips =
        { (7, "Attack1", 3.5f), (7, "Attack2", 1.5f), (9, "Attack2", 5.5f), (10, "Attack2", 1.5f), (10, "Attack3", 3f) };

    public static AnimatorTable MonsterAnimator(int n)
    {
        var t = new AnimatorTable { parameter = DataMsg.Condition };
        // Monsters share conditions 0 to 6; every clip starts at its default length before the
        // per-kind overrides.
        t.Add(0, "Walk", 1f).Add(1, "Attack1", 0.8f).Add(2, "Hurt", 0.4f).Add(3, "HurtFly", 0.8f).Add(4, "Die", 1f)
         .Add(5, "Attack2", 1f).Add(6, "Attack3", 1f);
        // Overrides apply only to the kind named in LongClips: Mon9's Attack2 runs 5.5 instead of
        // 1, while Mon3 keeps all defaults.
        foreach (var (mon, clip, length) in LongClips) if (mon == n) t.lengths[clip] = length;
        // Attack1 fires heroAttack, which MyWeaponTrail handles on the kinds that have one (Mon1,
        // Mon2 and Mon6 below).
        t.events["Attack1"] = new[] { "heroAttack" };
        return t;
    }

    static GameObject Knight()
    {
        var k = Obj("Knight", null, typeof(PlayerControl), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator),
                    typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(WeaponTrail), typeof(WeaponTrail), typeof(WeaponTrail),
                    typeof(MyWeaponTrail), typeof(MyWeaponTrai2), typeof(MyWeapHeadTrail));
        k.tag = "Knight";
        k.layer = 9;
        // Worked height: the knight starts at y GroundTop + 1 = -4 with a 1 by 2 box, so its
        // bottom is at -5, exactly the ground's top.
        k.transform.position = new Vector3(0, GroundTop + 1, 0);
        k.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        k.GetComponent<Rigidbody2D>().gravityScale = 6;
        k.GetComponent<Animator>().runtimeAnimatorController = KnightAnimator();
        // GetComponents returns the three trails in the order they were added, pairing trail 0, 1
        // and 2 with MyWeaponTrail, MyWeaponTrai2 and MyWeapHeadTrail in turn.
        WeaponTrail[] trails = k.GetComponents<WeaponTrail>();
        k.GetComponent<MyWeaponTrail>().myTrail = trails[0];
        k.GetComponent<MyWeaponTrai2>().myTrail = trails[1];
        k.GetComponent<MyWeapHeadTrail>().myTrail = trails[2];
        Obj("body", k.transform, typeof(SpriteRenderer));
        Obj("weapon", Obj("arm", k.transform).transform, typeof(SpriteRenderer));
        Obj("head", k.transform, typeof(SpriteRenderer));
        Obj("legs", k.transform, typeof(SpriteRenderer));
        var pivot = Obj("PivotPoint", k.transform);
        // The ground rays start at local y -1.02, just under the box's bottom edge at -1, one on
        // each side of centre.
        Obj("RayToGroundLeft", k.transform).transform.localPosition = new Vector3(-0.3f, -1.02f, 0);
        Obj("RayToGroundRight", k.transform).transform.localPosition = new Vector3(0.3f, -1.02f, 0);
        Obj("Center", k.transform).transform.localPosition = new Vector3(0, -0.2f, 0);
        k.GetComponent<PlayerControl>().pivotPoint = pivot.transform;
        return k;
    }

    static readonly Type[] MonsterTypes = { typeof(Mon1), typeof(Mon2), typeof(Mon3), typeof(Mon4), typeof(Mon5), typeof(Mon6), typeof(Mon7), typeof(Mon8), typeof(Mon9), typeof(Mon10) };

    static GameObject Monster(int n)
    {
        // MonsterTypes is zero-based, so kind n takes entry n - 1: Mon3 gets typeof(Mon3).
        var m = Obj("Mon" + n, null, MonsterTypes[n - 1], typeof(MonAniMng), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
        m.tag = "Monster";
        m.layer = 10;
        m.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        m.GetComponent<Rigidbody2D>().gravityScale = 6;
        m.GetComponent<Animator>().runtimeAnimatorController = MonsterAnimator(n);
        // Mon8's body lies one unit below its pivot (SkillReleaser takes its hit point there).
        if (n == 8) m.GetComponent<BoxCollider2D>().offset = new Vector2(0, -1);
        // Eleven SpriteRenderer parts, each with a child named point.
        for (int i = 0; i < 11; i++) Obj("point", Obj("part" + i, m.transform, typeof(SpriteRenderer)).transform);
        if (n == 1 || n == 2 || n == 6)
        {
            // Mon1, Mon2 and Mon6 get a trail and its driver added at build time rather than in
            // the component list.
            m.AddComponent<MyWeaponTrail>().myTrail = m.AddComponent<WeaponTrail>();
        }
        return m;
    }

    /// <summary>The top of the levels' ground: low enough that a standing Mon8 is below y -1.8 (Mon8.cs).</summary>
    public const float GroundTop = -5;

    /// <summary>Level N: ground walled at both ends, five wave triggers ahead, a step to walk under, a grave behind the start, hidden hp/mp/103 objects and a low wooden wall.</summary>
    static GameObject Level(int n)
    {
        // The level's script is looked up by name in the Game assembly, Scene_1 for level 1, and
        // added to the root.
        var level = Obj(n.ToString(), null, Type.GetType("Scene_" + n + ", Game"));
        level.tag = DataMsg.CurrentBattleScene;
        // The level root sits at y GroundTop, so every local y below is measured from the ground's
        // top.
        level.transform.position = new Vector3(0, GroundTop, 0);
        GameObject Box(string name, string tag, float x, float y, float w, float h, bool trigger = false)
        {
            var go = Obj(name, level.transform, typeof(BoxCollider2D), typeof(SpriteRenderer));
            go.GetComponent<SpriteRenderer>().sprite = Blank(name);
            go.tag = tag;
            go.transform.localPosition = new Vector3(x, y, 0);
            go.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
            go.GetComponent<BoxCollider2D>().isTrigger = trigger;
            return go;
        }
        // Ground spans local x -20 to 140 with its top at local y 0: centre 60, width 160, centre
        // y -0.5, height 1.
        Box("Ground", "Ground", 60, -0.5f, 160, 1);
        // The walls, 1 wide and centred at -20.5 and 140.5, touch the ground's ends and rise from
        // y 0 to 20.
        Box("WallLeft", "Untagged", -20.5f, 10, 1, 20);
        Box("WallRight", "Untagged", 140.5f, 10, 1, 20);
        // Markers Collision1 to Collision5 stand at x 30, 45, 60, 75 and 90, ahead of the start at
        // x 0.
        for (int i = 1; i <= 5; i++) Obj("Collision" + i, level.transform).transform.localPosition = new Vector3(15 + 15 * i, 0, 0);
        // The step's underside is at y 2.25 (2.5 minus half of 0.5), above the top of a 2-high
        // knight standing at 0, leaving 0.25 to walk under.
        Box("Step", "Step", 24, 2.5f, 3, 0.5f);
        Box("Grave", "grave", -6, 0.5f, 1, 1);
        // The hp, mp and 103 pickups are 0.6 square triggers at x 10, 12 and 14, tagged with their
        // own names and with their sprites disabled.
        foreach (var (tag, x) in new[] { ("hp", 10f), ("mp", 12f), ("103", 14f) })
            Box(tag, tag, x, 1, 0.6f, 0.6f, true).GetComponent<SpriteRenderer>().enabled = false;
        // The wooden wall, 0.5 high and centred at 0.25, stands on the ground from y 0 to 0.5.
        Box("WoodenWall", "wooden", 50, 0.25f, 0.5f, 0.5f);
        // MapLeft at x -9 and MapRight at x 140 carry the MapCollision tag but no collider.
        Obj("MapLeft", level.transform).tag = "MapCollision";
        level.transform.Find("MapLeft").localPosition = new Vector3(-9, 0, 0);
        Obj("MapRight", level.transform).tag = "MapCollision";
        level.transform.Find("MapRight").localPosition = new Vector3(140, 0, 0);
        return level;
    }

    static GameObject BattleWndPrefab()
    {
        var go = UI("BattleWnd", null, typeof(Image), typeof(BattleWnd));
        var w = go.GetComponent<BattleWnd>();
        string[] keys = { "LeftKey", "RightKey", "AttackKey", "JumpKey", "SkillKey1", "SkillKey2", "SkillKey3", "SkillKey4", "SkillKey5", "SkillKey6", "SkillKey7", "SkillKey8" };
        // Keys keep this order in w.Key: left, right, attack, jump, then skills 1 to 8 at indices
        // 4 to 11; each CDMask starts at fill 0.
        w.Key = keys.Select(n =>
        {
            Image key = Add<Image>(n, go.transform);
            Add<Image>("CDMask", key.transform).fillAmount = 0;
            Add<Text>("CDText", key.transform);
            return key;
        }).ToArray();
        w.PausePanel = UI("PausePanel", go.transform, typeof(Image));
        w.GoHomeBtn = Add<Button>("GoHomeBtn", w.PausePanel.transform);
        w.ContinueBtn = Add<Button>("ContinueBtn", w.PausePanel.transform);
        // Ten Exp images under a grid layout make up the experience bar.
        w.ExpBar = UI("ExpBar", go.transform, typeof(GridLayoutGroup)).transform;
        for (int i = 0; i < 10; i++) Add<Image>("Exp" + i, w.ExpBar);
        w.MonsterHP = UI("MonsterHP", go.transform, typeof(Image));
        w.MonsterImg = Add<Image>("MonsterImg", w.MonsterHP.transform);
        w.MonsterDownHP = Add<Image>("MonsterDownHP", w.MonsterHP.transform);
        w.MonsterUpHP = Add<Image>("MonsterUpHP", w.MonsterHP.transform);
        w.BossHP = UI("BossHP", go.transform, typeof(Image));
        w.BossImg = Add<Image>("BossImg", w.BossHP.transform);
        w.BossDownHP = Add<Image>("BossDownHP", w.BossHP.transform);
        w.BossUpHP = Add<Image>("BossUpHP", w.BossHP.transform);
        w.HPBarCountTxt = Add<Text>("HPBarCountTxt", w.BossHP.transform);
        w.MonStateTxt = UI("MonStateTxt", go.transform, typeof(Text));
        // The state text gets its fixed 霸体 label here and starts hidden.
        w.MonStateTxt.GetComponent<Text>().text = "霸体";
        w.MonStateTxt.SetActive(false);
        Fill(w);
        return go;
    }

    static GameObject BattleEndWndPrefab()
    {
        var go = UI("BattleEndWnd", null, typeof(Image), typeof(BattleEndWnd));
        var w = go.GetComponent<BattleEndWnd>();
        w.WinPanel = UI("WinPanel", go.transform, typeof(Image));
        Transform win = w.WinPanel.transform;
        w.WinGoHomeBtn = Add<Button>("WinGoHomeBtn", win);
        w.WinAginBtn = Add<Button>("WinAginBtn", win);
        w.WinNextBtn = Add<Button>("WinNextBtn", win);
        w.ExpTxt = Add<Text>("ExpTxt", win);
        w.AddExpTxt = Add<Text>("AddExpTxt", win);
        w.CoinTxt = Add<Text>("CoinTxt", win);
        w.AddCoinTxt = Add<Text>("AddCoinTxt", win);
        // Three boxes, Box0 to Box2, each with a Lid child, go into BoxImg.
        w.BoxImg = Enumerable.Range(0, 3).Select(i =>
        {
            Image box = Add<Image>("Box" + i, win);
            Add<Image>("Lid", box.transform);
            return box;
        }).ToArray();
        w.LoserPanel = UI("LoserPanel", go.transform, typeof(Image));
        w.LoserGoHomeBtn = Add<Button>("LoserGoHomeBtn", w.LoserPanel.transform);
        w.LoserAgainBtn = Add<Button>("LoserAgainBtn", w.LoserPanel.transform);
        // Box is excluded from Fill, so that field is not filled with a made-up object.
        Fill(w, "Box");
        return go;
    }
}
