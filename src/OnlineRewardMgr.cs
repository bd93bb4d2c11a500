/*
 * Turns play time since Init into an online reward. Progress is the time online over the
 * configured onlineRewardTime, capped at 1, and the diamond reward scales with progress. getNum is
 * restored from local storage only when its saved date is today, and it picks the next red packet
 * row. UpdateLocalGetOnlineRewardNumData records each claim under today's date.
 */
using System;
using UnityEngine;

/// <summary>
/// 在线时长奖励：在线时间填满进度条，按进度给钻石；红包赛时当天第getNum次领取给红包
/// </summary>
public class OnlineRewardMgr : MonoBehaviour
{
    private static OnlineRewardMgr instance;
    public static OnlineRewardMgr Instance
    {
        get
        {
            return instance;
        }
    }

    private bool isInit = false;
    private float onlineTime = 0;
    /// <summary>
    /// 今天已领取的次数
    /// </summary>
    private int getNum = 0;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    private void Update()
    {
        // Time counts only after Init and uses scaled frame time, so it follows Time.timeScale.
        if (isInit)
        {
            onlineTime += Time.deltaTime;
        }
    }

    public void Init()
    {
        isInit = true;
        onlineTime = 0;
        string toDay = DateTime.Now.Date.ToString();
        // Matching the saved date against today makes the claim count start over on each new
        // calendar day; with nothing saved, the null default never matches.
        if (CCLocalData.Instance.GetLocalData(LocalDataName.onlineRewardDate.ToString(), null) == toDay)
        {
            getNum = int.Parse(CCLocalData.Instance.GetLocalData(LocalDataName.onlineRewardNum.ToString(), "0"));
        }
        else
        {
            getNum = 0;
        }
    }

    public float GetOnlineProgressValue()
    {
        return Mathf.Min(onlineTime / float.Parse(GameControl.Instance.mConfigData.onlineRewardTime), 1f);
    }

    public int GetRewardDiamondNum()
    {
        // Example: with onlineRewardTime 60, onlineRewardDiamondNum 100 and 30 seconds online,
        // progress is 0.5 and the reward is 50, with any fraction truncated.
        return (int)(GetOnlineProgressValue() * int.Parse(GameControl.Instance.mConfigData.onlineRewardDiamondNum));
    }

    public void ResetOnlineReward()
    {
        onlineTime = 0;
    }

    public void UpdateLocalGetOnlineRewardNumData()
    {
        getNum++;
        CCLocalData.Instance.SetLocalData(LocalDataName.onlineRewardDate.ToString(), DateTime.Now.Date.ToString());
        CCLocalData.Instance.SetLocalData(LocalDataName.onlineRewardNum.ToString(), getNum.ToString());
    }

    public bool RewardIsRedPacket()
    {
        return RedPacketControl.Instance.isRedPacket && NextRedData() != null;
    }

    /// <summary>
    /// 进度条满了才有红包
    /// </summary>
    public float RedPacketNum()
    {
        OnlineRewardRedData data = NextRedData();
        // A red packet pays only at full progress and only when a row exists for the next claim.
        if (data == null || GetOnlineProgressValue() < 1f)
        {
            return 0;
        }
        return float.Parse(data.redNum);
    }

    /// <summary>
    /// 下一次领取对应的红包行，没有则为null
    /// </summary>
    private OnlineRewardRedData NextRedData()
    {
        OnlineRewardRedData[] arr = GameControl.Instance.mOnlineRewardRedData;
        for (int i = 0; i < arr.Length; i++)
        {
            // Rows are matched on getNum + 1, so after two claims today the row with getNum 3 is
            // used; the first matching row wins.
            if (int.Parse(arr[i].getNum) == getNum + 1)
            {
                return arr[i];
            }
        }
        return null;
    }
}
