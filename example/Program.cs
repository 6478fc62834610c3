using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the scene on typed commands, one a line, and prints a status line after each:
/// tap · press TYPE.METHOD [N] · key Escape · drag X1 X2 · wait S · aim [N] · quit.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Scene.Start();
        Console.WriteLine(Status());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Console.WriteLine(Run(line));
    }

    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "tap": UiControl.inst.control.InputControl(); Frames(1); break;
            case "press": Press(words[1], words.Length > 2 ? (int)Number(2) : 1); Frames(1); break;
            case "key": Input.keyDown = Enum.Parse<KeyCode>(words[1]); Frames(1); break;
            case "drag": Drag(Number(1), Number(2)); break;
            case "wait": Frames((int)Math.Round(Number(1) * 60)); break;
            case "aim": Aim(words.Length > 1 ? (int)Number(1) : -1); break;
            case "quit": Engine.quit = true; return "bye";
            default: return "unknown command: " + line;
        }
        return Engine.quit ? "bye" : Status();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quit; i++) Engine.Step();
    }

    /// <summary>A button wired to a public method of the Nth active component of a type; a disabled button does nothing.</summary>
    static void Press(string target, int n)
    {
        var name = target.Split('.');
        var component = Engine.All<MonoBehaviour>().Where(b => b.GetType().Name == name[0]).ElementAt(n - 1);
        var button = component.GetComponent<Button>();
        if (button == null || button.enabled)
            component.GetType().GetMethod(name[1]).Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    /// <summary>The level list moved as a ScrollRect moves it under the finger, then let go.</summary>
    static void Drag(float from, float to)
    {
        var list = Engine.All<ScrollViewControl>().First().transform;
        Input.mousePosition = new Vector3(from, 0, 0);
        Input.mouseDown = true;
        Frames(1);
        list.localPosition += new Vector3(to - from, 0, 0);
        Input.mousePosition = new Vector3(to, 0, 0);
        Input.mouseUp = true;
        Frames(1);
    }

    /// <summary>Frames run until the hand of the clock in play points at clock n (by default the first other one), at most 10 s.</summary>
    static void Aim(int n)
    {
        var control = UiControl.inst.control;
        var clocks = control.transform;
        if (n < 0)
            n = Enumerable.Range(0, clocks.childCount).First(i => clocks.GetChild(i).gameObject.activeSelf && clocks.GetChild(i) != control.currenClock.transform);
        for (int frame = 0; frame < 600 && !Engine.quit; frame++)
        {
            var d = clocks.GetChild(n).position - control.currenClock.transform.position;
            var angle = control.currenClock.clockData.kim.transform.eulerAngles.z - Math.Atan2(-d.x, d.y) * 180 / Math.PI;
            if (Math.Abs((angle % 360 + 540) % 360 - 180) < 1.5) return;
            Engine.Step();
        }
    }

    public static string Status()
    {
        var ui = UiControl.inst;
        var data = ui.uiData;
        var control = ui.control;
        var shown = new[] { data.TitGameHome, data.LevelMenu.gameObject, data.Gameover, data.imaRestart1.gameObject, data.imaRestart2.gameObject, data.imaNext.gameObject, ui.exitPanel }
            .Where(g => g.activeInHierarchy).Select(g => g.name);
        var clocks = Enumerable.Range(0, control.transform.childCount).Where(i => control.transform.GetChild(i).gameObject.activeSelf);
        var inPlay = control.gameObject.activeSelf && control.currenClock != null
            ? $"{control.currenClock.transform.GetSiblingIndex()} at {control.currenClock.clockData.kim.transform.eulerAngles.z:0}" : "-";
        return $"level {ui.gameData.currenLevel} | time {data.TimeGame.text} | score {data.Score.text} | stars {data.Star.text} | shown {string.Join(",", shown)} | clock {inPlay} | clocks {string.Join(",", clocks)}";
    }
}
