/*
 * Checks start-up loading and the helpers the game rests on. These are reading the encrypted JSON
 * tables, building the main screen and the level-1 grid, and retrying a missing table. They also
 * include AES decryption with the game's key, the weighted random draw and the object pool. Some
 * tests hook Application.logMessageReceived themselves to read the lines the loader logs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
    [Fact]
    public void StartLoadsTablesAndMaterialsAndShowsTheMainScreen()
    {
        var log = new List<string>();
        // Hooked before Start, so each table's success line is caught from the first frame.
        Application.LogCallback keep = (c, s, t) => log.Add(c);
        Application.logMessageReceived += keep;
        Start(agree: false);
        Application.logMessageReceived -= keep;

        foreach (var table in new[] { "levelData", "lotteryData", "signData", "config", "onlineRewardRed" })
            Assert.Contains("成功读取" + table + ".json文本", log);
        Assert.True(ResourcesMgr.Instance.loadOver);
        var main = MainModelControl.Instance;
        Assert.True(main.gameObject.activeSelf);
        Assert.Equal("关卡1", main.levelTitle.text);
        // The main screen lists levels 1 to 4, lights level 1 and shows a diamond count of 0.
        Assert.Equal(new[] { "1", "2", "3", "4" }, main.levelList.Select(l => l.levelText.text));
        Assert.Equal(MainLevelState.Light, main.levelList[0].state);
        Assert.Equal("0", Number(main.numPosition));
        Assert.Equal(9, GemMgr.Instance.baseGemList.Count);
        // Each gem's material name equals its colour name, which shows the materials were loaded
        // and applied by colour.
        Assert.All(GemMgr.Instance.baseGemList, g => Assert.Equal(g.gemColor.ToString(), g.mMeshRenderer.material.name));
    }

    [Fact]
    public void MainScreenLightsTheSavedLevelAndPulsesTheGiftOnTheFifthOfABlock()
    {
        Set(LocalDataName.level, "7");
        Start();
        var main = MainModelControl.Instance;
        Assert.Equal("关卡7", main.levelTitle.text);
        Assert.Equal(new[] { "6:Finish", "7:Light", "8:Default", "9:Default" }, main.levelList.Select(l => l.levelText.text + ":" + l.state));
        Wait(0.25f);
        Assert.Equal(1, main.mGift.transform.localScale.x);

        Set(LocalDataName.level, "5");
        Start();
        main = MainModelControl.Instance;
        Assert.Equal("关卡5", main.levelTitle.text);
        Assert.Equal(new[] { "1", "2", "3", "4" }, main.levelList.Select(l => l.levelText.text));
        Assert.All(main.levelList, l => Assert.Equal(MainLevelState.Finish, l.state));
        Wait(0.25f);
        Assert.InRange(main.mGift.transform.localScale.x, 0.9f, 0.99f);
    }

    [Fact]
    public void MissingTableIsRequestedAgainAndLoggedUntilItIsThere()
    {
        string file = Path.Combine(Application.streamingAssetsPath, "Data", "Json", "sign.json");
        string aside = file + ".aside";
        var errors = new List<string>();
        Application.LogCallback keep = (c, s, t) => { if (t == LogType.Error) errors.Add(c); };
        // The sign table is moved aside for this run and moved back in finally, so later tests
        // still find it.
        File.Move(file, aside);
        try
        {
            Application.logMessageReceived += keep;
            Start(agree: false);
            // More than three failure errors show the loader keeps asking again. The main screen
            // stays hidden while a table is missing.
            Assert.True(errors.Count(e => e.StartsWith("读取signData.json文本失败")) > 3);
            Assert.Null(GameControl.Instance.signDataArr);
            Assert.False(MainModelControl.Instance.gameObject.activeSelf);
        }
        finally
        {
            File.Move(aside, file);
            Application.logMessageReceived -= keep;
        }
        // Once the file is back, a tenth of a second is enough for the retry to load its 7 rows
        // and show the main screen.
        Wait(0.1f);
        Assert.Equal(7, GameControl.Instance.signDataArr.Length);
        Assert.True(MainModelControl.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void ShippedTableDecryptsWithTheGameKey()
    {
        // The key is read from a fresh GameControl's aesKey field.
        CCEncryptAndDecrypt.Instance.SetAESKey(new GameObject().AddComponent<GameControl>().aesKey);
        string text = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Data", "Json", "config.json"));
        ConfigData config = JsonMapper.ToObject<ConfigData[]>(CCEncryptAndDecrypt.Instance.AESDecrypt(text))[0];
        Assert.Equal("60", config.onlineRewardTime);
        // Decrypting with a different key of the same 24-byte length must throw rather than return
        // text.
        Assert.Throws<System.Security.Cryptography.CryptographicException>(() =>
        {
            CCEncryptAndDecrypt.Instance.SetAESKey("ANOTHER_KEY_OF_24_BYTES!");
            CCEncryptAndDecrypt.Instance.AESDecrypt(text);
        });
    }

    [Fact]
    public void WeightedDrawFollowsTheWeightsAndNeverDrawsAZeroWeight()
    {
        CCRandomProbability.Instance.SetRandomProbability("test", new List<KeyValuePair<float, float>>
        {
            new KeyValuePair<float, float>(1, 0.75f), new KeyValuePair<float, float>(2, 0), new KeyValuePair<float, float>(3, 0.25f),
        });
        // 4000 draws at weight 0.75 expect about 3000 ones, and 2800 to 3200 allows for chance. A
        // key of weight 0 must never come up.
        var draws = Enumerable.Range(0, 4000).Select(_ => CCRandomProbability.Instance.GetRandomProbability("test")).ToList();
        Assert.DoesNotContain(2f, draws);
        Assert.InRange(draws.Count(k => k == 1), 2800, 3200);
    }

    [Fact]
    public void PoolReusesARecycledCopyAndMakesANewOneOtherwise()
    {
        var prefab = new GameObject("prefab");
        prefab.SetActive(false);
        var parent = new GameObject("parent").transform;
        // Two gets with no recycle give two distinct active copies. After a recycle, the first
        // copy is handed back next and made active again.
        var first = CCObjectPool.Instance.GetObj(prefab, parent);
        var second = CCObjectPool.Instance.GetObj(prefab, parent);
        Assert.NotSame(first, second);
        Assert.True(first.activeSelf);
        CCObjectPool.Instance.RecycleObj(first);
        Assert.Same(first, CCObjectPool.Instance.GetObj(prefab, parent));
        Assert.True(first.activeSelf);
    }
}
