/*
 * Drives the settings panel. Show syncs the three SettingBtnModel toggles with SoundControl and
 * ShockControl. Each toggle handler flips its setting, updates the toggle, plays the click sound
 * and stores the new value in CCLocalData as "1" or "0". Show closes the floating ad, and the
 * close button shows it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingMgr : MonoBehaviour
{
    public GameObject mParent;

    public SettingBtnModel soundBtn;
    public SettingBtnModel bgmBtn;
    public SettingBtnModel shockBtn;

    public Text mPid;
    public Text mVer;

    /// <summary>
    /// Shared by every SettingBtnModel: index 0 is the off sprite, index 1 the on sprite.
    /// </summary>
    public List<Sprite> btnImageList = new List<Sprite>();
    public List<Sprite> pointBtnImageList = new List<Sprite>();

    public void Show()
    {
        AdControl.Instance.CloseAd(AdType.float_ad, AdSituation.cj_set_up);
        WindowsControl.Instance.ShowTween(gameObject, mParent);
        SoundControl.Instance.Play(SoundName.button);
        soundBtn.SetState(SoundControl.Instance.IsSound());
        bgmBtn.SetState(SoundControl.Instance.IsBgm());
        shockBtn.SetState(ShockControl.Instance.IsShock());
    }

    public void SoundBtnOnClickEvent()
    {
        // The new value inverts the stored setting, not the toggle's isOpen, so the toggle always
        // follows SoundControl.
        bool pIsOpen = !SoundControl.Instance.IsSound();
        SoundControl.Instance.SetIsSound(pIsOpen);
        soundBtn.SetState(pIsOpen);
        SoundControl.Instance.Play(SoundName.button);
        CCLocalData.Instance.SetLocalData(LocalDataName.isSound.ToString(), pIsOpen ? "1" : "0");
    }

    public void BgmBtnOnClickEvent()
    {
        bool pIsOpen = !SoundControl.Instance.IsBgm();
        SoundControl.Instance.SetIsBgm(pIsOpen);
        bgmBtn.SetState(pIsOpen);
        SoundControl.Instance.Play(SoundName.button);
        CCLocalData.Instance.SetLocalData(LocalDataName.isBgm.ToString(), pIsOpen ? "1" : "0");
    }

    public void ShockBtnOnClickEvent()
    {
        bool pIsOpen = !ShockControl.Instance.IsShock();
        ShockControl.Instance.SetIsShock(pIsOpen);
        shockBtn.SetState(pIsOpen);
        SoundControl.Instance.Play(SoundName.button);
        if (pIsOpen)
        {
            // Turning vibration on fires one vibration right away.
            ShockControl.Instance.Shock();
        }
        CCLocalData.Instance.SetLocalData(LocalDataName.isShock.ToString(), pIsOpen ? "1" : "0");
    }

    public void CloseBtnOnClickEvent()
    {
        AdControl.Instance.ShowAd(AdType.float_ad, AdSituation.cj_set_up);
        SoundControl.Instance.Play(SoundName.button);
        WindowsControl.Instance.CloseTween(gameObject, mParent);
    }

    /// <summary>
    /// Appends to whatever the label already shows, so each call adds the value again.
    /// </summary>
    public void SetPid(string pid)
    {
        mPid.text += pid;
    }

    public void SetVer(string ver)
    {
        mVer.text += ver;
    } 

    public void UserAgreementBtnOnClickEvent()
    {
        SoundControl.Instance.Play(SoundName.button);
        AndroidStudioControl.Instance.SendShowUserAgreement();
    }

    public void PrivacyAgreementBtnOnClickEvent()
    {
        SoundControl.Instance.Play(SoundName.button);
        AndroidStudioControl.Instance.SendPrivacyAgreement();
    }
}
