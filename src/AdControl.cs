using System;
using UnityEngine;

/// <summary>
/// 广告：展示和关闭转给安卓；激励视频看完后安卓回调RewardVideoOver，执行等待该场景视频的方法
/// </summary>
public class AdControl : MonoBehaviour
{
    private static AdControl instance;
    public static AdControl Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    public void ShowAd(AdType type, AdSituation situation)
    {
        AndroidStudioControl.Instance.SendShowAd(type, situation);
    }

    public void CloseAd(AdType type, AdSituation situation)
    {
        AndroidStudioControl.Instance.SendCloseAd(type, situation);
    }

    /// <summary>
    /// 安卓回调：激励视频播放完成，参数是展示时的广告场景
    /// </summary>
    public void RewardVideoOver(string situation)
    {
        switch ((AdSituation)Enum.Parse(typeof(AdSituation), situation))
        {
            case AdSituation.cj_win:
                WindowsControl.Instance.gameWinMgr.DoblueReceiveBtnOnClikVideoEvent();
                break;
            case AdSituation.cj_revival:
                WindowsControl.Instance.reviveMgr.VideoReviveBtnOnClickVideoEvent();
                break;
            case AdSituation.cj_sign_in:
                WindowsControl.Instance.signMgr.DoubleReceiveBtnOnClickVideoEvent();
                break;
            case AdSituation.cj_red_packet:
                RedPacketControl.Instance.mRedPacketMgr.ReceiveVideoEvent();
                break;
            default:
                Debug.LogError("没有等待激励视频的场景：" + situation);
                break;
        }
    }
}
