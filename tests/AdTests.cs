using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void TheContinueVideoIsShownOnceAndItsRewardRestartsTheLevel()
    {
        Run("press UiControl.ButtonLevel", "wait 20");
        Assert.True(Ui.uiData.Gameover.activeSelf);
        Run("press AdMobManager.ShowVideoForContinue");
        Assert.True(Printed("AdMob video video shown"));
        Assert.Equal(10, Control.restartStar);
        Assert.False(Ui.uiData.Gameover.activeSelf);
        Assert.Equal(0, Data.star);
    }
}
