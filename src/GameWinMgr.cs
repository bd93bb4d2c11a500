/*
 * Runs the level-won panel. Show scales in the title and gift, hides the reward and buttons, and
 * starts ShowStar, which reveals one star per star earned. The last star's tween triggers the
 * gift-bar fill, the diamond reward text and the buttons, so none of these appear unless at least
 * one star was earned. The reward comes from the level data at level - 1 and is paid plain or
 * doubled, the doubled path going through a rewarded video when ads are on; both paths use the
 * shared fly-in animation and return to the main screen. Start loads a per-day red packet count
 * that ShowRedPacket checks and increases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameWinMgr : MonoBehaviour {
    public Image title;

    public List<GameObject> starList = new List<GameObject>();
    public List<GameObject> starLightList = new List<GameObject>();

    public GameObject giftModel;
    public Text giftTitle;
    public Image giftLight;
    public Image giftFill;

    public Image masonry;
    public Text masonryText;

    public Image doblueReceiveBtn;
    public Image receiveBtn;

    public GameObject mainModelDiamond;

    private float scaleTime = 0.3f;
    private float fadeTime = 0.3f;
    private float waitShowTime = 3f;

    /// <summary>
    /// Diamond amount parsed in ShowMasonry and read later by both receive handlers.
    /// </summary>
    private int rewardNum;
    /// <summary>
    /// Cached config bounds, where 0 means not yet read.
    /// </summary>
    private int giftRewardCoinMin;
    private int giftRewardCoinMax;

    /// <summary>
    /// Set by the double button and checked by the plain button so that only the first choice acts.
    /// </summary>
    public bool isDoblueReceiveBtn;
    private bool isReceiveBtn;

    private int rewardImgNum=7;
    private float rewardImgIntervalTime = 0.04f;

    /// <summary>
    /// Red packets won from levels today, persisted under levelGetRedPacketNum.
    /// </summary>
    private int levelGetRedPacketNum;

    void Start()
    {
        // Only the date part is kept, so the stored string changes once per calendar day.
        DateTime nowTime = DateTime.Now;
        nowTime = nowTime.Date;

        string nowDate = nowTime.ToString();
        string localDate = CCLocalData.Instance.GetLocalData(LocalDataName.levelRedPacketDate.ToString(), null);

        // On a new day, or with nothing stored (the default is null), the count restarts at 0 and
        // both keys are saved.
        if (nowDate != localDate)
        {
            levelGetRedPacketNum = 0;
            CCLocalData.Instance.SetLocalData(LocalDataName.levelRedPacketDate.ToString(), nowDate);
            CCLocalData.Instance.SetLocalData(LocalDataName.levelGetRedPacketNum.ToString(), levelGetRedPacketNum.ToString());
        }
        else
        {
            levelGetRedPacketNum = int.Parse(CCLocalData.Instance.GetLocalData(LocalDataName.levelGetRedPacketNum.ToString(), "0"));
        }


        DoblueReceiveBtnTweenAction();
        GiftLightTweenAction();
    }
    /// <summary>
    /// Lazily parses and caches the config value; a configured 0 is parsed again on every call.
    /// </summary>
    int GiftRewardCoinMin() {
        if (giftRewardCoinMin == 0)
        {
            giftRewardCoinMin = int.Parse(GameControl.Instance.mConfigData.giftRewardCoinMin);
        }
        return giftRewardCoinMin;
    }
    int GiftRewardCoinMax()
    {
        if (giftRewardCoinMax == 0)
        {
            giftRewardCoinMax = int.Parse(GameControl.Instance.mConfigData.giftRewardCoinMax);
        }
        return giftRewardCoinMax;
    }


    /// <summary>
    /// Endless linear pulse of the double button between scales 0.98 and 1, taking 0.5 s each way.
    /// </summary>
    void DoblueReceiveBtnTweenAction()
    {
        Sequence sequence = DOTween.Sequence();
        Tween a = doblueReceiveBtn.transform.DOScale(0.98f, 0.5f);
        Tween b = doblueReceiveBtn.transform.DOScale(1f, 0.5f);
        sequence.Append(a);
        sequence.Append(b);
        sequence.SetEase(Ease.Linear);
        sequence.SetLoops(-1);
    }

    void GiftLightTweenAction()
    {
        // One full turn every 16 s, looping forever; FastBeyond360 makes the -360 target spin the
        // light rather than count as no change.
        Tweener tweener = giftLight.transform.DOLocalRotate(new Vector3(0f, 0f, -360), 16f, RotateMode.FastBeyond360);
        tweener.SetEase(Ease.Linear);
        tweener.SetLoops(-1);
    }



    public void Show()
    {
        this.gameObject.SetActive(true);

        AdControl.Instance.CloseAd(AdType.float_ad, AdSituation.cj_win);
        AdControl.Instance.CloseAd(AdType.native_ad_banner, AdSituation.cj_win);
        AdControl.Instance.ShowAd(AdType.native_ad, AdSituation.cj_win);

        isDoblueReceiveBtn = false;
        isReceiveBtn = false;
        // The title and gift start at scale 0 and grow to full size over scaleTime.
        title.transform.localScale = Vector3.zero;
        title.transform.DOScale(Vector3.one, scaleTime);

        giftModel.transform.localScale = Vector3.zero;
        giftModel.transform.DOScale(Vector3.one, scaleTime);

        masonry.gameObject.SetActive(false);
        masonryText.gameObject.SetActive(false);
        doblueReceiveBtn.gameObject.SetActive(false);
        doblueReceiveBtn.GetComponent<Button>().interactable = true;
        receiveBtn.gameObject.SetActive(false);

        // Shows the bar at the level's starting fill; the animated fill waits for the stars.
        UpdateGiftInfo(true);

        StartCoroutine(ShowStar());

        SoundControl.Instance.Play(SoundName.win, false);


        // The red packet lottery runs alongside the star reveal, half a second after showing.
        if (RedPacketControl.Instance.isRedPacket)
        {
            StartCoroutine(ShowRedPacket());
        }
    }


    IEnumerator ShowStar()
    {
        // Every star is hidden first so stars from a previous showing do not linger.
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].SetActive(false);
        }

        // Waits for the title scale-in before the first star.
        yield return new WaitForSeconds(scaleTime);

        for (int i = 0; i < starList.Count; i++)
        {
            // Stops after NowStarNum stars; with 0 stars the loop ends at once.
            if (i >= GameModelControl.Instance.NowStarNum())
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);

            starList[i].SetActive(true);
            starList[i].transform.localScale = Vector3.zero;

            Sequence sequence = DOTween.Sequence();
            // Each star pops from 0 to double size over scaleTime, then settles to 1 in half that
            // time.
            Tween t1 = starList[i].transform.DOScale(new Vector3(2, 2, 2), scaleTime);
            Tween t2 = starList[i].transform.DOScale(Vector3.one, scaleTime / 2);
            sequence.Append(t1);
            sequence.Append(t2);


            // Only the last earned star's tween gets the callback, so the later steps run once,
            // about 0.45 s after that star appears.
            if (i == GameModelControl.Instance.NowStarNum() - 1)
            {
                sequence.OnComplete(() =>
                {
                    UpdateGiftInfo(false);
                    ShowMasonry();
                    StartCoroutine(ShowBtns());
                });
            }
        }

        
    }

    void UpdateGiftInfo(bool init)
    {
        // Uses level - 1 and maps a remainder of 0 to 5, so level 6 gives 5 and level 7 gives 1.
        int levelNum = (GameControl.Instance.level - 1) % 5;
        if (levelNum == 0)
        {
            levelNum = 5;
        }
        // The bar fills from (levelNum-1)/5 to levelNum/5: level 7 goes from 0 to 0.2, and level 6
        // goes from 0.8 to 1.
        float fill = (levelNum-1) * 0.2f;
        float endFill = levelNum * 0.2f;

        if (init)
        {
            giftTitle.text = "解锁进度：" + ((int)(fill * 100f)) + "%";
            giftFill.fillAmount = fill;
        }
        else
        {
            StartCoroutine(StartUpdateGiftInfo(fill, endFill));
        }
    }

    IEnumerator StartUpdateGiftInfo(float startNum,float endNum) {
        SoundControl.Instance.Play(SoundName.gift, false);


        float tempNum = startNum;
        // Steps 0.015 every 0.02 s and clamps the last step to endNum; going from 0.8 to 1 takes
        // 14 steps, about 0.28 s.
        while (tempNum < endNum)
        {
            tempNum += 0.015f;
            if (tempNum >= endNum)
            {
                tempNum = endNum;

            }
            giftTitle.text = "解锁进度：" + ((int)(tempNum * 100f)) + "%";
            giftFill.fillAmount = tempNum;

            yield return new WaitForSeconds(0.02f);
        }
        // Only a bar that ends full (levelNum 5) pays the gift, opening the reward window with a
        // random coin amount.
        if (endNum == 1f)
        {

            // Int Random.Range excludes its upper bound, so +1 makes the configured max reachable.
            int num = UnityEngine.Random.Range(GiftRewardCoinMin(), GiftRewardCoinMax() + 1);
            WindowsControl.Instance.ShowGetReward(masonry.sprite, num, DiamondType.gameGift);
            
        }
    }

    void ShowMasonry()
    {
        masonry.gameObject.SetActive(true);
        masonryText.gameObject.SetActive(true);
        string masonryNum = null;
        // Picks the reward string for 1, 2 or 3 stars from the finished level's data; any other
        // star count leaves masonryNum null.
        switch (GameModelControl.Instance.NowStarNum())
        {
            case 1:
                masonryNum = GameControl.Instance.GetLevelData(GameControl.Instance.level - 1).oneStarReward;
                break;
            case 2:
                masonryNum = GameControl.Instance.GetLevelData(GameControl.Instance.level - 1).twoStarReward;
                break;
            case 3:
                masonryNum = GameControl.Instance.GetLevelData(GameControl.Instance.level - 1).threeStarReward;
                break;
            default:
                break;
        }

        masonryText.text = "+" + masonryNum;
        // Stored for the receive buttons; the double path pays rewardNum * 2.
        rewardNum = int.Parse(masonryNum);

        masonry.color = new Color(masonry.color.r, masonry.color.g, masonry.color.b, 0);
        masonry.DOFade(1f, fadeTime);

        masonryText.color = new Color(masonryText.color.r, masonryText.color.g, masonryText.color.b, 0);
        masonryText.DOColor(new Color(masonryText.color.r, masonryText.color.g, masonryText.color.b, 1f), fadeTime);
    }

    IEnumerator ShowBtns()
    {
        // The double button appears at once; the plain button appears only waitShowTime (3 s)
        // later.
        doblueReceiveBtn.gameObject.SetActive(true);
        doblueReceiveBtn.color = new Color(doblueReceiveBtn.color.r, doblueReceiveBtn.color.g, doblueReceiveBtn.color.b, 0);
        doblueReceiveBtn.DOFade(1f, fadeTime);
        yield return new WaitForSeconds(waitShowTime);

        receiveBtn.gameObject.SetActive(true);
        receiveBtn.color = new Color(receiveBtn.color.r, receiveBtn.color.g, receiveBtn.color.b, 0);
        receiveBtn.DOFade(1f, fadeTime);
    }


    public void DoblueReceiveBtnOnClikEvent()
    {
        // Ignored once the plain button has been pressed.
        if (isReceiveBtn)
        {
            return;
        }
        isDoblueReceiveBtn = true;
        // With ads on, a rewarded video is shown and this method pays nothing itself; otherwise
        // the doubled payout runs directly.
        if (GameControl.Instance.haveAd)
        {
            AdControl.Instance.ShowAd(AdType.reward_video, AdSituation.cj_win);
        }
        else {
            DoblueReceiveBtnOnClikVideoEvent();
        }
    }

    /// <summary>
    /// Pays the doubled reward with twice the diamonds and twice the icons (14), reports win_type
    /// 1, then returns to the main screen.
    /// </summary>
    public void DoblueReceiveBtnOnClikVideoEvent()
    {
        SendAndroidApi(1);
        AdControl.Instance.CloseAd(AdType.native_ad, AdSituation.cj_win);
        SoundControl.Instance.Play(SoundName.getCoin, false);
        WindowsControl.Instance.getAnimationMgr.Show(masonry.transform.position,
            mainModelDiamond.transform.position,
            rewardNum * 2, rewardImgNum*2,
            rewardImgIntervalTime, DiamondType.gameWin);

        SoundControl.Instance.Play(SoundName.button, false);
        GameControl.Instance.ReturnMain();
        this.gameObject.SetActive(false);
    }

    public void ReceiveBtnOnClickEvent()
    {
        if (isDoblueReceiveBtn)
        {
            return;
        }
        isReceiveBtn = true;

        SendAndroidApi(0);
        AdControl.Instance.CloseAd(AdType.native_ad, AdSituation.cj_win);
        // Pays rewardNum with seven icons, reports win_type 0, and returns to the main screen.
        WindowsControl.Instance.getAnimationMgr.Show(masonry.transform.position,
            mainModelDiamond.transform.position,
            rewardNum,rewardImgNum,
            rewardImgIntervalTime, DiamondType.gameWin);
        GameControl.Instance.ReturnMain();
        this.gameObject.SetActive(false);
    }

    IEnumerator ShowRedPacket()
    {
        yield return new WaitForSeconds(0.5f);

        // Skipped once today's count reaches the configured levelRedNumMax.
        if (levelGetRedPacketNum < int.Parse(GameControl.Instance.mConfigData.levelRedNumMax))
        {
            LevelData levelData = GameControl.Instance.GetLevelData(GameControl.Instance.level - 1);

            int levelProb = int.Parse(levelData.levelRedProb);
            float money1 = float.Parse(levelData.redNumMin);
            float money2 = float.Parse(levelData.redNumMax);

            // The draw runs from 1 to 100, so a levelProb of 10 gives a 10% chance.
            int pRand = UnityEngine.Random.Range(1, 101);
            if (pRand <= levelProb)
            {
                // Float Random.Range includes both ends; formatting with "#0.00" and parsing back
                // rounds to two decimals, so 1.237 becomes 1.24.
                float redMoney = UnityEngine.Random.Range(money1, money2);
                RedPacketControl.Instance.ShowRedPacket(
                    float.Parse(redMoney.ToString("#0.00")), AdSituation.cj_win);




                // Counted and saved only when a packet is shown, so missed draws do not use up the
                // daily cap.
                levelGetRedPacketNum++;
                CCLocalData.Instance.SetLocalData(LocalDataName.levelGetRedPacketNum.ToString(), levelGetRedPacketNum.ToString());

            }
        }
    }


    void SendAndroidApi(int index) {
        JsonWriter jd = new JsonWriter();
        jd.WriteObjectStart();
        jd.WritePropertyName("level_id");
        // Reports level - 1, the same index used here for level data and rewards.
        jd.Write(GameControl.Instance.level-1);
        jd.WritePropertyName("is_win");
        jd.Write(1);
        jd.WritePropertyName("win_star");
        jd.Write(GameModelControl.Instance.NowStarNum());
        jd.WritePropertyName("play_time");
        // play_time and remain_bullet_num are read from other singletons at the moment of the
        // press.
        jd.Write(GameModelControl.Instance.countDownModel.playTime);
        jd.WritePropertyName("remain_bullet_num");
        jd.Write(ShootBallMgr.Instance.shootBallNum);
        jd.WritePropertyName("win_type");
        jd.Write(index);//0_normal,1_double
        jd.WriteObjectEnd();
        AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.level_result, jd.ToString());
    }

}
