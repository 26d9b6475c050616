using System.Linq;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;
using static TestGame;

public class BattleTests
{
    const string Wnd = "GameRoot/Canvas/BattleWnd(Clone)/";
    const string End = "GameRoot/Canvas/BattleEndWnd(Clone)/";

    static void EnterLevel(int level = 1)
    {
        Do("click " + Canvas + "MainCityWnd/SelGameBtn");
        Do("click " + Canvas + "SelGameWnd/Content/" + level);
        Do("wait 0.2");
    }
    static GameObject Knight { get { return GameObject.Find("Knight"); } }
    static PlayerControl Pc { get { return Knight.GetComponent<PlayerControl>(); } }
    static GameObject[] Foes()
    {
        return GameObject.FindGameObjectsWithTag("Monster").Concat(GameObject.FindGameObjectsWithTag("Boss"))
            .Where(m => !m.GetComponent<MonsterConRoot>().isDie).ToArray();
    }
    static void Face(float dir)
    {
        if (Pc.PlayerDir() == dir) return;
        string key = dir > 0 ? "RightKey" : "LeftKey";
        Do("press " + Wnd + key);
        Do("release " + Wnd + key);
    }
    /// <summary>Walks one way, jumping the wooden wall when it stands just ahead.</summary>
    static void Walk(float dir, float seconds)
    {
        string key = dir > 0 ? "RightKey" : "LeftKey";
        float wall = (GameObject.FindWithTag("wooden").transform.position.x - Knight.transform.position.x) * dir;
        Do("press " + Wnd + key);
        if (wall > 0 && wall < 1.5f) { Do("click " + Wnd + "JumpKey"); seconds = 0.8f; }
        Do("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Do("release " + Wnd + key);
    }
    /// <summary>Plays as a player would: walks right to the next wave and fights the nearest monster.</summary>
    static void FightUntil(System.Func<bool> done, float seconds = 300)
    {
        for (float t = 0; t < seconds && !done(); t += 0.3f)
        {
            Assert.True(Pc.currentHP > 0, "the knight died");
            GameObject[] foes = Foes();
            if (foes.Length == 0) { Walk(1, 0.3f); continue; }
            GameObject m = foes.OrderBy(f => Mathf.Abs(f.transform.position.x - Knight.transform.position.x)).First();
            float dx = m.transform.position.x - Knight.transform.position.x;
            if (Mathf.Abs(dx) > 1f) { Walk((dx > 0 ? 1f : -1f), 0.15f); Do("wait 0.15"); }
            else { Face((dx > 0 ? 1f : -1f)); Do("click " + Wnd + "AttackKey"); Do("wait 0.3"); }
        }
        Assert.True(done(), "not done in time\n" + string.Join("\n", Program.Show().Split((char)10).Where(l => l.StartsWith("knight") || l.StartsWith("monster") || l.StartsWith("boss"))) + string.Join("\n", Engine.Errors.Take(3)));
    }

    [Fact]
    public void J18_WinningLevelOneUnlocksNextAndShowsRewards()
    {
        Start();
        EnterLevel();
        FightUntil(() => Shown(End + "WinPanel"));
        Assert.Equal(2, Save<PropData>("Property.json").GameLevel);
        Assert.Equal("+300", Text(End + "WinPanel/ExpTxt"));
        Assert.Equal("+300", Text(End + "WinPanel/CoinTxt"));
        Assert.Empty(Engine.Errors);
    }
}
