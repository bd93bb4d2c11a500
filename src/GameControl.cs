/*
 * Drives the game's life cycle: setup on start, round start, reset, win or loss, and revive. It
 * also loads the five encrypted JSON tables from StreamingAssets. Start sets the decryption key,
 * reads the saved level and starts one loading coroutine per table. Each table's Init method
 * decrypts and parses its table, sets its flag and calls LoadAllResourcesOver. The main screen is
 * built only once all five flags and ResourcesMgr.loadOver are true, whatever order they finish
 * in. Other code reaches the level, the loaded tables and the play flags through the static
 * Instance, and the class changes GemMgr's isOver and isCanHit flags as rounds start and end.
 */
using DG.Tweening;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class GameControl : MonoBehaviour
{
    private static GameControl instance;
    public static GameControl Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Handed to the encryption helper in Start, before any table is read, because every Init
    /// method decrypts with it.
    /// </summary>
    public string aesKey = "YOUR_AES_KEY_PLACEHOLDER";

    public string levelDataTextName = "ballPaint3d";

    public string lotteryTextName = "lottery";

    public string signTextName = "sign";

    public string configTextName = "config";

    public string onlineRewardRedTextName = "onlineRewardRed";

    public string shootBallColorConfigName = "shootBallColorConfig";
    
    public string lotteryConfigName = "lotteryConfig";
     
    public string lotteryConfigName2 = "lotteryConfig2";

    //数据存储的文件夹
    private string jsonPath = System.IO.Path.Combine(Application.streamingAssetsPath, "Data", "Json");
     
    //存储管卡数据
    private LevelData[] levelDataArr;

    [HideInInspector]
    public LotteryData[] lotteryDataArr;

    [HideInInspector]
    public SignData[] signDataArr;

    [HideInInspector]
    public ConfigData mConfigData;

    [HideInInspector]
    public OnlineRewardRedData[] mOnlineRewardRedData;
    //模型prefab名的列表
    public List<string> levelMapList = new List<string>();

    //当前选中的管卡
    public int level = 1;

    public GameObject noAgreen;

    [HideInInspector]
    public bool isMain = true;

    [HideInInspector]
    public bool canRevive = true;

    public bool playerDrag;

    public bool haveAd;

    public bool getOldPlayerInfo;

    private bool isInitGame = false;
    
    private bool isInitLotteryData = false;

    private bool isInitSignData = false;

    private bool isInitConfigData = false;

    private bool isInitOnlineRewardRedData = false; 
    
   
     

    private void Awake()
    {
        // Only the first instance sets the singleton; a later copy returns early and stays alive,
        // but Instance never points to it.
        if (instance != null)
        {
            return;
        }
        instance = this;
        Application.targetFrameRate = 60;
    }

    private void Start()
    {
        CCEncryptAndDecrypt.Instance.SetAESKey(aesKey);

        // When the Excel-to-JSON helper reports true, nothing is loaded or started.
        if(ExcelToJson.Instance.isExcel()){
            return;
        }

        level = int.Parse(CCLocalData.Instance.GetLocalData(LocalDataName.level.ToString(), "1"));

        LoadData();
        SoundControl.Instance.Init();
        ShockControl.Instance.Init();
        //如果没有同意协议就先暂停游戏，否则继续（游戏中涉及到倒计时或者动画控制会暂停）
        if (AndroidStudioControl.Instance.isAgreenAgreement)
        {
            AgreenAgreement();
        }
        else
        {
            // Freezes scaled time until the player agrees, which also stalls WaitForSeconds
            // coroutines; the file loading is not held back.
            Time.timeScale = 0;
        }
    }

    public void AgreenAgreement()
    {
        // Restores normal time, removes the Android start layout, starts the music, hides the
        // disagreement object and shows the banner and floating ads.
        Time.timeScale = 1;
        AndroidStudioControl.Instance.SendRemoveInitAppLayout();
        SoundControl.Instance.Play(SoundName.bgmusic, true);
        noAgreen.SetActive(false);
        //显示banner广告
        AdControl.Instance.ShowAd(AdType.native_ad_banner, AdSituation.cj_main_interface);
        //默认情况显示游浮窗广告
        AdControl.Instance.ShowAd(AdType.float_ad, AdSituation.cj_main_interface);
    }

    private void LoadData()
    {
        Debug.Log("开始读取本地json文本");
        StartCoroutine(LoadLevelData(System.IO.Path.Combine(jsonPath, levelDataTextName + ".json"), LoadDataType.levelData));
        StartCoroutine(LoadLevelData(System.IO.Path.Combine(jsonPath, lotteryTextName + ".json"), LoadDataType.lotteryData));
        StartCoroutine(LoadLevelData(System.IO.Path.Combine(jsonPath, signTextName + ".json"), LoadDataType.signData));
        StartCoroutine(LoadLevelData(System.IO.Path.Combine(jsonPath, configTextName + ".json"), LoadDataType.config));
        StartCoroutine(LoadLevelData(System.IO.Path.Combine(jsonPath, onlineRewardRedTextName + ".json"), LoadDataType.onlineRewardRed));
        DiamondControl.Instance.LoadLocalDiamondNum();
    }

    /// <summary>
    /// On a request error it starts a fresh attempt for the same path and type and ends this one,
    /// so a table keeps being requested until it loads. On success the text goes to the Init method
    /// for its type.
    /// </summary>
    private IEnumerator LoadLevelData(string path, LoadDataType type)
    {
        using UnityWebRequest request = UnityWebRequest.Get(path);
        yield return request.SendWebRequest();
        if (request.error != null)
        {
            StartCoroutine(LoadLevelData(path,type));
            Debug.LogError("读取" + type.ToString() + ".json文本失败：" + request.error);
            yield break;
        }
        Debug.Log("成功读取" + type.ToString() + ".json文本");
        string encryData = request.downloadHandler.text;
        switch (type)
        {
            case LoadDataType.levelData:
                InitGame(encryData);
                break;
            case LoadDataType.lotteryData:
                InitLotteryData(encryData);
                break;
            case LoadDataType.signData:
                InitSignData(encryData);
                break;
            case LoadDataType.config:
                InitConfigData(encryData);
                break;
            case LoadDataType.onlineRewardRed:
                InitOnlineRewardRedData(encryData);
                break;
        }
    }

    /// <summary>
    /// 初始化关卡数据
    /// </summary>
    private void InitGame(string encryData)
    {
        string str = CCEncryptAndDecrypt.Instance.AESDecrypt(encryData);
        levelDataArr = JsonMapper.ToObject<LevelData[]>(str);

        levelMapList.Clear();
        for (int i = 0; i < levelDataArr.Length; i++)
        {
            levelMapList.Add(levelDataArr[i].prefabName);
        }
        SetRandomProbability(LoadDataType.levelData);

        isInitGame = true;
        LoadAllResourcesOver();
    }

    /// <summary>
    /// The single gate for startup: it is called after every table and runs InitMain and the
    /// online-reward setup only when every flag and the resource manager report ready.
    /// </summary>
    public void LoadAllResourcesOver() {
        if (isInitGame && isInitLotteryData && isInitSignData &&
            isInitConfigData && isInitOnlineRewardRedData &&
            ResourcesMgr.Instance.loadOver)
        {
            InitMain();
            OnlineRewardMgr.Instance.Init();
        }
    }

    /// <summary>
    /// 初始化幸运抽奖配置表
    /// </summary>
    private void InitLotteryData(string encryData)
    {
        string str = CCEncryptAndDecrypt.Instance.AESDecrypt(encryData);
        lotteryDataArr = JsonMapper.ToObject<LotteryData[]>(str);
        SetRandomProbability(LoadDataType.lotteryData);

        isInitLotteryData = true;
        LoadAllResourcesOver();
    }

    /// <summary>
    /// 初始化签到礼包
    /// </summary>
    private void InitSignData(string encryData)
    {
        string str = CCEncryptAndDecrypt.Instance.AESDecrypt(encryData);
        signDataArr = JsonMapper.ToObject<SignData[]>(str);

        isInitSignData = true;
        LoadAllResourcesOver();
    }


    /// <summary>
    /// 初始化控制功能开关密文
    /// </summary>
    private void InitConfigData(string encryData)
    {
        string str = CCEncryptAndDecrypt.Instance.AESDecrypt(encryData);
        // Only the first entry of the parsed array becomes the config.
        mConfigData = JsonMapper.ToObject<ConfigData[]>(str)[0];

        isInitConfigData = true;
        LoadAllResourcesOver();
    }




    private void InitOnlineRewardRedData(string encryData)
    {
        string str = CCEncryptAndDecrypt.Instance.AESDecrypt(encryData);
        mOnlineRewardRedData = JsonMapper.ToObject<OnlineRewardRedData[]>(str);

        isInitOnlineRewardRedData = true;
        LoadAllResourcesOver();
    }

    public void InitMain()
    {
        // Guided novice levels close the guidance on the main screen and leave dragging off; later
        // levels turn dragging on.
        if (level <= NoviceGuidanceControl.Instance.noviceLevelNum)
        {
            NoviceGuidanceControl.Instance.Close();
        }
        else
        {
            playerDrag = true;
        }
        MainModelControl.Instance.PlayTweenAction(true);
        GemMgr.Instance.Init(true);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void PlayerGame()
    {
        if (level > NoviceGuidanceControl.Instance.noviceLevelNum)
        {
            playerDrag = true;
        }
        canRevive = true;
        GameModelControl.Instance.Init();
        // Gems are initialised here only when not on the main screen; InitMain handles them there.
        if (!isMain)
        {
            GemMgr.Instance.Init(false);
        }
        ShootBallMgr.Instance.Init();
        NoviceGuidanceControl.Instance.Show(level);

        // Builds the analytics payload {"level_id": level}, for example {"level_id":3}, for the
        // level_start event.
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        writer.WritePropertyName("level_id");
        writer.Write(level);
        writer.WriteObjectEnd();
        AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.level_start, writer.ToString());
    }

    /// <summary>
    /// 重置游戏
    /// </summary>
    /// <param name="nextLevel">是否下一关，判定游戏成功</param>
    public void ResetGame(bool nextLevel)
    {
        GameModelControl.Instance.StopCountDown();
        GemMgr.Instance.ResetBaseGem();
        ShootBallMgr.Instance.ResetShootBall();
        StartCoroutine(StartResetGame(nextLevel));
    }

    private IEnumerator StartResetGame(bool nextLevel)
    {
        // Waits half a second of scaled time before adding one to the level when nextLevel is true
        // and starting the round again.
        yield return new WaitForSeconds(0.5f);

        if (nextLevel)
        {
            level += 1;
        }
        PlayerGame();
    }

    /// <summary>
    /// 返回首页
    /// </summary>
    public void ReturnMain()
    {
        //停止倒计时
        //重置所有方块等级为1
        GameModelControl.Instance.StopCountDown();
        GemMgr.Instance.ResetBaseGem();
        ShootBallMgr.Instance.ResetShootBall();
        InitMain();
    }

    /// <summary>
    /// 设置管卡的随机概率
    /// </summary>
    private void SetRandomProbability(LoadDataType type)
    {
        switch (type)
        {
            case LoadDataType.levelData:
                // Each level's six shoot-colour percentages become weights keyed 1 to 6, stored
                // under the config name plus the 1-based level: "25" becomes 0.25, and level 1
                // uses "shootBallColorConfig1".
                for (int i = 0; i < levelDataArr.Length; i++)
                {
                    List<KeyValuePair<float, float>> dic = new List<KeyValuePair<float, float>>();
                    dic.Add(new KeyValuePair<float, float>(1, float.Parse(levelDataArr[i].shootColor1) / 100));
                    dic.Add(new KeyValuePair<float, float>(2, float.Parse(levelDataArr[i].shootColor2) / 100));
                    dic.Add(new KeyValuePair<float, float>(3, float.Parse(levelDataArr[i].shootColor3) / 100));
                    dic.Add(new KeyValuePair<float, float>(4, float.Parse(levelDataArr[i].shootColor4) / 100));
                    dic.Add(new KeyValuePair<float, float>(5, float.Parse(levelDataArr[i].shootColor5) / 100));
                    dic.Add(new KeyValuePair<float, float>(6, float.Parse(levelDataArr[i].shootColor6) / 100));
                    CCRandomProbability.Instance.SetRandomProbability(shootBallColorConfigName + (i + 1), dic);
                }
                break;
            case LoadDataType.lotteryData:
                List<KeyValuePair<float, float>> dic2 = new List<KeyValuePair<float, float>>();
                List<KeyValuePair<float, float>> dic3 = new List<KeyValuePair<float, float>>();
                // Each lottery row i gives a weight keyed by i to two tables, one from prob1 and
                // one from prob2, each divided by 100.
                for (int i = 0; i < lotteryDataArr.Length; i++)
                {
                    dic2.Add(new KeyValuePair<float, float>(i, float.Parse(lotteryDataArr[i].prob1) / 100));
                    dic3.Add(new KeyValuePair<float, float>(i, float.Parse(lotteryDataArr[i].prob2) / 100));
                }
                CCRandomProbability.Instance.SetRandomProbability(lotteryConfigName, dic2);
                CCRandomProbability.Instance.SetRandomProbability(lotteryConfigName2, dic3);
                break;
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver(bool win)
    {
        // Only ends a real round: on the main screen the call does nothing. A win adds one to the
        // level, reports the new highest level, saves it and shows the win window.
        if (!isMain)
        {
            GemMgr.Instance.isOver = true;
            GemMgr.Instance.isCanHit = false;
            playerDrag = false;
            ShootBallMgr.Instance.ResetFingerTips();
            if (win)
            {
                level++;
                SendAndroidApi(level);
                CCLocalData.Instance.SetLocalData(LocalDataName.level.ToString(), level.ToString());
                WindowsControl.Instance.ShowGameWin();

                //红包赛：更新玩家通关关卡数据
                if (RedPacketControl.Instance.isRedPacket)
                {
                    RedPacketControl.Instance.mMaxLevel = level;
                    RedPacketControl.Instance.mRpWallet.UpdateUi();
                    RedPacketControl.Instance.SendUpdateMaxLevelPlayerData();
                }
            }
            else
            {
                WindowsControl.Instance.ShowGameFail();
            }
            GameModelControl.Instance.StopCountDown();
        }
    }

    /// <summary>
    /// 判定是否复活
    /// </summary>
    public void JudgeRevive()
    {
        GemMgr.Instance.isOver = true;
        GemMgr.Instance.isCanHit = false;
        playerDrag = false;
        // canRevive is cleared here and set back to true only by PlayerGame.
        canRevive = false;
        GameModelControl.Instance.StopCountDown();
        WindowsControl.Instance.ShowRevive();
    }

    /// <summary>
    /// 游戏复活
    /// </summary>
    public void ReviveGame()
    {
        // Undoes the stop flags set by JudgeRevive, then resumes the shoot balls and the
        // countdown.
        playerDrag = true;
        GemMgr.Instance.isCanHit = true;
        GemMgr.Instance.isOver = false;
        ShootBallMgr.Instance.ReviveShootBall();
        GameModelControl.Instance.ReviveCountDown();
    }

    /// <summary>
    /// 获取当前关卡数据
    /// </summary>
    public LevelData GetNowLevelData()
    {
        int nowLevel = level - 1;
        // Levels past the table reuse its last entry: with 100 entries, level 120 gives index 119,
        // which is clamped to 99.
        if (nowLevel >= levelDataArr.Length)
        {
            nowLevel = levelDataArr.Length - 1;
        }
        return levelDataArr[nowLevel];
    }

    /// <summary>
    /// 获取关卡数据
    /// </summary>
    public LevelData GetLevelData(int index)
    {
        index = index - 1;
        // Same clamping as GetNowLevelData, but for any 1-based level number passed in.
        if (index < levelDataArr.Length)
        {
            return levelDataArr[index];
        }
        else
        {
            return levelDataArr[levelDataArr.Length - 1];
        }
    }

    /// <summary>
    /// 发送安卓api
    /// </summary>
    private void SendAndroidApi(int num)
    {
        // Builds {"max_level_id": num} for the user event that reports the highest level reached.
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();

        writer.WritePropertyName("max_level_id");
        writer.Write(num);

        writer.WriteObjectEnd();
        AndroidStudioControl.Instance.SendUserEventApi(AndroidUserEventName.max_level_id, writer.ToString());
    }
}
