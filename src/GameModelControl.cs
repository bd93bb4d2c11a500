/*
 * Drives the in-game header. Init fills the level title, starts the CountDownModel from the
 * current level's countDownTime and refreshes the diamonds. The other methods flip the countdown's
 * run and suspend flags or add revive time, and NowStarNum grades the time left.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏界面：关卡名、倒计时、钻石数、暂停按钮
/// </summary>
public class GameModelControl : MonoBehaviour
{
    private static GameModelControl instance;
    public static GameModelControl Instance
    {
        get
        {
            return instance;
        }
    }

    public Text levelTitle;
    public CountDownModel countDownModel;
    public DiamondModelMgr diamondModelMgr;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    public void Init()
    {
        levelTitle.text = "关卡" + GameControl.Instance.level;
        // countDownTime is stored as text in the level table, and float.Parse throws if it is not
        // a number.
        countDownModel.Init(float.Parse(GameControl.Instance.GetNowLevelData().countDownTime));
        diamondModelMgr.UpdateDiamondNum();
    }

    public void StopCountDown()
    {
        countDownModel.isRun = false;
    }

    public void SuspendCountDown(bool suspend)
    {
        countDownModel.isSuspend = suspend;
    }

    public void ReviveCountDown()
    {
        // Revive adds reviveTime to the remaining time instead of resetting it, then restarts the
        // clock that StopCountDown halted.
        countDownModel.nowTime += countDownModel.reviveTime;
        countDownModel.isRun = true;
    }

    /// <summary>
    /// 按剩余时间的比例给1到3星
    /// </summary>
    public int NowStarNum()
    {
        // Example: 45 of 60 seconds left gives 0.75 and 3 stars, 30 gives 0.5 and 2 stars, and 15
        // gives 0.25 and 1 star; the tests are strict, so an exact boundary falls to the lower
        // grade.
        float share = countDownModel.nowTime / countDownModel.countDownTime;
        if (share > 2f / 3)
        {
            return 3;
        }
        if (share > 1f / 3)
        {
            return 2;
        }
        return 1;
    }

    /// <summary>
    /// 暂停按钮
    /// </summary>
    public void SuspendBtnOnClickEvent()
    {
        // Pausing does nothing once the round is over.
        if (GemMgr.Instance.isOver)
        {
            return;
        }
        SoundControl.Instance.Play(SoundName.button);
        SuspendCountDown(true);
        WindowsControl.Instance.ShowSuspend();
    }
}
