using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void CreatDataWritesTheLayoutThatGetDataLaysOutAgain()
    {
        Run("press UiControl.ButtonLevel");
        Clock(0).position = new Vector3(-1.257f, 2.5f, 0);
        Clock(1).position = new Vector3(0.5f, -3.999f, 0);
        Control.Level = 99;
        Control.CreatData();
        var file = Path.Combine(Application.dataPath, "Resources", "99.json");
        try
        {
            Clock(0).position = Clock(1).position = new Vector3(0, 0, 0);
            Control.GetData();
            Assert.Equal(-1.25f, Clock(0).position.x, 4);
            Assert.Equal(2.5f, Clock(0).position.y, 4);
            Assert.Equal(0.5f, Clock(1).position.x, 4);
            Assert.Equal(-3.99f, Clock(1).position.y, 4);
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void LevelOneIsWonClockByClockAndLevelTwoIsLaidOutASecondLater()
    {
        Run("press UiControl.ButtonLevel", "wait 0.5");
        Assert.Equal(new[] { 0, 1, 2 }, ActiveClocks);
        Assert.Equal("19.5", Ui.uiData.TimeGame.text);
        WinLevel();
        Assert.Equal("2", Ui.uiData.Score.text);
        Assert.True(Printed("sound clock"));
        Assert.Equal("3", Ui.uiData.Star.text);
        Assert.Equal("+3", Ui.addStar.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.True(Printed("sound win"));
        Assert.False(Control.gameObject.activeSelf);
        Run("wait 1");
        Assert.Equal(2, Data.currenLevel);
        Assert.Equal(new[] { 0, 1, 2, 3 }, ActiveClocks);
        Assert.Equal(25, Control.RLSlider.maxValue);
    }

    [Fact]
    public void AVideoWatchedToTheEndContinuesTheRunThatTakesTapsAgain()
    {
        Run("press UiControl.ButtonLevel", "aim", "tap", "wait 1");
        Miss();
        Assert.True(Ui.uiData.Gameover.activeSelf);
        var time = Ui.uiData.TimeGame.text;
        Run("press UnityAdsManager.ShowRewardedAdForContinue");
        Assert.True(Printed("Unity Ads rewardedVideo shown"));
        Assert.False(Ui.uiData.Gameover.activeSelf);
        Assert.Equal(2, ActiveClocks.Length);
        Assert.Equal("1", Ui.uiData.Score.text);
        Run("wait 1");
        Assert.True(float.Parse(Ui.uiData.TimeGame.text) < float.Parse(time));
        Run("aim", "tap", "wait 1");
        Assert.Equal("2", Ui.uiData.Score.text);
    }
}
