/*
 * Holds references to all popups and forwards each Show call to its manager. ShowTween and
 * CloseTween give any popup the shared open and close animation, scaling its inner parent between
 * 0 and 1 over tweenTime.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 弹窗管理：持有所有弹窗，负责弹出和关闭的缩放动画
/// </summary>
public class WindowsControl : MonoBehaviour
{
    private static WindowsControl instance;
    public static WindowsControl Instance
    {
        get
        {
            return instance;
        }
    }

    public GameWinMgr gameWinMgr;
    public GameFailMgr gameFailMgr;
    public ReviveMgr reviveMgr;
    public SignMgr signMgr;
    public TurntableMgr turntableMgr;
    public SuspenMgr suspenMgr;
    public SettingMgr settingMgr;
    public TipsMgr tipsMgr;
    public GetRewardMgr getRewardMgr;
    public GetAnimationMgr getAnimationMgr;

    /// <summary>
    /// 复活倒计时秒数
    /// </summary>
    public float reviveTime = 5f;

    /// <summary>
    /// This is the shared duration of both the open and the close tween.
    /// </summary>
    private float tweenTime = 0.3f;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    public void ShowGameWin()
    {
        gameWinMgr.Show();
    }

    public void ShowGameFail()
    {
        gameFailMgr.Show();
    }

    public void ShowRevive()
    {
        // The revive popup gets reviveTime, which defaults to 5 seconds.
        reviveMgr.Show(reviveTime);
    }

    public void ShowSign()
    {
        signMgr.Show();
    }

    public void ShowTurntable()
    {
        turntableMgr.Show();
    }

    public void ShowSuspend()
    {
        suspenMgr.Show();
    }

    public void ShowSetting()
    {
        settingMgr.Show();
    }

    public void ShowGetReward(Sprite sprite, int num, DiamondType type)
    {
        getRewardMgr.Show(sprite, num, type);
    }

    public void ShowTips(string str, int waitTime = -1)
    {
        tipsMgr.ShowTips(str, waitTime);
    }

    /// <summary>
    /// 显示弹窗，内容从0放大
    /// </summary>
    public void ShowTween(GameObject go, GameObject parent)
    {
        go.SetActive(true);
        // Scale is forced to zero first, so every opening animates the full range from 0 to 1.
        parent.transform.localScale = Vector3.zero;
        parent.transform.DOScale(Vector3.one, tweenTime);
    }

    /// <summary>
    /// 内容缩小到0后隐藏弹窗
    /// </summary>
    public void CloseTween(GameObject go, GameObject parent)
    {
        parent.transform.DOScale(Vector3.zero, tweenTime).OnComplete(() =>
        {
            // The window is deactivated only after the shrink finishes, so it stays visible while
            // it closes.
            go.SetActive(false);
        });
    }
}
