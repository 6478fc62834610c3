using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static LevelUi LevelButton(int level) => Engine.All<LevelUi>().ElementAt(level - 1);

    [Fact]
    public void LevelButtonsLockAndUnlockByTheLevelsWon()
    {
        Assert.Equal(Data.colorUiActive, LevelButton(1).uiData.levelIma.color);
        Assert.Equal(Data.colorUiLock, LevelButton(2).uiData.levelIma.color);
        Assert.True(Engine.All<ChapterControl>().Last().Lock.activeSelf);
        Run("press LevelUi.ButtonLevel 2");
        Assert.False(Control.gameObject.activeSelf);

        Run("press UiControl.ButtonLevel");
        WinLevel();
        Run("wait 1", "press UiControl.LoaHome");
        Assert.Equal(2, Data.levelUnlock);
        Assert.Equal(Data.colorUiUnlock, LevelButton(1).uiData.levelIma.color);
        Assert.Equal(Data.colorUiActive, LevelButton(2).uiData.levelIma.color);
        Run("press LevelUi.ButtonLevel 1");
        Assert.Equal(2, Data.levelUnlock);
        Run("press LevelUi.ButtonLevel 2");
        Assert.Equal(4, ActiveClocks.Length);
    }
}
