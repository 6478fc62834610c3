/*
 * Plays single levels and checks their outcomes: the saved layout file, the countdown colours, the
 * stars earned from time left, the colour sets per level, and the game-over panel. That panel
 * offers a free restart, a paid restart, going on, starting over or going home. Some tests set
 * fields on the level or game data directly and then call level methods, skipping the buttons.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void CreatDataWritesTheLayoutThatGetDataLaysOutAgain()
    {
        Run("press UiControl.ButtonLevel");
        // These coordinates check rounding when saved: -1.257 comes back as -1.26 and -3.999 as
        // -4, so positions are kept to two decimals.
        Clock(0).position = new Vector3(-1.257f, 2.5f, 0);
        Clock(1).position = new Vector3(0.5f, -3.999f, 0);
        Control.Level = 99;
        Control.CreatData();
        // CreatData writes level 99's layout into the Resources folder, and the finally block
        // deletes the file so it doesn't outlast the test.
        var file = Path.Combine(Application.dataPath, "Resources", "99.json");
        try
        {
            // Both clocks are zeroed first, so only the reload from the file can restore their
            // positions.
            Clock(0).position = Clock(1).position = new Vector3(0, 0, 0);
            Control.GetData();
            Assert.Equal(-1.26f, Clock(0).position.x, 4);
            Assert.Equal(2.5f, Clock(0).position.y, 4);
            Assert.Equal(0.5f, Clock(1).position.x, 4);
            Assert.Equal(-4f, Clock(1).position.y, 4);
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void TheTimerCountsDownTurningYellowAtTenSecondsAndRedAtFour()
    {
        Run("press UiControl.ButtonLevel");
        Assert.Equal(new Vector3(-1.5f, -2.5f, 0), Clock(0).position);
        Assert.Equal(Data.ActiveClock, Control.currenClock.clockData.clock.color);
        // The count starts at 20. After 9 seconds 11 are left and the timer is still green.
        Run("wait 9");
        Assert.Equal(Color.green, Ui.uiData.TimeGame.color);
        // After 11 seconds 9 are left, below the 10-second mark, so the timer and the left-right
        // slider's fill turn yellow.
        Run("wait 2");
        Assert.Equal(Color.yellow, Ui.uiData.TimeGame.color);
        Assert.Equal(Color.yellow, Control.LRSlider.transform.GetChild(0).GetComponent<Image>().color);
        // After 17 seconds 3 are left, below 4, so the timer is red. The right-left slider's value
        // follows timeGame.
        Run("wait 6");
        Assert.Equal(Color.red, Ui.uiData.TimeGame.color);
        Assert.Equal(Control.timeGame, Control.RLSlider.value);
    }

    [Fact]
    public void LevelOneIsWonClockByClockAndLevelTwoIsLaidOutASecondLater()
    {
        Run("press UiControl.ButtonLevel", "wait 0.5");
        Assert.Equal(new[] { 0, 1, 2 }, ActiveClocks);
        // Half a second into a 20-second count leaves 19.5.
        Assert.Equal("19.5", Ui.uiData.TimeGame.text);
        WinLevel();
        // Three clocks need two hits, which gives a score of 2. Nearly all of the 20 seconds are
        // left, which earns 3 stars.
        Assert.Equal("2", Ui.uiData.Score.text);
        Assert.True(Printed("sound clock"));
        Assert.Equal("3", Ui.uiData.Star.text);
        Assert.Equal("+3", Ui.addStar.GetComponentInChildren<Text>().text);
        Assert.True(Printed("sound win"));
        Assert.False(Control.gameObject.activeSelf);
        // The next level is laid out one second after the win. Level 2 has four clocks and a
        // slider maximum of 25.
        Run("wait 1");
        Assert.Equal(2, Data.currenLevel);
        Assert.Equal(new[] { 0, 1, 2, 3 }, ActiveClocks);
        Assert.Equal(25, Control.RLSlider.maxValue);
    }

    [Fact]
    public void StarsGoByTheTimeLeftFromOneToThree()
    {
        Run("press UiControl.ButtonLevel");
        // LoadWinGame rates the timeGame value that is set: 1 second left earns 1 star, and 5.3
        // earns 2.
        Control.timeGame = 1;
        Control.LoadWinGame();
        Assert.Equal(1, Control.star);
        Control.timeGame = 5.3f;
        Control.LoadWinGame();
        Assert.Equal(2, Control.star);
        // The game-data total adds up both wins: 1 + 2 = 3.
        Assert.Equal(3, Data.star);
    }

    [Fact]
    public void ColoursCycleByLevel()
    {
        Run("press UiControl.ButtonLevel");
        // Level 5, applied through ReStartGame, takes entry 1 of both the background and
        // clock-background lists. Restart then colours the clock in play with that entry.
        Data.currenLevel = 5;
        Ui.ReStartGame();
        Assert.Equal(Data.BackGround[1], Data.ClockBorder);
        Assert.Equal(Data.ClockBackGround[1], Data.Clock);
        var clock = Control.currenClock;
        clock.Restart();
        Assert.Equal(Data.ClockBackGround[1], clock.clockData.clock.color);
    }

    [Fact]
    public void AMissEndsTheRunWithItsBestAndAFreeRestartThenAVideoContinuesIt()
    {
        Run("press UiControl.ButtonLevel", "aim", "tap", "wait 1");
        // One hit and then a miss: the score and best are 1, no stars are earned, HighScore is
        // saved, and the free-restart image shows.
        Miss();
        Assert.True(Ui.uiData.Gameover.activeSelf);
        Assert.Equal("1", Ui.uiData.ScoreOver.text);
        Assert.Equal("+0", Ui.uiData.StarOver.text);
        Assert.Equal("BEST:1", Ui.uiData.BestOver.text);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
        Assert.True(Printed("sound gameover"));
        Assert.True(Printed("Unity Ads rewardedVideo shown"));
        Assert.True(Ui.uiData.imaRestart1.gameObject.activeSelf);
        Assert.False(Ui.uiData.imaRestart2.gameObject.activeSelf);

        var time = Ui.uiData.TimeGame.text;
        // The continue keeps the two clocks left and the score of 1. The timer is still running,
        // and the next hit scores 2.
        Run("press UnityAdsManager.ShowRewardedAdForContinue");
        Assert.False(Ui.uiData.Gameover.activeSelf);
        Assert.Equal(2, ActiveClocks.Length);
        Assert.Equal("1", Ui.uiData.Score.text);
        Run("wait 1");
        Assert.True(float.Parse(Ui.uiData.TimeGame.text) < float.Parse(time));
        Run("aim", "tap", "wait 1");
        Assert.Equal("2", Ui.uiData.Score.text);
    }

    [Fact]
    public void TheTimerEndsTheRunAndTheRestartsPayStarsRestartFreeGoOnOrStartOver()
    {
        // Six stars cover the 5-star restart shown on the panel. When the timer ends the run, the
        // paid-restart image shows and no rewarded video plays.
        Data.star = 6;
        Run("press UiControl.ButtonLevel", "wait 20");
        Assert.Equal("0", Ui.uiData.TimeGame.text);
        Assert.True(Ui.uiData.imaRestart2.gameObject.activeSelf);
        Assert.Equal("-5", Ui.uiData.imaNext.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.False(Printed("Unity Ads rewardedVideo shown"));

        // The paid restart leaves 6 - 5 = 1 star, raises restartStar to 10 and relays the three
        // clocks.
        Run("press UiControl.ResetStarButton");
        Assert.Equal(1, Data.star);
        Assert.Equal(10, Control.restartStar);
        Assert.False(Ui.uiData.Gameover.activeSelf);
        Assert.Equal(3, ActiveClocks.Length);

        Miss();
        Assert.True(Ui.uiData.imaRestart1.gameObject.activeSelf);
        // The restart after watching an ad relays the level and leaves the star count unchanged.
        Run("press UiControl.ResetStarButtonWatchAds");
        Assert.Equal(1, Data.star);
        Assert.Equal(3, ActiveClocks.Length);

        Run("aim", "tap", "wait 1");
        Assert.Equal("1", Ui.uiData.Score.text);
        // NextButton follows currenLevel, so setting it to 2 lays out the four clocks of level 2.
        Data.currenLevel = 2;
        Run("press UiControl.NextButton");
        Assert.Equal(4, ActiveClocks.Length);
        // Starting over goes back to level 1 with score 0 and sets restartStar back to 5.
        Run("press UiControl.ResetButton");
        Assert.Equal(1, Data.currenLevel);
        Assert.Equal(3, ActiveClocks.Length);
        Assert.Equal("0", Ui.uiData.Score.text);
        Assert.Equal(5, Control.restartStar);

        Miss();
        // Going home from game over shows the title and hides both the panel and the level.
        Run("press UiControl.LoaHome");
        Assert.True(Ui.uiData.TitGameHome.activeSelf);
        Assert.False(Ui.uiData.Gameover.activeSelf);
        Assert.False(Control.gameObject.activeSelf);
    }
}
