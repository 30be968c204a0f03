using System;
using System.Diagnostics;
using System.IO;
using System.Text;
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

    /// <summary>The text shown at the end of a path in the last screen command of the output.</summary>
    public string Shown(string path)
    {
        string screen = Output.Substring(Output.LastIndexOf("== screen ==", StringComparison.Ordinal));
        foreach (string line in screen.Split('\n'))
            if (line.Contains("/" + path + ": ")) return line.Substring(line.IndexOf(": ", StringComparison.Ordinal) + 2).Trim();
        return null;
    }
}
