using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts here: a clean save folder, a reset engine, MainScene built through host/.</summary>
public static class TestGame
{
    public static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "knight-tests-" + Environment.ProcessId);

    public static void Start(int seed = 0)
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
        if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
        Directory.CreateDirectory(SaveDir);
        World.Start(seed);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A typed command as the host takes it; fails on any message the host prints for it.</summary>
    public static void Do(string command)
    {
        string said = Program.Run(command);
        Assert.True(said == "", command + ": " + said);
    }

    public static GameObject Obj(string path)
    {
        GameObject go = Engine.FindPath(path);
        Assert.True(go != null, "no object " + path);
        return go;
    }
    public static string Text(string path) { return Obj(path).GetComponent<Text>().text; }
    public static bool Shown(string path) { GameObject go = Engine.FindPath(path); return go != null && go.activeInHierarchy; }

    public static T Save<T>(string file) { return new AnalysisJson().ReadJson<T>(Path.Combine(SaveDir, file)); }
    public static void Write<T>(T data, string file) { new AnalysisJson().WriteJson(data, Path.Combine(SaveDir, file)); }

    public const string Canvas = "GameRoot/Canvas/";
}
