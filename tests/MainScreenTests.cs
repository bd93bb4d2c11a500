/*
 * Exercises the main screen and its windows. These are the agreement gate on first launch, daily
 * sign-in, the turntable, settings, tips and the reward window. Android is reached only through
 * the recorded call log and faked RewardVideoOver messages. A paid reward therefore shows up as a
 * diamond count once the matching video end is sent. A second Start within a test checks what the
 * first run saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainScreenTests : GameTest
{
    [Fact]
    public void TimeStandsStillUntilAgreedAndTheNextStartDoesNotAsk()
    {
        Start(agree: false);
        // Until agreement, time is frozen, so a second of waiting leaves the top panel at 1920.
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameControl.Instance.noAgreen.activeSelf);
        var top = MainModelControl.Instance.topModel.transform;
        Wait(1);
        Assert.Equal(1920, top.localPosition.y);

        GameScene.Send("GameControl", "AgreenAgreement");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameControl.Instance.noAgreen.activeSelf);
        Assert.True(SoundControl.Instance.bgmSource.isPlaying);
        Assert.True(Sent("ShowAd native_ad_banner cj_main_interface") && Sent("ShowAd float_ad cj_main_interface"));
        Wait(1);
        // After agreement the top panel slides from 1920 to 960 within a second, and the music and
        // main-interface ads start.
        Assert.Equal(960, top.localPosition.y);

        // The agreement is saved, so the next launch runs at normal speed with no agreement panel.
        Start(agree: false);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameControl.Instance.noAgreen.activeSelf);
    }

    [Fact]
    public void SignInPaysTodayOnceAndThenShowsTomorrowWithTheButtonsOff()
    {
        Start();
        Click("SignBtn");
        Wait(0.5f);
        Assert.True(Sent("SendTrackEventApi system_sigin_open"));
        var sign = WindowsControl.Instance.signMgr;
        // The first day offers 10. After it is taken, the next launch shows 20 for the next day,
        // the double button is off and a further receive pays nothing.
        Assert.Equal("10", Number(sign.numPosition));
        Click("SignReceiveBtn");
        Assert.Equal(10, Diamonds());
        Assert.True(Sent("SendTrackEventApi system_sigin_use {\"use_type\":0}"));
        Wait(0.5f);
        Assert.False(Open(sign));
        Click("RewardCloseBtn");

        Start();
        Click("SignBtn");
        Wait(0.5f);
        sign = WindowsControl.Instance.signMgr;
        Assert.Equal("20", Number(sign.numPosition));
        Assert.False(sign.doubleReceiveBtn.interactable);
        Click("SignReceiveBtn");
        Assert.Equal(10, Diamonds());
    }

    [Fact]
    public void DoubleSignInWaitsForTheRewardVideoAndPaysTwice()
    {
        Start();
        // Set after Start, so only the sign window reads it; the doubled reward is 60, and signNum
        // moves from 2 to 3.
        Set(LocalDataName.signNum, "2");
        Click("SignBtn");
        Click("SignDoubleBtn");
        Assert.True(Sent("ShowAd reward_video cj_sign_in"));
        // Nothing is paid until the video end arrives for the cj_sign_in situation.
        Assert.Equal(0, Diamonds());
        GameScene.Send("AdControl", "RewardVideoOver", "cj_sign_in");
        Assert.Equal(60, Diamonds());
        Assert.True(Sent("SendTrackEventApi system_sigin_use {\"use_type\":1}"));
        Assert.Equal("3", PlayerPrefs.GetString("signNum", null));
    }

    [Fact]
    public void RewardVideoEndThatNobodyAskedForPaysNothing()
    {
        Start();
        // Video ends sent before any request, or for an unknown situation, pay nothing.
        GameScene.Send("AdControl", "RewardVideoOver", "cj_sign_in");
        GameScene.Send("AdControl", "RewardVideoOver", "no_such_situation");
        Assert.Equal(0, Diamonds());
        Click("SignBtn");
        Click("SignDoubleBtn");
        // After a sign-in double request, an end for cj_win is ignored. The first cj_sign_in pays
        // 2 x 10 = 20 and the repeat pays nothing more.
        GameScene.Send("AdControl", "RewardVideoOver", "cj_win");
        GameScene.Send("AdControl", "RewardVideoOver", "cj_sign_in");
        GameScene.Send("AdControl", "RewardVideoOver", "cj_sign_in");
        Assert.Equal(20, Diamonds());
        Assert.Equal("1", PlayerPrefs.GetString("signNum", null));
    }

    [Fact]
    public void TurntableDrawsTheFirstSpinOfADayFromTheFirstTableAndLaterOnesFromTheSecond()
    {
        Start();
        var rows = GameControl.Instance.lotteryDataArr;
        // A weight of 1 on one row and 0 on the rest forces the draw. The day's first spin takes
        // row 2 from the first table; later spins take row 7 from the second.
        CCRandomProbability.Instance.SetRandomProbability(GameControl.Instance.lotteryConfigName,
            rows.Select((r, i) => new System.Collections.Generic.KeyValuePair<float, float>(i, i == 2 ? 1 : 0)).ToList());
        CCRandomProbability.Instance.SetRandomProbability(GameControl.Instance.lotteryConfigName2,
            rows.Select((r, i) => new System.Collections.Generic.KeyValuePair<float, float>(i, i == 7 ? 1 : 0)).ToList());
        Click("TurntableBtn");
        Assert.True(Sent("SendTrackEventApi system_turntable_open"));
        Wait(0.5f);
        Click("SpinBtn");
        Wait(3.5f);
        Assert.Equal(int.Parse(rows[2].itemNum), Diamonds());
        Assert.True(Open(WindowsControl.Instance.getRewardMgr));
        Click("RewardCloseBtn");
        Click("SpinBtn");
        Wait(3.5f);
        // The second spin adds row 7's amount on top of row 2's.
        Assert.Equal(int.Parse(rows[2].itemNum) + int.Parse(rows[7].itemNum), Diamonds());
    }

    [Fact]
    public void SettingsSwitchAndAreKeptAndCallAndroid()
    {
        Start();
        Click("SettingBtn");
        Wait(0.5f);
        Click("SettingSoundBtn");
        Click("SettingBgmBtn");
        Click("SettingShockBtn");
        Assert.False(SoundControl.Instance.IsSound() || SoundControl.Instance.IsBgm() || ShockControl.Instance.IsShock());
        Assert.False(SoundControl.Instance.bgmSource.isPlaying);
        Wait(0.5f);
        // Switching vibration back on gives exactly one vibration as feedback.
        int vibrations = Handheld.vibrateCount;
        Click("SettingShockBtn");
        Assert.Equal(vibrations + 1, Handheld.vibrateCount);
        GameScene.Send("SettingMgr", "SetPid", "123");
        Assert.Equal("pid:123", WindowsControl.Instance.settingMgr.mPid.text);
        Click("UserAgreementBtn");
        Click("PrivacyAgreementBtn");
        Assert.True(Sent("ShowUserAgreement") && Sent("ShowPrivacyAgreement"));

        // After a restart, sound and music stay off and vibration is on, since it was switched
        // twice.
        Start();
        Assert.False(SoundControl.Instance.IsSound() || SoundControl.Instance.IsBgm());
        Assert.True(ShockControl.Instance.IsShock());
        Assert.False(SoundControl.Instance.bgmSource.isPlaying);
    }

    [Fact]
    public void TipRisesFadesAndItsObjectIsReused()
    {
        Start();
        WindowsControl.Instance.ShowTips("第一条");
        var tip = WindowsControl.Instance.tipsMgr.GetComponentInChildren<TipsPrefab>();
        Wait(0.1f);
        // A tenth of a second in, the tip has risen into this height range. By 1.3 seconds it is
        // hidden, and the next tip reuses the same object.
        Assert.InRange(tip.transform.localPosition.y, 101, 274);
        Wait(1.2f);
        Assert.False(tip.gameObject.activeSelf);
        WindowsControl.Instance.ShowTips("第二条");
        Assert.Same(tip, WindowsControl.Instance.tipsMgr.GetComponentInChildren<TipsPrefab>());
        Assert.Equal("第二条", tip.mText.text);
    }

    [Fact]
    public void RewardWindowCreditsAtOnceAndRefreshesBothCountersOnClose()
    {
        Start();
        // The reward window credits the 30 at once, but the main and level screen counters only
        // show it after the window closes.
        WindowsControl.Instance.ShowGetReward(null, 30, DiamondType.gameGift);
        Assert.Equal(30, Diamonds());
        Assert.Equal("+30", Number(WindowsControl.Instance.getRewardMgr.numPosition));
        Assert.Equal("0", Number(MainModelControl.Instance.numPosition));
        Click("RewardCloseBtn");
        Wait(1);
        Assert.Equal("30", Number(MainModelControl.Instance.numPosition));
        Assert.Equal("30", Number(GameModelControl.Instance.diamondModelMgr.numPosition));
        Assert.False(Open(WindowsControl.Instance.getRewardMgr));
    }
}
