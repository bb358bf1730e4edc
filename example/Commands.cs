using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Runs the game's frames on typed commands, one a line, and prints after each what happened and
/// the last frame's screen. Start with the argument "editor" to play as in the Windows editor.
/// </summary>
public static class Commands
{
    public const string Usage = "commands: tap X Y | hold X Y SECONDS | drag DX DY | key NAME | wait SECONDS | quit";

    public static void Main(string[] args)
    {
        Console.WriteLine(Start(args.Contains("editor"), "playerprefs.txt"));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(Run(line));
    }

    /// <summary>Loads the menu and shows its first frame.</summary>
    public static string Start(bool editor, string prefsFile)
    {
        Scenes.Start(editor, prefsFile);
        return Run("wait 0");
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            int Frames(float seconds) => Math.Max(1, (int)Math.Round(seconds * 30));
            switch (words.Length == 0 ? "" : words[0])
            {
                case "tap":
                    Engine.Press(Number(1), Number(2));
                    Engine.Step();
                    Engine.Release();
                    Engine.Step();
                    break;
                case "hold":
                    Engine.Press(Number(1), Number(2));
                    Engine.Step(Frames(Number(3)));
                    Engine.Release();
                    Engine.Step();
                    break;
                case "drag":
                    Engine.Press(Screen.width / 2f, Screen.height / 2f);
                    Engine.Step();
                    Engine.Move(Number(1), Number(2));
                    Engine.Step();
                    Engine.Release();
                    Engine.Step();
                    break;
                case "key":
                    Engine.Key(Enum.Parse<KeyCode>(words[1]));
                    Engine.Step();
                    break;
                case "wait":
                    Engine.Step(Frames(Number(1)));
                    break;
                default:
                    return Usage;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            return Usage;
        }
        // A scene loads at the end of a frame: show its first frame.
        if (Engine.events.Any(e => e.StartsWith("scene loaded ")))
            Engine.Step();
        return Report();
    }

    /// <summary>What happened since the last command, each line once with its count, then the screen.</summary>
    private static string Report()
    {
        StringBuilder report = new StringBuilder();
        foreach (IGrouping<string, string> same in Engine.events.GroupBy(e => e))
            report.AppendLine(same.Count() > 1 ? same.Key + " (x" + same.Count() + ")" : same.Key);
        Engine.events.Clear();
        foreach (string clip in Engine.Playing())
            report.AppendLine("playing " + clip);
        if (Engine.quit)
            report.AppendLine("quit");
        report.AppendLine("screen:");
        foreach (string call in Engine.screen)
            report.AppendLine("  " + call);
        return report.ToString();
    }
}
