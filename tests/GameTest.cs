using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh, with nothing saved, on the example's scene, and plays it
/// with the example's commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Start();
    }

    protected static void Start()
    {
        Globle.isPlaying = false;
        Scene.Start();
    }

    protected static UiControl Ui => UiControl.inst;
    protected static LevelControl Control => UiControl.inst.control;
    protected static GameManagerData Data => UiControl.inst.gameData;
    protected static string Run(params string[] commands)
    {
        string status = null;
        foreach (var command in commands) status = Host.Run(command);
        return status;
    }
    protected static bool Printed(string line) => Engine.log.Contains(line);
    protected static Transform Clock(int index) => Control.transform.GetChild(index);
    protected static int[] ActiveClocks => Enumerable.Range(0, Control.transform.childCount).Where(i => Clock(i).gameObject.activeSelf).ToArray();

    /// <summary>Hits clock after clock until one is left.</summary>
    protected static void WinLevel()
    {
        while (Control.CountClock > 1) Run("aim", "tap", "wait 1");
    }

    /// <summary>Turns the hand of the clock in play to a way past every other clock and taps.</summary>
    protected static void Miss()
    {
        var from = Control.currenClock.transform.position;
        var others = ActiveClocks.Select(i => Clock(i).position - from).Where(d => d.x != 0 || d.y != 0).ToList();
        var angle = Enumerable.Range(0, 360).First(a =>
        {
            var up = new Vector3(-MathF.Sin(a * MathF.PI / 180), MathF.Cos(a * MathF.PI / 180), 0);
            return others.All(d => d.x * up.x + d.y * up.y < 0 || Math.Abs(d.x * up.y - d.y * up.x) > 0.7f);
        });
        Control.currenClock.clockData.kim.transform.eulerAngles = new Vector3(0, 0, angle);
        Run("tap", "wait 1");
    }
}
