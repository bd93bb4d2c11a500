/*
 * Runs the main menu screen: it slides a top and a bottom panel in and out with DOTween and
 * refreshes the diamond counter, the level progress strip and the online-time reward button.
 * PlayTweenAction(true) activates the screen, shows ads, starts the polling reward coroutine and
 * slides the panels in. The play button calls PlayTweenAction(false), which slides them out. When
 * that finishes it activates the game view, calls PlayerGame and hides this object, which also
 * stops its coroutines. The first instance registers itself in Awake as the static singleton and
 * begins hidden, so callers reach it through Instance.
 */
using DG.Tweening;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainModelControl : MonoBehaviour
{
    /// <summary>
    /// Only the first instance stores itself and deactivates its object. A later instance returns
    /// before the SetActive call and leaves its own object as it was.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;

        gameObject.SetActive(false);
    }

    private void Start()
    {
        //播放按钮动画
        Sequence s = DOTween.Sequence();
        // Each half of the pulse takes fadeTime (1.5 s), so one fade-out and fade-in cycle lasts 3
        // s. The -1 loop count repeats it for as long as the tween lives.
        Tween t1 = playBtnImage.DOFade(0, fadeTime);
        Tween t2 = playBtnImage.DOFade(1, fadeTime);
        s.Append(t1);
        s.Append(t2);
        s.SetEase(Ease.Linear);
        s.SetLoops(-1);
    }

    /// <summary>
    /// Both directions fly the red packet image with the same flag. So the entry and exit
    /// animations stay paired whenever red packets are enabled.
    /// </summary>
    public void PlayTweenAction(bool into)
    {
        // 红包图片飞动
        if (RedPacketControl.Instance.isRedPacket)
        {
            RedPacketControl.Instance.FlyRedPacket(into);
        }

        if (into)
        {
            gameObject.SetActive(true);

            // 加载信息流广告（简单版）
            if (isFirstShowMainNativeAd)
            {
                // On the first opening this only clears the flag and shows no native ad. After a
                // returning-player reward, the ad is also skipped once. In every other case the
                // native ad is shown.
                isFirstShowMainNativeAd = false;
            }
            else if (GameControl.Instance.getOldPlayerInfo)
            {
                // 回归奖励最后的弹窗
                GameControl.Instance.getOldPlayerInfo = false;
            }
            else if (!isFirstShowMainNativeAd)
            {
                AdControl.Instance.ShowAd(AdType.native_ad, AdSituation.cj_main_interface);
            }

            // 打开banner广告
            if (AndroidStudioControl.Instance.isAgreenAgreement)
            {
                // The banner and float ads appear only after the agreement flag is set. The native
                // ad above does not check this flag.
                AdControl.Instance.ShowAd(AdType.native_ad_banner,AdSituation.cj_main_interface);
                AdControl.Instance.ShowAd(AdType.float_ad, AdSituation.cj_main_interface);
            }

            NoviceGuidanceControl.Instance.Close();

            // 更新钻石数量
            UpdateDiamondNum();

            // 更新在线时长奖励
            StartCoroutine(UpdateOnlineReward());

            // 刷新关卡
            GameModelControl.Instance.gameObject.SetActive(false);
            // The panels start off screen at +1920 and -1920 and move to +960 and -960 over
            // tweenTime (0.5 s). They meet in the middle of the simulated screen height.
            playBtn.gameObject.SetActive(true);
            topModel.transform.localPosition = new Vector3(0, tempScreenHeight, 0);
            bottomModel.transform.localPosition = new Vector3(0, -tempScreenHeight, 0);
            topModel.transform.DOLocalMove(new Vector3(0, tempScreenHeight / 2, 0), tweenTime);
            bottomModel.transform.DOLocalMove(new Vector3(0, -tempScreenHeight / 2, 0), tweenTime);

            // 关卡回调
            GameControl.Instance.isMain = true;
            // isMain is set before the strip is refreshed, so code reached from UpdateLevelModel
            // already sees the main screen as current.
            UpdateLevelModel();
        }
        else
        {
            // 游戏开始音效
            SoundControl.Instance.Play(SoundName.levelStart);

            // Exit mirrors the entry. The panels are snapped to ±960 first, so a still-running
            // entry tween cannot leave them at another start point, and then they slide out to
            // ±1920.
            topModel.transform.localPosition = new Vector3(0, tempScreenHeight / 2, 0);
            bottomModel.transform.localPosition = new Vector3(0, -tempScreenHeight / 2, 0);
            Tweener t = topModel.transform.DOLocalMove(new Vector3(0, tempScreenHeight, 0), tweenTime);
            bottomModel.transform.DOLocalMove(new Vector3(0, -tempScreenHeight, 0), tweenTime);

            playBtn.gameObject.SetActive(false);

            // Only the top tween gets a callback, because both tweens share the same 0.5 s
            // duration. Deactivating this object at the end also stops UpdateOnlineReward and any
            // counting coroutine.
            t.OnComplete(() =>
            {
                GameModelControl.Instance.gameObject.SetActive(true);
                GameControl.Instance.PlayerGame();

                // 游戏回调
                GameControl.Instance.isMain = false;
                gameObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// 更新钻石数量
    /// </summary>
    public void UpdateDiamondNum()
    {
        if (diamondNumberPrefab == null)
        {
            // The counter is created once under numPosition on the first call and reused
            // afterwards. Later calls only set its value.
            diamondNumberPrefab = NumberControl.Instance.CreateNumberPrefab(80, 50, 25, NumberType.progress, numPosition.transform);
        }
        diamondNumberPrefab.SetNumValue(DiamondControl.Instance.DiamondNum());
    }

    /// <summary>
    /// 动态更新钻石数量
    /// </summary>
    public void DynamicUpdateDiamondNum()
    {
        // StartCoroutine cannot run on an inactive object, so a hidden screen sets the final value
        // directly instead of animating it.
        if (gameObject.activeSelf)
        {
            StartCoroutine(StartDynamicUpdateDiamondNum());
        }
        else
        {
            UpdateDiamondNum();
        }
    }

    /// <summary>
    /// 处理动态更新钻石数量动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartDynamicUpdateDiamondNum()
    {
        // The increment grows by 2 every 0.05 s tick. From 10 the shown values run 12, 16, 22, 30
        // and so on, clamped to the target. The loop tests the displayed value, so it ends once
        // the clamp reaches the target. It never runs if the target is at or below the current
        // value.
        int tempNum = diamondNumberPrefab.numValue;
        int addNum = 2;
        while (diamondNumberPrefab.numValue < DiamondControl.Instance.DiamondNum())
        {
            tempNum += addNum;
            addNum += 2;
            if (tempNum > DiamondControl.Instance.DiamondNum())
            {
                tempNum = DiamondControl.Instance.DiamondNum();
            }

            diamondNumberPrefab.SetNumValue(tempNum);

            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void PlayBtnOnClickEvent()
    {
        // 游戏开始
        PlayTweenAction(false);
    }

    /// <summary>
    /// 界面更新
    /// </summary>
    public void UpdateLevelModel()
    {
        if (giftSeq == null)
        {
            // The gift pulse (scale 0.9 then back to 1, 0.5 s each, looping) is built only once.
            // Later calls just play or pause it.
            giftSeq = DOTween.Sequence();
            Tween t = mGift.transform.DOScale(0.9f, 0.5f);
            Tween t2 = mGift.transform.DOScale(1f, 0.5f);
            giftSeq.Append(t);
            giftSeq.Append(t2);
            giftSeq.SetEase(Ease.Linear);
            giftSeq.SetLoops(-1);
        }

        levelTitle.text = "关卡" + GameControl.Instance.level;

        // 获取组Id
        int levelGroup = GameControl.Instance.level / (levelList.Count + 1);
        // A remainder of 0 means the level ends the previous group. For example, with four entries
        // level 5 gives 5/5 = 1, which is decremented to group 0.
        if (GameControl.Instance.level % (levelList.Count + 1) == 0)
        {
            levelGroup = levelGroup - 1;
        }

        // 更新关卡名称
        if (GameControl.Instance.level % (levelList.Count + 1) == 0)
        {
            // A level divisible by Count+1 is the gift level. With four entries that is 5, 10, 15
            // and so on, so every entry shows Finish and the gift pulses.
            giftSeq.Play();

            for (int i = 0; i < levelList.Count; i++)
            {
                // Entry labels advance by a fixed 5 per group. For group 1, they are 6 to 9, and 10 is
                // the gift.
                int tempLevel = levelGroup * 5 + i + 1;
                levelList[i].UpdateState(MainLevelState.Finish, tempLevel);
            }
        }
        else
        {
            // Pausing can stop the pulse mid-scale, so the scale is reset to 1 to show the gift at
            // rest.
            giftSeq.Pause();
            mGift.transform.localScale = Vector3.one;

            // Entries before this index show Finish, and the entry at this index is lit. For level
            // 8 with 4 entries, this is 8 % 5 - 1 = 2.
            int status = (GameControl.Instance.level % (levelList.Count + 1) - 1);
            // Continuing the level 8 case: the group is 1 and status is 2. Entries 6 and 7 show
            // Finish, 8 is lit and 9 is Default.
            for (int i = 0; i < levelList.Count; i++)
            {
                int tempLevel = levelGroup * 5 + i + 1;
                if (i < status)
                {
                    levelList[i].UpdateState(MainLevelState.Finish, tempLevel);
                }
                else if (i == status)
                {
                    levelList[i].UpdateState(MainLevelState.Light, tempLevel);
                }
                else
                {
                    levelList[i].UpdateState(MainLevelState.Default, tempLevel);
                }
            }
        }
    }

    #region 签到
    /// <summary>
    /// 打开签到界面
    /// </summary>
    public void SignBtnOnClickEvent()
    {
        // 按钮按下音效
        SoundControl.Instance.Play(SoundName.button);

        // The sign-in window opens before the tracking event is sent.
        WindowsControl.Instance.ShowSign();

        // 打点签到页面被打开
        AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.system_sigin_open);
    }
    #endregion

    #region 轮盘
    /// <summary>
    /// 打开轮盘界面
    /// </summary>
    public void TurntableBtnOnClickEvent()
    {
        // 按钮按下音效
        SoundControl.Instance.Play(SoundName.button);

        WindowsControl.Instance.ShowTurntable();

        // Records that the turntable window was opened.
        AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.system_turntable_open);
    }
    #endregion

    #region 推广界面
    /// <summary>
    /// 更新在线时长奖励
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpdateOnlineReward()
    {
        // The starting value is the opposite of the current reward type, so the first pass shows
        // the icons of the current type and later passes switch them when the type changes.
        bool rewardIsRedPacket = false;
        // With red packets disabled the flag stays false. The icon switch inside the loop never
        // runs, so the icons keep their scene state.
        if (RedPacketControl.Instance.isRedPacket)
        {
            rewardIsRedPacket = !OnlineRewardMgr.Instance.RewardIsRedPacket();
        }

        // The loop has no exit. It ends only when the coroutine stops, for example when this
        // object is deactivated. Each opening of the screen starts a fresh one.
        while (true)
        {
            if (RedPacketControl.Instance.isRedPacket && (rewardIsRedPacket != OnlineRewardMgr.Instance.RewardIsRedPacket()))
            {
                rewardIsRedPacket = OnlineRewardMgr.Instance.RewardIsRedPacket();

                if (rewardIsRedPacket)
                {
                    // 更新为红包
                    onlineRedPacketImg.SetActive(true);
                    onlineDiamondImg.SetActive(false);
                    onlineRewardNumPosition.SetActive(false);
                }
                else
                {
                    // 钻石
                    onlineRedPacketImg.SetActive(false);
                    onlineDiamondImg.SetActive(true);
                    onlineRewardNumPosition.SetActive(true);
                }
            }

            // The progress bar and number refresh every 0.25 s. The first refresh comes one tick
            // after the screen opens.
            yield return new WaitForSeconds(0.25f);

            // 更新进度条
            onlineProgress.fillAmount = OnlineRewardMgr.Instance.GetOnlineProgressValue();
            // 更新奖励数量
            if (onlineRewardNum == null)
            {
                // Created lazily on the first tick with a value of 0. Afterwards it is only
                // rewritten when the reward count differs from the shown value.
                onlineRewardNum = NumberControl.Instance.CreateNumberPrefab(74, 47, 24, NumberType.progress, onlineRewardNumPosition.transform);
                onlineRewardNum.SetNumValue(0);
            }
            if (onlineRewardNum.numValue != OnlineRewardMgr.Instance.GetRewardDiamondNum())
            {
                onlineRewardNum.SetNumValue(OnlineRewardMgr.Instance.GetRewardDiamondNum());
            }
        }
    }

    /// <summary>
    /// 在线时长奖励按钮触发事件
    /// </summary>
    public void OnlineRewardBtnOnClicKEvent()
    {
        // Without red packets the reward is always diamonds. The amount is read once and reset
        // before the reward window opens. Then a tracking event is sent with a JSON body such as
        // {"get_num":30}, and the local claim data is updated.
        if (!RedPacketControl.Instance.isRedPacket)
        {
            int diamondNum = OnlineRewardMgr.Instance.GetRewardDiamondNum();
            if (diamondNum > 0)
            {
                SoundControl.Instance.Play(SoundName.button);
                OnlineRewardMgr.Instance.ResetOnlineReward();
                WindowsControl.Instance.getRewardMgr.Show(onlineRewardImg, diamondNum, DiamondType.onlineReward);
                // 打点钻石在线奖励领取
                JsonWriter writer = new JsonWriter();
                writer.WriteObjectStart();
                writer.WritePropertyName("get_num");
                writer.Write(diamondNum);
                writer.WriteObjectEnd();
                AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.system_online_use, writer.ToString());
                OnlineRewardMgr.Instance.UpdateLocalGetOnlineRewardNumData();
            }
            else
            {
                // Shown when there is nothing to claim; the -1 is passed as given.
                WindowsControl.Instance.ShowTips("暂无可领取奖励", -1);
            }
        }
        else
        {
            // In red packet mode the reward type reported by OnlineRewardMgr decides between the
            // red packet and the diamond branch.
            if (OnlineRewardMgr.Instance.RewardIsRedPacket())
            {
                // 更新为红包
                float redPacketNum = OnlineRewardMgr.Instance.RedPacketNum();
                if (redPacketNum > 0)
                {
                    SoundControl.Instance.Play(SoundName.button);
                    OnlineRewardMgr.Instance.ResetOnlineReward();
                    // Unlike the diamond branches, this path sends no tracking event and does not
                    // update the local claim data.
                    RedPacketControl.Instance.ShowRedPacket(redPacketNum, AdSituation.cj_main_interface);
                }
                else
                {
                    WindowsControl.Instance.ShowTips("暂无可领取奖励", -1);
                }
            }
            else
            {
                // 钻石
                int diamondNum = OnlineRewardMgr.Instance.GetRewardDiamondNum();
                // Same steps as the non-red-packet diamond branch: read, reset, show the reward,
                // track, then update local data.
                if (diamondNum > 0)
                {
                    SoundControl.Instance.Play(SoundName.button);
                    OnlineRewardMgr.Instance.ResetOnlineReward();
                    WindowsControl.Instance.getRewardMgr.Show(onlineRewardImg, diamondNum, DiamondType.onlineReward);
                    // 打点钻石在线奖励领取
                    JsonWriter writer = new JsonWriter();
                    writer.WriteObjectStart();
                    writer.WritePropertyName("get_num");
                    writer.Write(diamondNum);
                    writer.WriteObjectEnd();
                    AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.system_online_use, writer.ToString());
                    OnlineRewardMgr.Instance.UpdateLocalGetOnlineRewardNumData();
                }
                else
                {
                    WindowsControl.Instance.ShowTips("暂无可领取奖励", -1);
                }
            }
        }
    }
    #endregion

    #region 变量
    /// <summary>
    /// Set only in Awake by the first instance. Instance returns null until that happens.
    /// </summary>
    private static MainModelControl instance;
    #region 游戏逻辑
    [Header("播放")]
    public Button playBtn;
    public Image playBtnImage;
    /// <summary>
    /// fadeTime sets each half of the play button pulse. tweenTime sets the panel slide duration in
    /// both directions.
    /// </summary>
    private float fadeTime = 1.5f;
    private float tweenTime = 0.5f;

    [Header("关卡界面")]
    public GameObject topModel;
    public GameObject bottomModel;
    public Text levelTitle;
    public Image levelSlider;
    public GameObject mGift;
    /// <summary>
    /// The entry count sets the group period to Count+1 levels. The labels advance by a fixed 5 per
    /// group.
    /// </summary>
    public List<MainLevel> levelList = new List<MainLevel>();
    /// <summary>
    /// 礼物增加大小动画
    /// </summary>
    private Sequence giftSeq;
    /// <summary>
    /// 数字显示位置
    /// </summary>
    public GameObject numPosition;
    /// <summary>
    /// 数字预制体对象预览类
    /// </summary>
    private NumberPrefab diamondNumberPrefab;
    #endregion

    #region 在线领取
    /// <summary>
    /// 在线时长红包图片
    /// </summary>
    public GameObject onlineRedPacketImg;
    /// <summary>
    /// 在线时长钻石图片
    /// </summary>
    public GameObject onlineDiamondImg;
    public Sprite onlineRewardImg;
    public Image onlineBtnImg;
    /// <summary>
    /// 在线时长按钮图片列表
    /// </summary>
    public List<Sprite> onlineBtnImgList = new List<Sprite>();
    public Image onlineProgress;
    /// <summary>
    /// 在线时长钻石数量显示位置
    /// </summary>
    public GameObject onlineRewardNumPosition;
    /// <summary>
    /// 数字预制体对象预览类
    /// </summary>
    private NumberPrefab onlineRewardNum;
    /// <summary>
    /// 是否第一次打开首页
    /// </summary>
    private bool isFirstShowMainNativeAd = true;
    #endregion

    /// <summary>
    /// 模拟手机屏幕在运作时的像素差比屏幕高度
    /// </summary>
    private float tempScreenHeight = 1920;
    #endregion

    /// <summary>
    /// 主界面
    /// </summary>
    public static MainModelControl Instance
    {
        // Returns null before any instance has run Awake.
        get
        {
            return instance;
        }
    }
}
