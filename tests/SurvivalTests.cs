/*
 * Runs survival mode: the saved best shows in the timer text, and each hit moves the clock just
 * left to a free spawn point instead of hiding it. A miss then ends the run, and the shown best is
 * the higher of the saved best and the run's score.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SurvivalTests : GameTest
{
    [Fact]
    public void SurvivalRelocatesTheClockLeftScoresHitsAndEndsOnAMiss()
    {
        // HighScore is seeded before a fresh start, so survival shows 4.
        PlayerPrefs.SetInt("HighScore", 4);
        Start();
        Run("press UiControl.ButtonSuvival");
        Assert.True(Globle.isPlaying);
        Assert.Equal("4", Ui.uiData.TimeGame.text);
        Assert.Equal(9, ActiveClocks.Length);
        var points = Control.GetComponent<SpawmPoint>().Points;
        for (int hit = 1; hit <= 3; hit++)
        {
            var left = Control.currenClock.transform;
            var from = left.position;
            Run("aim", "tap");
            Assert.True(left.gameObject.activeSelf);
            Assert.NotEqual(from, left.position);
            var positions = ActiveClocks.Select(i => Clock(i).position).ToList();
            // After each move, the nine clocks sit on nine distinct spawn points.
            Assert.Equal(9, positions.Distinct().Count());
            Assert.All(positions, p => Assert.Contains(p, points));
            Run("wait 1");
            Assert.Equal(hit.ToString(), Ui.uiData.Score.text);
        }
        // Stops after at most ten misses, so the loop ends even if game over never shows.
        for (int i = 0; i < 10 && !Ui.uiData.Gameover.activeSelf; i++) Miss();
        Assert.True(Ui.uiData.Gameover.activeSelf);
        Assert.Equal("BEST:" + System.Math.Max(4, Control.score), Ui.uiData.BestOver.text);
    }
}
