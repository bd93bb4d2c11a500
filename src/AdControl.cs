/*
 * Forwards ad show and close requests to the Android bridge and, for rewarded videos, remembers
 * the one situation waiting for its reward. When Android calls RewardVideoOver with a situation
 * name, the matching window's video handler runs once and the wait is cleared. A name that does
 * not match, or a repeated callback, only logs an error. A new reward_video ShowAd replaces any
 * earlier wait.
 */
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
        // Only the first instance is kept; a later one returns without taking over Instance.
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    /// <summary>
    /// 等待激励视频的场景，回调后清空
    /// </summary>
    private AdSituation? waitVideoSituation;

    public void ShowAd(AdType type, AdSituation situation)
    {
        if (type == AdType.reward_video)
        {
            // Only one rewarded video can be waited on at a time; a second one before the callback
            // overwrites the first.
            waitVideoSituation = situation;
        }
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
        // 只执行正在等待、还没回调过的场景
        AdSituation? asked = null;
        // The comparison is by enum name, for example "cj_win".
        if (waitVideoSituation != null && waitVideoSituation.ToString() == situation)
        {
            asked = waitVideoSituation;
            waitVideoSituation = null;
        }
        // A null value, or a situation with no case here such as cj_fail, falls to the default
        // branch.
        switch (asked)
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
