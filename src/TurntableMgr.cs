/*
 * Runs the lucky wheel popup. A spin draws a row index by weight, tweens the wheel to that row's
 * slot, and when the tween ends sends the row's reward sprite and amount to the get-reward popup.
 * isSpin blocks a second spin and closing until the tween finishes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 幸运转盘：当天第一次按lotteryConfigName的权重抽，之后按lotteryConfigName2，抽中的奖励在领奖弹窗里发放
/// </summary>
public class TurntableMgr : MonoBehaviour
{
    public GameObject mParent;
    public GameObject wheel;

    /// <summary>
    /// 按itemId排列的奖励图片，itemId从1开始
    /// </summary>
    public List<Sprite> rewardSpriteList = new List<Sprite>();

    private float spinTime = 3f;
    private int spinCircle = 5;

    private bool isSpin = false;

    public void Show()
    {
        AdControl.Instance.CloseAd(AdType.float_ad, AdSituation.cj_turntable);
        AdControl.Instance.ShowAd(AdType.native_ad_banner, AdSituation.cj_turntable);
        WindowsControl.Instance.ShowTween(gameObject, mParent);
    }

    public void SpinBtnOnClickEvent()
    {
        if (isSpin)
        {
            return;
        }
        isSpin = true;
        SoundControl.Instance.Play(SoundName.button);

        string toDay = DateTime.Now.Date.ToString();
        string configName = GameControl.Instance.lotteryConfigName2;
        if (CCLocalData.Instance.GetLocalData(LocalDataName.turntableDate.ToString(), null) != toDay)
        {
            configName = GameControl.Instance.lotteryConfigName;
            // Today's date is saved at the first spin, before the draw, so every later spin today
            // uses the second table.
            CCLocalData.Instance.SetLocalData(LocalDataName.turntableDate.ToString(), toDay);
        }
        int index = (int)CCRandomProbability.Instance.GetRandomProbability(configName);
        LotteryData data = GameControl.Instance.lotteryDataArr[index];

        // 每行一格，转几圈后停在抽中的格子上
        float angle = 360f / GameControl.Instance.lotteryDataArr.Length;
        wheel.transform.localEulerAngles = Vector3.zero;
        // FastBeyond360 keeps the full turns instead of taking the shortest path.
        Tweener pTweener = wheel.transform.DOLocalRotate(new Vector3(0, 0, -(360 * spinCircle + index * angle)), spinTime, RotateMode.FastBeyond360);
        pTweener.OnComplete(() =>
        {
            isSpin = false;
            // itemId is capped at the sprite count and then used as a 1-based index.
            int itemId = Math.Min(int.Parse(data.itemId), rewardSpriteList.Count);
            WindowsControl.Instance.ShowGetReward(rewardSpriteList[itemId - 1], int.Parse(data.itemNum), DiamondType.turntable);
        });
    }

    public void CloseBtnOnClickEvent()
    {
        if (isSpin)
        {
            return;
        }
        SoundControl.Instance.Play(SoundName.button);
        AdControl.Instance.ShowAd(AdType.float_ad, AdSituation.cj_main_interface);
        WindowsControl.Instance.CloseTween(gameObject, mParent);
    }
}
