using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

// Runs the program as a player does: input lines on standard input, in a fresh working directory.
static class Game
{
    internal static string Run(string input, string save = null)
    {
        string dir = Directory.CreateTempSubdirectory("game").FullName;
        if (save != null)
            File.WriteAllText(Path.Combine(dir, "save.txt"), save);
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            WorkingDirectory = dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var process = System.Diagnostics.Process.Start(start);
        process.StandardInput.Write(input);
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    // From the start to the chosen cell of the level map, which opens that level.
    internal static string Level(int cell) => $"wait 4.5\nclick TITLE/MidFrame/Play\nwait 0.3\nclick MENU/Level\nwait 0.1\nclick LEVEL/Cells/{cell}\n";

    // The cookie dragged row by row over the spawn zone, then back to its spawn and released.
    internal static string Sweep(string afterRow = "")
    {
        string input = "mouse down 540 360\n";
        foreach (int z in new[] { -1, 1, 3, 5 })
        {
            for (int x = -35; x <= 35; x += 5)
                input += $"mouse move {540 + x * 10} {960 + z * 100}\n";
            input += afterRow;
        }
        return input + "mouse move 540 360\nmouse up\n";
    }

    // Each line that `show` printed for that object, in order.
    internal static string[] Lines(string output, string path)
    {
        return output.Split('\n').Where(l => l.StartsWith(path + " pos=")).ToArray();
    }

    // The first number of a part such as "fill=0.50" or the y of "pos=(0.00, 6.00, 0.00)".
    internal static float Value(string line, string part, int index = 0)
    {
        string[] numbers = Regex.Match(line, part + @"=\(?([-\d., ]+)").Groups[1].Value.Split(", ");
        return float.Parse(numbers[index].TrimEnd(')'), System.Globalization.CultureInfo.InvariantCulture);
    }
}
