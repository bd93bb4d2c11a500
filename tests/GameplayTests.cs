/*
 * Drives the level screen end to end through the shared GameTest helpers. Each test starts the
 * program and presses Play. It then sets gem colours or game state directly, taps or clicks, and
 * waits in game time. Finally it asserts on the singletons, PlayerPrefs and the recorded Android
 * calls. The tests cover shots, dragging, winning, stars, rewards, revives, failing and pausing.
 * Start rebuilds the scene but keeps the PlayerPrefs file, so a test can start twice and check
 * what the second launch reads back.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GemColor;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Shortcut to the level's countdown; the tests read its remaining seconds, its text and
    /// whether it is running.
    /// </summary>
    static CountDownModel Clock => GameModelControl.Instance.countDownModel;

    [Fact]
    public void PlaySlidesThePanelsAwayAndStartsTheLevel()
    {
        Start();
        Play();
        Assert.Equal(1920, MainModelControl.Instance.topModel.transform.localPosition.y);
        Assert.False(MainModelControl.Instance.gameObject.activeSelf);
        Assert.True(GameModelControl.Instance.gameObject.activeSelf);
        Assert.Equal("关卡1", GameModelControl.Instance.levelTitle.text);
        Assert.Equal(10, ShootBallMgr.Instance.shootBallNum);
        Assert.True(GemMgr.Instance.isCanHit);
        Assert.True(Sent("SendTrackEventApi level_start {\"level_id\":1}"));
        Wait(2);
        // Two seconds in, the text shows 58, so the countdown starts from 60 and falls by whole
        // seconds.
        Assert.Equal("58", Clock.countDownText.text);
    }

    // The level-1 model is a 3 x 3 grid, row by row from the bottom: 6 7 8 / 3 4 5 / 0 1 2.
    [Fact]
    public void ShotTurnsTheHitGemAndItsJoinedGemsOfTheOldColourOnly()
    {
        Start();
        Play();
        Paint(blue, red, red, green, green, red, green, green, green, red);
        // The ball is blue and gems 0 to 8 are red, red, green, green, red, green, green, green,
        // red. Tapping gem 0 spreads through red neighbour 1 and then 4. Gem 8 is red too, but
        // green 5 and 7 cut it off, so it stays red.
        Tap(0);
        Assert.Equal(9, ShootBallMgr.Instance.shootBallNum);
        // This tap comes straight after the first shot, before the wait. The expected colours and
        // ball count show it changes nothing and costs no ball.
        Tap(2);
        Wait(2);
        Assert.Equal(new[] { blue, blue, green, green, blue, green, green, green, red }, Colours());
        Assert.Equal(9, ShootBallMgr.Instance.shootBallNum);
        Assert.True(GemMgr.Instance.isCanHit);
    }

    [Fact]
    public void TapsAreRefusedOnTheMainScreenAndWhilePaused()
    {
        Start();
        var before = Colours();
        // Tapped before Play, while the main screen is up, so the colours must not change.
        Tap(0);
        Wait(1);
        Assert.Equal(before, Colours());
        Play();
        Click("SuspendBtn");
        // While paused, a tap neither shoots nor spends a ball, so the count stays at the starting
        // 10.
        Tap(0);
        Wait(1);
        Assert.Equal(10, ShootBallMgr.Instance.shootBallNum);
    }

    [Fact]
    public void DragTurnsTheModelOnNoviceLevelsOnlyAfterTheFirstShot()
    {
        Start();
        Play();
        var model = GemMgr.Instance.modelParent.GetChild(0);
        // Before any shot a drag of 2 leaves the model at 0 degrees; after one shot it turns it to
        // -10. On level 3 a drag of -1 turns it to 5 with no shot. So one drag unit is 5 degrees,
        // the opposite way.
        GameScene.Drag(2);
        Assert.Equal(0, model.localEulerAngles.y);
        Paint(blue, red);
        Tap(0);
        GameScene.Drag(2);
        Assert.Equal(-10, model.localEulerAngles.y);

        // Saving the level before Start makes the rebuilt scene open on level 3.
        Set(LocalDataName.level, "3");
        Start();
        Play();
        GameScene.Drag(-1);
        Assert.Equal(5, GemMgr.Instance.modelParent.GetChild(0).localEulerAngles.y);
    }

    [Fact]
    public void WinPopsTheGemsSavesTheNextLevelAndShowsStarsAndReward()
    {
        Start();
        Play();
        // Win shoots a red ball at the only blue gem, so one shot turns the whole grid red.
        Win();
        Assert.All(GemMgr.Instance.baseGemList, g => Assert.False(g.mMeshRenderer.gameObject.activeSelf));
        Assert.False(Clock.isRun);
        Assert.Equal("2", PlayerPrefs.GetString("level", null));
        Assert.True(Sent("SendUserEventApi max_level_id {\"max_level_id\":2}"));
        var win = WindowsControl.Instance.gameWinMgr;
        Assert.True(Open(win));
        Assert.Equal(3, win.starList.Count(s => s.activeSelf));
        // Level 1 is the first of a block of five, giving 20%; the fifth level gives 100% in a
        // later test.
        Assert.Equal("解锁进度：20%", win.giftTitle.text);
        Assert.Equal("+15", win.masonryText.text);
        // The +15 is only shown here; diamonds are credited when a receive button is pressed.
        Assert.Equal(0, Diamonds());
    }

    [Fact]
    public void StarsFollowTheShareOfTimeLeft()
    {
        Start();
        Play();
        // Out of the full 60 seconds, 30 left earns two stars and 10 left earns one.
        Clock.nowTime = 30;
        Assert.Equal(2, GameModelControl.Instance.NowStarNum());
        Clock.nowTime = 10;
        Assert.Equal(1, GameModelControl.Instance.NowStarNum());
    }

    [Fact]
    public void FifthLevelOfABlockPaysTheGift()
    {
        Set(LocalDataName.level, "5");
        Start();
        Play();
        Win();
        Assert.Equal("解锁进度：100%", WindowsControl.Instance.gameWinMgr.giftTitle.text);
        Assert.True(Open(WindowsControl.Instance.getRewardMgr));
        // The gift amount is random between 50 and 100 and is credited as the reward window opens.
        Assert.InRange(Diamonds(), 50, 100);
    }

    [Fact]
    public void ReceiveCreditsTheStarRewardAndReturnsToTheNextLevel()
    {
        Start();
        Play();
        Win();
        // The receive button is not on screen right after the win, only after a further wait.
        Assert.Equal("no button WinReceiveBtn on screen", GameScene.Click("WinReceiveBtn"));
        Wait(3);
        Click("WinReceiveBtn");
        Wait(2);
        Assert.Equal(15, Diamonds());
        // remain_bullet_num 9 is the 10 starting balls less the single shot Win fires.
        Assert.True(Sent("SendTrackEventApi level_result {\"level_id\":1,\"is_win\":1,\"win_star\":3,\"play_time\":1,\"remain_bullet_num\":9,\"win_type\":0}"));
        Assert.True(GameControl.Instance.isMain);
        Assert.Equal("关卡2", MainModelControl.Instance.levelTitle.text);
        Assert.Equal("15", Number(MainModelControl.Instance.numPosition));

        // The second Start keeps the PlayerPrefs file, so the 15 diamonds and level 2 carry over;
        // level 2's model has 12 gems.
        Start();
        Assert.Equal(15, Diamonds());
        Play();
        Assert.Equal("关卡2", GameModelControl.Instance.levelTitle.text);
        Assert.Equal(12, GemMgr.Instance.baseGemList.Count);
    }

    [Fact]
    public void DoubleReceiveWaitsForTheVideoWhenAdsAreOnAndPaysTwice()
    {
        Start();
        Play();
        Win();
        Click("WinDoubleBtn");
        Wait(2);
        Assert.True(Sent("ShowAd reward_video cj_win"));
        // Nothing is paid while the video plays. Only the RewardVideoOver for cj_win pays, and it
        // pays double: 2 x 15 = 30.
        Assert.Equal(0, Diamonds());
        GameScene.Send("AdControl", "RewardVideoOver", "cj_win");
        Wait(2);
        Assert.Equal(30, Diamonds());
        Assert.True(GameControl.Instance.isMain);
    }

    [Fact]
    public void OutOfBallsOffersOneReviveForDiamondsThenFails()
    {
        Start();
        Play();
        DiamondControl.Instance.UpdateDiamondNum(250, DiamondType.gameGift);
        ShootBallMgr.Instance.shootBallNum = 1;
        // With one ball left, turning gem 0 blue still leaves red and green on the grid. The level
        // is lost on balls and the revive window opens.
        Paint(blue, red, green);
        Tap(0);
        Wait(2);
        Assert.True(Open(WindowsControl.Instance.reviveMgr));
        Assert.False(Clock.isRun);
        Click("ReviveDiamondBtn");
        Wait(1);
        // A diamond revive costs 200 (250 - 200 = 50) and gives the empty gun 5 balls.
        Assert.Equal(50, Diamonds());
        Assert.Equal(5, ShootBallMgr.Instance.shootBallNum);
        Assert.True(Clock.isRun && GemMgr.Instance.isCanHit);
        Assert.False(Open(WindowsControl.Instance.reviveMgr));
        Assert.True(Sent("SendTrackEventApi level_revival {\"revival_id\":1,\"revival_type\":0}"));

        // A second loss in the same level skips the revive window and goes straight to fail.
        ShootBallMgr.Instance.shootBallNum = 1;
        Paint(blue, blue, red);
        Tap(0);
        Wait(2);
        Assert.False(Open(WindowsControl.Instance.reviveMgr));
        Assert.True(Open(WindowsControl.Instance.gameFailMgr));
    }

    [Fact]
    public void TimeOutOffersAReviveThatAVideoGrantsWithTimeBack()
    {
        Start();
        Play();
        Wait(60);
        Assert.True(Open(WindowsControl.Instance.reviveMgr));
        Click("ReviveVideoBtn");
        GameScene.Send("AdControl", "RewardVideoOver", "cj_revival");
        Wait(1);
        // After the clock runs out, a video revive puts about 20 seconds back.
        Assert.InRange(Clock.nowTime, 19, 20);
        Assert.True(Clock.isRun);
    }

    [Fact]
    public void ReviveWindowTimingOutOrClosedOpensTheFailWindow()
    {
        Start();
        Play();
        GemMgr.Instance.GameLose();
        // Left alone, the revive window closes within 6 seconds, sends revival_type 2 and opens
        // the fail window.
        Wait(6);
        Assert.False(Open(WindowsControl.Instance.reviveMgr));
        Assert.True(Open(WindowsControl.Instance.gameFailMgr));
        Assert.True(Sent("SendTrackEventApi level_revival {\"revival_id\":1,\"revival_type\":2}"));
    }

    [Fact]
    public void ReviveInTheCountdownsLastQuarterSecondRevivesAndACloseThenFailsOnce()
    {
        Start();
        Play();
        GemMgr.Instance.GameLose();
        // A revive at 4.8 seconds still goes through; the 10 unspent balls plus 5 give 15.
        Wait(4.8f);
        Click("ReviveVideoBtn");
        GameScene.Send("AdControl", "RewardVideoOver", "cj_revival");
        Wait(1);
        Assert.Equal(15, ShootBallMgr.Instance.shootBallNum);
        Assert.True(Clock.isRun && GemMgr.Instance.isCanHit);

        Start();
        Play();
        // Clearing the call log lets the next check count only this second loss's events.
        AndroidJavaObject.calls.Clear();
        GemMgr.Instance.GameLose();
        Wait(4.8f);
        Click("ReviveCloseBtn");
        Wait(1);
        // Closing near the timeout must send exactly one level_revival event, not one for the
        // close and another for the timeout.
        Assert.Single(AndroidJavaObject.calls, c => c.StartsWith("SendTrackEventApi level_revival"));
        Assert.True(Open(WindowsControl.Instance.gameFailMgr));
    }

    [Fact]
    public void FailWindowAgainOrReturnEachPayTwo()
    {
        Start();
        Play();
        // With revive turned off, GameLose opens the fail window directly.
        GameControl.Instance.canRevive = false;
        GemMgr.Instance.GameLose();
        Wait(2);
        Click("FailAgainBtn");
        Wait(2);
        // Again credits 2 diamonds (0 to 2) and restarts level 1 with 10 balls and a running
        // clock. Return later adds 2 more, giving 4.
        Assert.Equal(2, Diamonds());
        Assert.True(Sent("SendTrackEventApi level_result {\"level_id\":1,\"is_win\":0,\"fail_type\":0}"));
        Assert.False(GameControl.Instance.isMain);
        Assert.Equal(10, ShootBallMgr.Instance.shootBallNum);
        Assert.True(Clock.isRun);

        GameControl.Instance.canRevive = false;
        GemMgr.Instance.GameLose();
        Wait(2);
        Click("FailReturnBtn");
        Wait(2);
        Assert.Equal(4, Diamonds());
        Assert.True(GameControl.Instance.isMain && MainModelControl.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void PauseStopsTheClockAndTapsUntilContinueAndOffersRestartAndMain()
    {
        Start();
        Play();
        Click("SuspendBtn");
        float left = Clock.nowTime;
        Wait(2);
        // While paused, two seconds pass with no change in remaining time; after Continue the
        // clock runs down again.
        Assert.Equal(left, Clock.nowTime);
        Click("SuspendContinueBtn");
        Wait(1);
        Assert.True(Clock.nowTime < left);
        Paint(blue, red);
        Tap(0);
        Wait(1);
        Assert.Equal(9, ShootBallMgr.Instance.shootBallNum);

        Click("SuspendBtn");
        // Restart from pause refills the 10 balls and the full 60 seconds.
        Click("SuspendResetBtn");
        Wait(1);
        Assert.Equal(10, ShootBallMgr.Instance.shootBallNum);
        Assert.Equal("60", Clock.countDownText.text);

        Click("SuspendBtn");
        Click("SuspendMainBtn");
        Wait(1);
        Assert.True(GameControl.Instance.isMain && MainModelControl.Instance.gameObject.activeSelf);
    }
}
