using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the start's commands, as a player types them.</summary>
public static class Game
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
    public const string Play = "tap 327 343", Fire = "hold 1187 570 0.1", Scope = "tap 1218 435", Pause = "tap 40 45";

    /// <summary>A fresh run of the program, its preferences file holding the given lines.</summary>
    public static string Begin(bool editor = false, params string[] prefs)
    {
        File.WriteAllLines(Prefs, prefs);
        Menu.isQuit = false;
        return Commands.Start(editor, Prefs);
    }

    public static string Level(params string[] prefs)
    {
        Begin(false, prefs);
        return Run(Play);
    }

    public static string Run(params string[] commands) => string.Concat(commands.Select(Commands.Run));

    /// <summary>The last frame's screen that the output shows.</summary>
    public static string Screen(string output) => output.Substring(output.LastIndexOf("screen:"));

    /// <summary>How many times a line happened, its repeats collapsed into "(xN)" in each command's output.</summary>
    public static int Times(string output, string line) => Regex.Matches(output, "^" + Regex.Escape(line) + @"(?: \(x(\d+)\))?\r?$", RegexOptions.Multiline)
        .Sum(m => m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 1);

    /// <summary>The drawn width of a texture on the last screen.</summary>
    public static float Width(string output, string texture) =>
        float.Parse(Regex.Match(Screen(output), texture + @" \[\S+ \S+ (\S+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);

    public static string Score(string output) => Regex.Match(Screen(output), "Label style 0 \"(\\d+)\"").Groups[1].Value;

    public static bool Exists(string name) => GameObject.Find(name) != null;
}
