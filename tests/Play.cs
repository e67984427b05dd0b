using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the start, as `dotnet run --project example` does, with a
/// PlayerPrefs file of the test's own.</summary>
public static class Play
{
    public const string Strike = "0 1 2 3 4 5 6 7 8 9";

    /// <summary>A new, empty PlayerPrefs file for the next start, marked as rated for this version
    /// unless asked otherwise, so that no rating prompt comes.</summary>
    public static void NewPrefs(bool rated = true)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        if (rated)
        {
            PlayerPrefs.SetInt("userRatedv1.1", 1);
        }
    }

    /// <summary>Loads the scene and runs the commands; returns what the run printed.</summary>
    public static string Start(string commands)
    {
        Game.Load();
        return Do(commands);
    }

    /// <summary>Runs more commands in the loaded game; returns what they printed.</summary>
    public static string Do(string commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Game.Run(new StringReader(commands));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>From the main menu to the first frame of a game: mode, player count, names, and the
    /// help screen that the first game shows, closed with a tap.</summary>
    public static string NewGame(int mode, int players, params string[] names)
    {
        string commands = "wait 1\nclick setGameMode " + mode + "\nclick setPlayerCount " + players + "\nclick switchScreen EnterName\nwait 1\n";
        for (int k = 0; k < names.Length; k++)
        {
            commands += "type " + (k + 1) + " " + names[k] + "\n";
        }
        return commands + "click startGame\nwait 1\ntap 360 640\nwait 1\n";
    }

    /// <summary>A swipe up from the bottom strip, the pins that fall, and the wait until the roll is
    /// scored.</summary>
    public static string Throw(string pins = "") => "swipe 360 100 360 700 0.3\nroll " + pins + "\nwait 4\n";

    public static string Times(int count, string commands) => string.Concat(Enumerable.Repeat(commands, count));

    /// <summary>Asserts that each text is the end of a printed line.</summary>
    public static void Shows(string output, params string[] lineEnds)
    {
        string[] lines = output.Split('\n');
        foreach (string end in lineEnds)
        {
            Assert.Contains(lines, line => line.EndsWith(end));
        }
    }

    public static void DoesNotShow(string output, string lineEnd)
    {
        Assert.DoesNotContain(output.Split('\n'), line => line.EndsWith(lineEnd));
    }
}
