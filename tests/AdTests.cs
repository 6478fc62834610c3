/*
 * Drives the ad buttons through the command runner and checks two things: the lines the engine
 * prints and the game state left behind. Rewarded videos revive a run that has ended. The
 * interstitial and the ad manager are checked across a close and a scene reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void AVideoFallsBackToUnityAdsUntilLoadedThenEachRewardRestartsTheLevelOnce()
    {
        Run("press AdMobManager.ShowVideo");
        Assert.True(Printed("Video ads is not loaded yet."));
        Assert.True(Printed("Unity Ads rewardedVideo shown"));

        // With nothing saved, level one's timer runs out after 20 seconds, so this video revives
        // an ended run.
        Run("press UiControl.ButtonLevel", "wait 20", "press AdMobManager.ShowVideo");
        Assert.True(Printed("AdMob video video shown"));
        Assert.False(Ui.uiData.Gameover.activeSelf);
        Assert.Equal(3, ActiveClocks.Length);
        Assert.Equal(10, Control.restartStar);

        // A second reward lifts restartStar by another 10, from 10 to 20, and costs no stars.
        Run("wait 20", "press AdMobManager.ShowVideoForContinue");
        Assert.False(Ui.uiData.Gameover.activeSelf);
        Assert.Equal(20, Control.restartStar);
        Assert.Equal(0, Data.star);
    }

    [Fact]
    public void TheInterstitialLoadsAgainAfterClosingAndTheAdManagerOutlivesAReload()
    {
        Run("wait 0.1", "press AdMobManager.ShowFullScreenAd");
        Assert.True(Printed("AdMob interstitial interstitial shown"));
        // Two loads: one at start-up and one after the shown interstitial closes.
        Assert.Equal(2, Engine.log.Count(line => line == "Interstitial_OnAdLoaded"));
        Run("press AdMobManager.DestroyBanner");
        Assert.True(Printed("AdMob banner banner destroyed"));
        var ads = AdMobManager.Inst;
        Run("press UiControl.ButtonLevel", "key Escape", "press UiControl.OnExitPanelYes");
        // The same instance, and only one, survives the reload.
        Assert.Same(ads, Engine.All<AdMobManager>().Single());
        Assert.Single(Engine.log, line => line == "AdMob banner banner shown");
    }
}
