/*
 * Exercises the home screen: level locks after a win, saved stars and sound, the promo card, ad
 * loading, the muting, the snapping level list, the back-key exit panel and the link buttons. Some
 * tests edit saved prefs or game data and then start the scene again, or re-enable a menu, so the
 * start-up or enable code reads the new values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Assumes the level buttons are found in level order, with level 1 first.
    /// </summary>
    static LevelUi LevelButton(int level) => Engine.All<LevelUi>().ElementAt(level - 1);

    [Fact]
    public void LevelButtonsLockAndUnlockByTheLevelsWon()
    {
        Assert.Equal(Data.colorUiActive, LevelButton(1).uiData.levelIma.color);
        Assert.Equal(Data.colorUiLock, LevelButton(2).uiData.levelIma.color);
        Assert.True(Engine.All<ChapterControl>().Last().Lock.activeSelf);
        // Level 2 is still locked, so pressing it starts no level.
        Run("press LevelUi.ButtonLevel 2");
        Assert.False(Control.gameObject.activeSelf);

        Run("press UiControl.ButtonLevel");
        WinLevel();
        Run("wait 1", "press UiControl.LoaHome");
        // Winning level 1 sets levelUnlock to 2. Button 1 then shows the unlocked colour, and
        // button 2 shows the active colour.
        Assert.Equal(2, Data.levelUnlock);
        Assert.Equal(Data.colorUiUnlock, LevelButton(1).uiData.levelIma.color);
        Assert.Equal(Data.colorUiActive, LevelButton(2).uiData.levelIma.color);
        Run("press LevelUi.ButtonLevel 1");
        // Replaying a level already won leaves levelUnlock at 2.
        Assert.Equal(2, Data.levelUnlock);
        Run("press LevelUi.ButtonLevel 2");
        Assert.Equal(4, ActiveClocks.Length);
        Run("press UiControl.LoaHome", "press UiControl.ButtonLevel");
        // The home play button resumes at level 2, the last level played.
        Assert.Equal(2, Control.Level);
    }

    [Fact]
    public void TheHomeScreenShowsSavedStarsTheSoundButtonTheCardAndLoadsTheAds()
    {
        // The constructor has already started the scene. The prefs are cleared and seeded here,
        // and Start runs again so start-up reads them.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("StarPref", 7);
        PlayerPrefs.SetInt("Sound", 0);
        Start();
        Assert.True(Ui.uiData.TitGameHome.activeSelf);
        Assert.Equal("7", Ui.uiData.Star.text);
        // A stored Sound of 0 still starts with sound on and the Sound sprite.
        Assert.True(Data.sound);
        Assert.Equal(Ui.uiData.Sound, Ui.uiData.SoundButton.sprite);
        var card = Engine.All<MyAdManager>().Single();
        Assert.Equal("Our Games", card.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(card.posterImage, card.transform.GetChild(1).GetComponent<Image>().sprite);
        // A tenth of a second lets the banner, interstitial and rewarded loads report.
        Run("wait 0.1");
        Assert.True(Printed("AdMob banner banner loaded"));
        Assert.True(Printed("Interstitial_OnAdLoaded"));
        Assert.True(Printed("RewardVideo_OnAdLoaded"));
    }

    [Fact]
    public void MuteSwapsTheSpriteIsKeptForTheNextStartAndSilencesEveryClip()
    {
        Run("press UiControl.ButtonMute");
        Assert.Equal(Ui.uiData.UnSound, Ui.uiData.SoundButton.sprite);
        // The muted sprite comes back after a fresh start, so the setting is saved.
        Start();
        Assert.Equal(Ui.uiData.UnSound, Ui.uiData.SoundButton.sprite);
        Run("press UiControl.ButtonLevel", "aim", "tap", "wait 1");
        Assert.Equal("1", Ui.uiData.Score.text);
        // While muted, a hit scores but logs no sound line.
        Assert.DoesNotContain(Engine.log, line => line.StartsWith("sound"));
        Run("press UiControl.ButtonMute");
        Assert.Equal(Ui.uiData.Sound, Ui.uiData.SoundButton.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void TheLevelListSnapsToPagesOf800AndOpensOnTheCurrentLevelsPage()
    {
        var list = Engine.All<ScrollViewControl>().Single().transform;
        // Dragging from x 500 to x 200 snaps the list one 800-unit page to the left, and dragging
        // back returns it to 0.
        Run("drag 500 200", "wait 1");
        Assert.Equal(-800, list.localPosition.x, 0);
        Run("drag 200 500", "wait 1");
        Assert.Equal(0, list.localPosition.x, 0);
        Data.currenLevel = 45;
        Data.levelUnlock = 21;
        // Toggling the menu off and on runs its enable code again. With currenLevel 45 and
        // levelUnlock 21, that lands on -1600, two pages in, and unlocks the last chapter.
        Ui.uiData.LevelMenu.gameObject.SetActive(false);
        Ui.uiData.LevelMenu.gameObject.SetActive(true);
        Assert.Equal(-1600, list.localPosition.x);
        Assert.False(Engine.All<ChapterControl>().Last().Lock.activeSelf);
    }

    [Fact]
    public void TheBackKeyPausesIntoTheExitPanelWhoseYesReloadsWhilePlayingAndQuitsAtHome()
    {
        TMPro.TextMeshProUGUI Message() => Ui.exitPanel.transform.GetChild(1).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>();
        // The back key pauses play, and the timer text doesn't move until No is pressed.
        Run("press UiControl.ButtonLevel", "key Escape");
        Assert.True(Ui.exitPanel.activeSelf);
        Assert.Equal("You Are Tired ??", Message().text);
        var time = Ui.uiData.TimeGame.text;
        Run("wait 1");
        Assert.Equal(time, Ui.uiData.TimeGame.text);
        Run("press UiControl.OnExitPanelNo", "wait 1");
        Assert.NotEqual(time, Ui.uiData.TimeGame.text);

        var ui = Ui;
        // Yes while playing reloads the scene: a new UiControl, the home screen, not playing and a
        // time scale of 1.
        Run("key Escape", "press UiControl.OnExitPanelYes");
        Assert.NotSame(ui, Ui);
        Assert.True(Ui.uiData.TitGameHome.activeSelf);
        Assert.False(Globle.isPlaying);
        Assert.Equal(1, Time.timeScale);

        // At home the panel has an empty message, and Yes quits.
        Run("key Escape");
        Assert.True(Ui.exitPanel.activeSelf);
        Assert.Equal("", Message().text);
        Assert.False(Engine.quit);
        Run("press UiControl.OnExitPanelYes");
        Assert.True(Engine.quit);
        Assert.True(Printed("Quitting.."));
    }

    [Fact]
    public void EachLinkOpensItsAddress()
    {
        Run("wait 0.1");
        foreach (var link in new[] { "UiControl.OpenInstaLink", "UiControl.OpenFBLink", "UiControl.OpenPlayStoreLink", "UiControl.RateUs",
            "UiControl.ReportBug", "UiControl.OpenWebSite", "UiControl.OpenYouTube", "MyAdManager.OpenYoutubVideo", "MyAdManager.InstallNow" })
        {
            Run("press " + link);
            // Each press must leave an open of an http, https or mailto address as the last log
            // line.
            Assert.Matches("^open (https?://|mailto:)", Engine.log.Last());
        }
    }
}
