using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program on the example's scene, with its own empty PlayerPrefs file.</summary>
public abstract class GameTest : IDisposable
{
    readonly List<string> errors = new List<string>();

    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "ballpaint-tests", GetType().Name + ".json");
        PlayerPrefs.DeleteAll();
        AndroidJavaObject.calls.Clear();
        UnityEngine.Random.InitState(7);
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception) errors.Add(condition + "\n" + stackTrace);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Assert.Empty(errors);
    }

    /// <summary>Starts the program; agree plays Android's answer to the agreement.</summary>
    protected static void Start(bool agree = true, bool redPacket = false)
    {
        GameScene.Build(redPacket);
        Wait(0.1f);
        if (agree && Time.timeScale == 0) GameScene.Send("GameControl", "AgreenAgreement");
        Wait(0.5f);
    }

    protected static void Wait(float seconds) => GameScene.Wait(seconds);

    protected static void Click(string name) => Assert.StartsWith("clicked", GameScene.Click(name));

    protected static void Tap(int gem) => GameScene.Send("Gem" + gem, "OnMouseUpAsButton");

    protected static void Play()
    {
        Click("PlayBtn");
        Wait(1);
    }

    /// <summary>Paints the gems (grid order, row by row) and loads the next ball with a colour.</summary>
    protected static void Paint(GemColor ball, params GemColor[] gems)
    {
        for (int i = 0; i < gems.Length; i++) GemMgr.Instance.baseGemList[i].SetBaseGemColor(gems[i]);
        ShootBallMgr.Instance.nowColor = ball;
    }

    /// <summary>Paints every gem red but the first, and wins with a red ball on it.</summary>
    protected static void Win()
    {
        var gems = Enumerable.Repeat(GemColor.red, GemMgr.Instance.baseGemList.Count).ToArray();
        gems[0] = GemColor.blue;
        Paint(GemColor.red, gems);
        Tap(0);
        Wait(3);
    }

    protected static GemColor[] Colours() => GemMgr.Instance.baseGemList.Select(g => g.gemColor).ToArray();

    protected static bool Open(MonoBehaviour window) => window.gameObject.activeSelf;

    /// <summary>The number that a NumberPrefab under this position shows.</summary>
    protected static string Number(GameObject position) => GameScene.Shown(position);

    protected static bool Sent(string call) => AndroidJavaObject.calls.Contains(call);

    protected static int Diamonds() => DiamondControl.Instance.DiamondNum();

    protected static void Set(LocalDataName key, string value) => CCLocalData.Instance.SetLocalData(key.ToString(), value);
}
