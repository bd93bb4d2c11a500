/*
 * Covers the online reward and the red-packet build, started with redPacket true. The online tests
 * fill the bar and check its claims. The red-packet tests check wins that draw a packet up to a
 * daily cap, and a sign-in packet behind a reward video. The wallet amount and login day are kept
 * across starts.
 */
using System;
using UnityEngine;
using Xunit;

public class RedPacketTests : GameTest
{
    [Fact]
    public void OnlineBarFillsAndAClaimPaysWhatAccruedAndRestarts()
    {
        Start();
        Click("OnlineRewardBtn");
        // Claiming with nothing accrued shows a tip instead of paying.
        Assert.Equal("暂无可领取奖励", WindowsControl.Instance.tipsMgr.GetComponentInChildren<TipsPrefab>().mText.text);
        Wait(30);
        // Thirty seconds fill about half the bar. A claim then pays the 15 that accrued, counts
        // one claim and empties the bar.
        Assert.InRange(MainModelControl.Instance.onlineProgress.fillAmount, 0.5f, 0.52f);
        Click("OnlineRewardBtn");
        Assert.Equal(15, Diamonds());
        Assert.True(Sent("SendTrackEventApi system_online_use {\"get_num\":15}"));
        Assert.Equal("1", PlayerPrefs.GetString("onlineRewardNum", null));
        Assert.Equal(0, OnlineRewardMgr.Instance.GetOnlineProgressValue());
    }

    [Fact]
    public void OnlineClaimWhoseNumberIsARedRowPaysARedPacketOnceTheBarIsFull()
    {
        Start(redPacket: true);
        // In this build the next online claim is a red-packet row, shown by its icon. A half-full
        // bar opens no window; a full bar opens the red packet.
        Assert.True(OnlineRewardMgr.Instance.RewardIsRedPacket());
        Assert.True(MainModelControl.Instance.onlineRedPacketImg.activeSelf);
        Wait(30);
        Click("OnlineRewardBtn");
        Assert.False(Open(RedPacketControl.Instance.mRedPacketMgr));
        Wait(30);
        Click("OnlineRewardBtn");
        Click("RedPacketReceiveBtn");
        // The packet pays money into the wallet, not diamonds. Moving the claim count to 1 makes
        // the next reward an ordinary one.
        Assert.Equal("0.30元", RedPacketControl.Instance.mRpWallet.moneyText.text);
        Assert.Equal(0, Diamonds());
        Assert.Equal("1", PlayerPrefs.GetString("onlineRewardNum", null));
        Assert.False(OnlineRewardMgr.Instance.RewardIsRedPacket());
    }

    [Fact]
    public void WinDrawsARedPacketByTheLevelChanceUpToTheDailyCap()
    {
        Start(redPacket: true);
        Assert.Equal(RedPacketControl.Instance.iconShowPosition, RedPacketControl.Instance.mRpWallet.transform.localPosition);
        // Setting level 1's red chance to 100 makes the win's draw certain; the wallet icon hides
        // while a level is played.
        GameControl.Instance.GetLevelData(1).levelRedProb = "100";
        Play();
        Assert.Equal(RedPacketControl.Instance.iconHidePosition, RedPacketControl.Instance.mRpWallet.transform.localPosition);
        Win();
        Assert.True(Sent("SendUserEventApi red_packet_max_level {\"max_level\":2}"));
        Assert.Equal("2", PlayerPrefs.GetString("maxLevel", null));
        Assert.True(Open(RedPacketControl.Instance.mRedPacketMgr));
        Click("RedPacketReceiveBtn");
        Assert.InRange(RedPacketControl.Instance.mMoney, 0.1f, 0.5f);
        Assert.Equal("1", PlayerPrefs.GetString("levelGetRedPacketNum", null));

        // With the saved count at the configured maximum, the next win opens no red packet even at
        // chance 100.
        Set(LocalDataName.levelGetRedPacketNum, GameControl.Instance.mConfigData.levelRedNumMax);
        Start(redPacket: true);
        GameControl.Instance.GetLevelData(2).levelRedProb = "100";
        Play();
        Win();
        Assert.False(Open(RedPacketControl.Instance.mRedPacketMgr));
    }

    [Fact]
    public void SignInOffersTheLoginDayRedPacketBehindAVideoAndTheWalletKeepsIt()
    {
        Start(redPacket: true);
        Assert.Equal(1, RedPacketControl.Instance.mLoginDay);
        Click("SignBtn");
        Click("SignReceiveBtn");
        Click("RedPacketReceiveBtn");
        Assert.True(Sent("ShowAd reward_video cj_red_packet"));
        Assert.Equal(0, RedPacketControl.Instance.mMoney);
        GameScene.Send("AdControl", "RewardVideoOver", "cj_red_packet");
        Assert.Equal("0.30元", RedPacketControl.Instance.mRpWallet.moneyText.text);

        Start(redPacket: true);
        Assert.Equal(1, RedPacketControl.Instance.mLoginDay);
        Assert.Equal("0.30元", RedPacketControl.Instance.mRpWallet.moneyText.text);
        // A same-day restart keeps login day 1 and the wallet's 0.30. A login date one day back
        // makes the next start count day 2.
        Set(LocalDataName.loginDate, DateTime.Now.Date.AddDays(-1).ToString());
        Start(redPacket: true);
        Assert.Equal(2, RedPacketControl.Instance.mLoginDay);
    }
}
