/*
 * Runs the revive dialog. Show resets the state for this showing, hides the close button briefly
 * and starts a countdown coroutine that ticks every quarter second. A diamond or video revive only
 * sets isStop; the countdown sees it on its next tick and calls GameControl.ReviveGame. Running
 * out of time, or pressing close, shows the game-fail window instead. Three click flags make the
 * buttons lock each other out, and each outcome reports the level and a revival type (0 diamond, 1
 * video, 2 failed) as a tracking event.
 */
using System.Collections;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 复活弹窗控制
/// </summary>
public class ReviveMgr : MonoBehaviour
{
    public GameObject mParent;
    public Image countDownFill;
    public Text countDownNum;
    public GameObject videoReviveBtn;
    public Image closeBtnImg;

    private float countDownTime = 0f;

    /// <summary>
    /// Set by a successful diamond or video revive; the countdown breaks on it and revives instead
    /// of failing.
    /// </summary>
    private bool isStop = false;

    private bool isDiamondReviveBtn = false;
    public bool isReviveBtn = false;
    private bool isCloseBtn = false;

    private int diamondReviveNum = 200;

    void Start()
    {
        // Endless pulse on the video button: it scales down to 0.9 over 0.5 s, then back to 1 over
        // 0.5 s.
        Sequence pSequence = DOTween.Sequence();
        Tween pScaleMax = videoReviveBtn.transform.DOScale(0.9f, 0.5f);
        Tween pScaleMin = videoReviveBtn.transform.DOScale(1f, 0.5f);
        pSequence.Append(pScaleMax);
        pSequence.Append(pScaleMin);
        pSequence.SetEase(Ease.Linear);
        pSequence.SetLoops(-1);
    }

    public void Show(float time)
    {
        AdControl.Instance.CloseAd(AdType.float_ad, AdSituation.cj_revival);
        AdControl.Instance.ShowAd(AdType.native_ad_banner, AdSituation.cj_revival);
        WindowsControl.Instance.ShowTween(gameObject, mParent);
        // The dialog object is reused, so clearing the click flags here makes all three buttons
        // usable again.
        isDiamondReviveBtn = false;
        isReviveBtn = false;
        isCloseBtn = false;
        SoundControl.Instance.Play(SoundName.fuhuo);
        countDownFill.fillAmount = 1f;
        countDownTime = time;
        isStop = false;
        videoReviveBtn.GetComponent<Button>().interactable = true;
        StartCoroutine(CloseBtnTween());
        StartCoroutine(StartCountDown());
    }

    /// <summary>
    /// With time 5 there are 20 ticks. After the first tick the fill is 4.75/5 = 0.95 and the label
    /// reads 5 - 0 = 5. With time 0 the loop never runs and the player fails at once.
    /// </summary>
    private IEnumerator StartCountDown()
    {
        double tempTime = 0;
        while (tempTime < countDownTime)
        {
            if (isStop)
            {
                break;
            }
            tempTime += 0.25;
            countDownFill.fillAmount = (float)((countDownTime - tempTime) / countDownTime);
            countDownNum.text = (countDownTime - (int)tempTime).ToString();
            yield return new WaitForSeconds(0.25f);
        }
        // isStop is checked again because the loop can also end by running out of time just after
        // a revive click.
        if (isStop)
        {
            GameControl.Instance.ReviveGame();
            WindowsControl.Instance.CloseTween(gameObject, mParent);
        }
        else
        {
            SendAndroidApi(2);
            WindowsControl.Instance.ShowGameFail();
            WindowsControl.Instance.CloseTween(gameObject, mParent);
        }
    }

    private IEnumerator CloseBtnTween()
    {
        // The close button stays hidden for 2 s, then fades in from alpha 0 to half alpha over 0.5
        // s.
        closeBtnImg.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        closeBtnImg.gameObject.SetActive(true);
        closeBtnImg.color = new Color(closeBtnImg.color.r, closeBtnImg.color.g, closeBtnImg.color.b, 0f);
        closeBtnImg.DOFade(0.5f, 0.5f);
    }

    public void DiamondReviveBtnOnClickEvent()
    {
        if (isReviveBtn)
        {
            return;
        }
        if (isCloseBtn)
        {
            return;
        }
        isDiamondReviveBtn = true;
        SoundControl.Instance.Play(SoundName.button);
        // The revive costs diamondReviveNum (200) diamonds; the revive itself happens when the
        // countdown sees isStop.
        if (DiamondControl.Instance.DiamondNum() >= diamondReviveNum)
        {
            DiamondControl.Instance.UpdateDiamondNum(-diamondReviveNum, DiamondType.revive);
            GameModelControl.Instance.diamondModelMgr.UpdateDiamondNum();
            isStop = true;
            SendAndroidApi(0);
            AdControl.Instance.ShowAd(AdType.float_ad, AdSituation.cj_level_interface);
        }
        else
        {
            WindowsControl.Instance.ShowTips("钻石不足");
            // Clearing the flag after a failed purchase unblocks the video and close buttons.
            isDiamondReviveBtn = false;
        }
    }

    public void VideoReviveBtnOnClickEvent()
    {
        if (isDiamondReviveBtn)
        {
            return;
        }
        if (isCloseBtn)
        {
            return;
        }
        isReviveBtn = true;

        // Without ads the revive is granted directly. With ads, only the rewarded video is
        // requested here.
        if (GameControl.Instance.haveAd)
        {
            AdControl.Instance.ShowAd(AdType.reward_video, AdSituation.cj_revival);
        }
        else
        {
            VideoReviveBtnOnClickVideoEvent();
        }
    }

    public void VideoReviveBtnOnClickVideoEvent()
    {
        SoundControl.Instance.Play(SoundName.button);
        isStop = true;
        SendAndroidApi(1);
        AdControl.Instance.ShowAd(AdType.float_ad, AdSituation.cj_level_interface);
    }

    public void CloseBtnOnClickEvent()
    {
        if (isDiamondReviveBtn)
        {
            return;
        }
        if (isReviveBtn)
        {
            return;
        }
        isCloseBtn = true;
        // Stopping the coroutines keeps the countdown from reaching its own fail branch and
        // showing the fail window a second time.
        StopAllCoroutines();
        SendAndroidApi(2);
        SoundControl.Instance.Play(SoundName.button);
        WindowsControl.Instance.ShowGameFail();
        WindowsControl.Instance.CloseTween(gameObject, mParent);
    }

    /// <summary>
    /// Sends a level_revival tracking event as a JSON object holding the current level and the
    /// outcome type.
    /// </summary>
    private void SendAndroidApi(int index)
    {
        JsonWriter pJsonWriter = new JsonWriter();
        pJsonWriter.WriteObjectStart();
        pJsonWriter.WritePropertyName("revival_id");
        pJsonWriter.Write(GameControl.Instance.level);
        pJsonWriter.WritePropertyName("revival_type");
        pJsonWriter.Write(index);
        pJsonWriter.WriteObjectEnd();
        AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.level_revival, pJsonWriter.ToString());
    }
}
