using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh through the host's scene, with its files in a folder of its own and
/// what it prints kept in log.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "colour-sudoku-test-" + Guid.NewGuid());
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected Scene scene;

    protected SceneTest()
    {
        Console.SetOut(log);
        scene = new Scene(folder, false);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }

    /// <summary>Runs the commands in turn and returns what the last one printed.</summary>
    protected string Run(params string[] commands)
    {
        string shown = "";
        foreach (string command in commands) shown = scene.Run(command);
        return shown;
    }

    /// <summary>The program started again on the same files.</summary>
    protected void Restart()
    {
        scene = new Scene(folder, false);
    }

    protected static NewSudoku Game { get { return GamePlay.control.mNewSudoku; } }

    /// <summary>The four characters that the board shows for a cell.</summary>
    protected static string Cell(string shown, int row, int col)
    {
        string[] rows = shown.Split('\n').SkipWhile(l => !l.StartsWith("board")).Skip(1)
            .Where(l => !l.StartsWith("---")).Take(9).ToArray();
        return rows[row].Replace("| ", "").Substring(col * 4, 4);
    }

    /// <summary>The header's text on the screen shown.</summary>
    protected static string Header(string shown)
    {
        string line = shown.Split('\n').First(l => l.StartsWith("header: "));
        return line.Substring(8, line.IndexOf(" | ") - 8);
    }

    protected static string ColorButton(int colour)
    {
        return "COLOR_" + (colour + 9) % 10;
    }

    protected static int[] FirstBlank()
    {
        for (int r = 0; r < 9; r++)
            for (int c = 0; c < 9; c++)
                if (Game.Mask[r, c] == 0) return new[] { r, c };
        return null;
    }

    /// <summary>Taps each blank cell whose right colour is asked for and places that colour.</summary>
    protected string Place(Func<int, bool> colours)
    {
        string shown = "";
        for (int r = 0; r < 9; r++)
            for (int c = 0; c < 9; c++)
                if (Game.Mask[r, c] == 0 && colours(Game.Save[r, c])) shown = Run("tap " + r + " " + c, "click " + ColorButton(Game.Save[r, c]));
        return shown;
    }

    protected void Solve()
    {
        Place(colour => true);
    }

    /// <summary>The colour with the most cells on the board.</summary>
    protected static int MostUsedColour()
    {
        return Enumerable.Range(1, 9).OrderByDescending(k => Game.Matrix.Cast<int>().Count(v => v == k)).First();
    }

    /// <summary>A time as the clock shows it under an hour.</summary>
    protected static string Clock(float time)
    {
        return string.Format("{0:00}:{1:00}", (int)time / 60, (int)time % 60);
    }
}
