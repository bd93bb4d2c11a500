/*
 * Runs the red packet popup. Show stores the amount, the ad requirement and the situation, and
 * resets isReceive. The receive button then either plays a rewarded video or credits at once
 * through ReceiveVideoEvent, which adds the money, counts an online reward claim and closes the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包弹窗：领取后金额进入钱包
/// </summary>
public class RedPacketMgr : MonoBehaviour
{
    public GameObject mParent;
    public Text moneyText;

    private float money;
    private bool seeAd;
    private AdSituation situation;
    private bool isReceive = false;

    public void Show(float money, bool seeAd, AdSituation situation)
    {
        this.money = money;
        this.seeAd = seeAd;
        this.situation = situation;
        isReceive = false;
        AdControl.Instance.ShowAd(AdType.native_ad_banner, situation);
        WindowsControl.Instance.ShowTween(gameObject, mParent);
        // Example: 1.5 is shown as 1.50.
        moneyText.text = money.ToString("#0.00") + "元";
        SoundControl.Instance.Play(SoundName.getitem);
    }

    public void ReceiveBtnOnClickEvent()
    {
        // isReceive blocks repeat taps until the next Show.
        if (isReceive)
        {
            return;
        }
        isReceive = true;
        SoundControl.Instance.Play(SoundName.button);
        // On the video path, nothing is credited in this method.
        if (seeAd && GameControl.Instance.haveAd)
        {
            AdControl.Instance.ShowAd(AdType.reward_video, AdSituation.cj_red_packet);
        }
        else
        {
            ReceiveVideoEvent();
        }
    }

    public void ReceiveVideoEvent()
    {
        RedPacketControl.Instance.AddMoney(money);
        // 在线奖励的红包算作当天的一次领取
        if (situation == AdSituation.cj_main_interface)
        {
            OnlineRewardMgr.Instance.UpdateLocalGetOnlineRewardNumData();
        }
        WindowsControl.Instance.CloseTween(gameObject, mParent);
    }
}
