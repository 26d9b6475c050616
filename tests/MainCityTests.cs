using System.IO;
using UnityEngine;
using UnityHost;
using Xunit;
using static TestGame;

public class MainCityTests
{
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
        Assert.Equal("MainCity", AudioSrc.Instance.BGMAudio.clip.name);
        Assert.True(AudioSrc.Instance.BGMAudio.isPlaying);

        // A second start keeps the saved money.
        var prop = Save<PropData>("Property.json");
        prop.Money = 1234;
        Write(prop, "Property.json");
        World.Start();
        Assert.Equal("1234", Text(Canvas + "MainCityWnd/CoinTxt"));
    }
}
