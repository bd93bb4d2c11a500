/*
 * Runs the pause dialog. Show freezes play: it sets GemMgr.isOver, clears isCanHit and playerDrag,
 * and raises ShootBallMgr.isSuspend. Each of the three buttons clears isSuspend and leaves by
 * returning to main, resetting or continuing. Flags make the first button pressed block the other
 * two.
 */
using UnityEngine;

public class SuspenMgr : MonoBehaviour
{
    public GameObject mParent;

    private bool isMainBtn = false;
    private bool isResetBtn = false;
    private bool isContinueBtn = false;

    public void Show()
    {
        AdControl.Instance.CloseAd(AdType.float_ad, AdSituation.cj_set_up);
        AdControl.Instance.ShowAd(AdType.native_ad_banner, AdSituation.cj_set_up);
        // Clearing the flags here lets any button be chosen again on the next showing.
        isMainBtn = false;
        isResetBtn = false;
        isContinueBtn = false;
        GemMgr.Instance.isOver = true;
        GemMgr.Instance.isCanHit = false;
        GameControl.Instance.playerDrag = false;
        ShootBallMgr.Instance.isSuspend = true;
        WindowsControl.Instance.ShowTween(gameObject, mParent);
    }

    public void MainBtnOnClickEvent()
    {
        if (isResetBtn)
        {
            return;
        }
        if (isContinueBtn)
        {
            return;
        }
        isMainBtn = true;
        SoundControl.Instance.Play(SoundName.button);
        GameControl.Instance.ReturnMain();
        ShootBallMgr.Instance.isSuspend = false;
        WindowsControl.Instance.CloseTween(gameObject, mParent);
    }

    public void ResetBtnOnClickEvent()
    {
        if (isMainBtn)
        {
            return;
        }
        if (isContinueBtn)
        {
            return;
        }
        isResetBtn = true;
        SoundControl.Instance.Play(SoundName.button);
        GameControl.Instance.ResetGame(false);
        ShootBallMgr.Instance.isSuspend = false;
        WindowsControl.Instance.CloseTween(gameObject, mParent);
        // Reset and continue show the floating ad after the dialog starts closing; returning to
        // main does not.
        AdControl.Instance.ShowAd(AdType.float_ad, AdSituation.cj_level_interface);
    }

    public void ContinueBtnOnClickEvent()
    {
        if (isMainBtn)
        {
            return;
        }
        if (isResetBtn)
        {
            return;
        }
        isContinueBtn = true;
        SoundControl.Instance.Play(SoundName.button);
        // Continue restores the flags Show changed, runs JudgeGameWin, and resumes the level
        // countdown through SuspendCountDown(false).
        GemMgr.Instance.isCanHit = true;
        GemMgr.Instance.isOver = false;
        GemMgr.Instance.JudgeGameWin();
        GameControl.Instance.playerDrag = true;
        GameModelControl.Instance.SuspendCountDown(false);
        ShootBallMgr.Instance.isSuspend = false;
        WindowsControl.Instance.CloseTween(gameObject, mParent);
        AdControl.Instance.ShowAd(AdType.float_ad, AdSituation.cj_level_interface);
    }
}
