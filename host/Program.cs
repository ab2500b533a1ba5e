using System;
using System.IO;

/// <summary>
/// The start: loads the scene, then reads one command a line and prints the screen after each.
/// Files are kept in the folder named by GAME_DATA_DIR, else in ~/.colour-sudoku.
/// </summary>
public static class Program
{
    public static void Main()
    {
        string folder = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        if (string.IsNullOrEmpty(folder))
            folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".colour-sudoku");
        Scene scene = new Scene(folder, true);
        Console.WriteLine(Scene.Commands);
        Console.Write(scene.Show());
        string line;
        while (!scene.Quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(scene.Run(line));
        }
    }
}
