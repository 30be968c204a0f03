using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the built example program in a fresh folder, feeds it commands and returns what it printed.
/// </summary>
public class GameRun
{
    public string Dir { get; } = Directory.CreateTempSubdirectory("game").FullName;
    public string Output { get; private set; } = "";

    /// <summary>A returning player: the guide finished, with any other saved values.</summary>
    public static GameRun Returning(object prefs = null)
    {
        GameRun run = new GameRun();
        JObject data = JObject.FromObject(prefs ?? new { });
        data["isF"] = 1;
        File.WriteAllText(Path.Combine(run.Dir, "PlayerPrefs.json"), data.ToString());
        return run;
    }

    /// <summary>A saved Num, as DataMgr keeps it.</summary>
    public static string Saved(long n) => JsonConvert.SerializeObject(new Num(n.ToString(), true));

    /// <summary>A saved board: the given levels from cell 0, the rest of cells 0-4 empty, 5-11 locked.</summary>
    public static string Board(params int[] levels)
    {
        DataCell[] cells = new DataCell[12];
        for (int i = 0; i < 12; i++) cells[i] = new DataCell(i, i < levels.Length ? levels[i] : i < 5 ? 0 : -1);
        return JsonConvert.SerializeObject(cells);
    }

    public string Play(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"")
        {
            WorkingDirectory = Dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
            StandardInputEncoding = new UTF8Encoding(false),
        };
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            Output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(120000), "the game did not end");
        }
        return Output;
    }

    public JObject Prefs => JObject.Parse(File.ReadAllText(Path.Combine(Dir, "PlayerPrefs.json")));

    /// <summary>The text shown at the end of a path in the n-th screen command of the output (-1: the last).</summary>
    public string Shown(string path, int n = -1)
    {
        foreach (string line in Lines(n))
            if (line.Contains("/" + path + ": ")) return line.Substring(line.IndexOf(": ", StringComparison.Ordinal) + 2).Trim();
        return null;
    }

    /// <summary>Whether the n-th screen (-1: the last) shows a node whose path ends so.</summary>
    public bool Shows(string path, int n = -1)
    {
        string screen = Screen(n);
        return screen.Contains("/" + path + ":") || screen.Contains("/" + path + " [");
    }

    /// <summary>The lines of the n-th screen command's output (-1: the last).</summary>
    public string[] Lines(int n = -1) => Screen(n).Split('\n');

    string Screen(int n)
    {
        string[] screens = Output.Split("== screen ==");
        string screen = screens[n < 0 ? screens.Length + n : n + 1];
        return screen.Substring(0, screen.IndexOf("== end ==", StringComparison.Ordinal));
    }
}
