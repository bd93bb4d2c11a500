/*
 * Shows the level-failed panel and pays a small consolation reward. Show resets the click flags,
 * slides the top block up from y -240 to -190, hides the reward icon and buttons, and starts two
 * coroutines that wait out that slide before fading them in. Pressing either button reports the
 * fail as JSON, pays the fixed reward through the shared diamond fly-in animation and hides the
 * panel. Once one button has been pressed, the other's handler returns early.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameFailMgr : MonoBehaviour {

    public GameObject top;

    public GameObject mainModelDiamond;
    public GameObject giftModel;
    public Text giftTitle;
    public Image giftFill;

    public Image masonry;
    public Text masonryText;


    public Image againBtn;
    public Image returnBtn;


    private float topMoveTime = 1f;

    private float fadeTime = 0.5f;


    /// <summary>
    /// Fixed payout on a fail, also shown on screen as "+2".
    /// </summary>
    private int failMasonry = 2;
    private int rewardImgNum=2;
    private float rewardImgIntervalTime = 0.04f;

    private bool isAgainBtn;
    private bool isReturnBtn;

    public void Show()
    {

        this.gameObject.SetActive(true);

        // Hides the floating and banner ads for this screen and shows the native ad, which both
        // button handlers close again.
        AdControl.Instance.CloseAd(AdType.float_ad, AdSituation.cj_fail);
        AdControl.Instance.CloseAd(AdType.native_ad_banner, AdSituation.cj_fail);
        AdControl.Instance.ShowAd(AdType.native_ad,AdSituation.cj_fail);
     
        // Cleared on each showing so the panel can be reused after an earlier press.
        isAgainBtn = false;
        isReturnBtn = false;


        // The slide's length is topMoveTime, and both coroutines wait that same time before
        // revealing anything.
        top.transform.localPosition =
            new Vector3(0, -240f, 0f);
        top.transform.DOLocalMove(
            new Vector3(0, -190f, 0f), topMoveTime);



        masonry.gameObject.SetActive(false);
        masonryText.gameObject.SetActive(false);
        againBtn.gameObject.SetActive(false);
        returnBtn.gameObject.SetActive(false);

        UpdateGiftInfo();


        StartCoroutine(ShowMasonry());
        StartCoroutine(ShowBtns());



        SoundControl.Instance.Play(SoundName.lose, false);
    }

    void UpdateGiftInfo() {
        // Maps the level to its place in a five-level gift cycle, with a remainder of 0 turned
        // into 5, so level 7 gives 2 and level 10 gives 5.
        int levelNum = GameControl.Instance.level % 5;
        if (levelNum == 0)
        {
            levelNum = 5;
        }
        // Each step is 20%, so level 7 shows 0.2 and "20%", and level 10 shows 0.8 and "80%".
        float fill = (levelNum-1) * 0.2f;
        giftTitle.text = "解锁进度：" + ((int)(fill * 100f)) + "%";
        giftFill.fillAmount = fill;
    }

    IEnumerator ShowMasonry()
    {
        yield return new WaitForSeconds(topMoveTime);

        masonry.gameObject.SetActive(true);
        masonryText.gameObject.SetActive(true);
        masonryText.text = "+" + failMasonry;

        // Alpha is forced to 0 first so each fade starts from invisible, even on a repeat showing.
        masonry.color = new Color(masonry.color.r, masonry.color.g, masonry.color.b, 0);
        masonry.DOFade(1f, fadeTime);

        masonryText.color = new Color(masonry.color.r, masonry.color.g, masonry.color.b, 0);
        masonryText.DOColor(new Color(masonry.color.r, masonry.color.g, masonry.color.b, 1f), fadeTime);
    }

    IEnumerator ShowBtns()
    {
        yield return new WaitForSeconds(topMoveTime);

        againBtn.gameObject.SetActive(true);
        againBtn.color = new Color(againBtn.color.r, againBtn.color.g, againBtn.color.b, 0);
        againBtn.DOFade(1f, fadeTime);

        returnBtn.gameObject.SetActive(true);
        returnBtn.color = new Color(returnBtn.color.r, returnBtn.color.g, returnBtn.color.b, 0);
        returnBtn.DOFade(1f, fadeTime);


    }



    public void AgainBtnOnClickEvent() {
        // Ignored once the return button has been chosen during this showing.
        if (isReturnBtn)
        {
            return;
        }
        isAgainBtn = true;

        // Reports fail_type 0 for retry; the return button reports 1.
        SendAndroidAPi(0);

        SoundControl.Instance.Play(SoundName.button, false);
        GameControl.Instance.ResetGame(false);

        GetFailReward();

        AdControl.Instance.CloseAd(AdType.native_ad, AdSituation.cj_fail);

        gameObject.SetActive(false);
    }
    public void ReturnBtnOnClickEvent() {
        if (isAgainBtn)
        {
            return;
        }
        isReturnBtn = true;

        SendAndroidAPi(1);
        AdControl.Instance.CloseAd(AdType.native_ad, AdSituation.cj_fail);

        SoundControl.Instance.Play(SoundName.button, false);
        GameControl.Instance.ReturnMain();

        GetFailReward();

        gameObject.SetActive(false);
    }


    /// <summary>
    /// Flies rewardImgNum icons from the reward icon to the main screen's diamond counter,
    /// crediting failMasonry diamonds.
    /// </summary>
    void GetFailReward() {
        WindowsControl.Instance.getAnimationMgr.Show(masonry.transform.position,
            mainModelDiamond.transform.position,
            failMasonry, rewardImgNum,
            rewardImgIntervalTime,
            DiamondType.gameFail);
    }


    /// <summary>
    /// Builds {level_id, is_win: 0, fail_type} with LitJson and sends it as a level_result event.
    /// </summary>
    void SendAndroidAPi(int index) {
        JsonWriter jd = new JsonWriter();
        jd.WriteObjectStart();
        jd.WritePropertyName("level_id");
        jd.Write(GameControl.Instance.level);
        jd.WritePropertyName("is_win");
        jd.Write(0);
        jd.WritePropertyName("fail_type");
        jd.Write(index);
        jd.WriteObjectEnd();
        AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.level_result, jd.ToString());
    }
}
