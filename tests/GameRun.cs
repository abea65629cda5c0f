using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Starts the example (the game as the engine would) in its own process, as a player in the EU by
/// default, feeds it commands and returns what it printed.
/// </summary>
public static class GameRun
{
    public const string Consent = "wait 3\nclick GDPRCanvas(Clone)/Dialog/AcceptButton\nclick GDPRCanvas(Clone)/Dialog/OkButton\nwait 3\n";

    private static readonly string euTable = WriteTable("Germany", "DE");

    public static string WriteTable(string country, string code)
    {
        var table = Path.Combine(NewData(), "countries.json");
        File.WriteAllText(table, $"{{\"127.0.0.1\":{{\"country\":\"{country}\",\"countryCode\":\"{code}\"}}}}");
        return table;
    }

    public static string NewData() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "raftgame-" + Guid.NewGuid())).FullName;

    public static string Run(string commands, string data = null, Dictionary<string, string> env = null)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            WorkingDirectory = AppContext.BaseDirectory
        };
        info.Environment["UNITY_PERSISTENT_DATA_PATH"] = data ?? NewData();
        info.Environment["UNITY_RANDOM_SEED"] = "7";
        info.Environment["COUNTRY_TABLE"] = euTable;
        info.Environment.Remove("COUNTRY_LOOKUP");
        info.Environment.Remove("UNITY_ADS_RESULT");
        foreach (var pair in env ?? new Dictionary<string, string>())
        {
            info.Environment[pair.Key] = pair.Value;
        }
        using (var process = Process.Start(info))
        {
            var output = process.StandardOutput.ReadToEndAsync();
            process.StandardInput.Write(commands);
            process.StandardInput.Close();
            if (!process.WaitForExit(120000))
            {
                process.Kill();
            }
            return output.Result;
        }
    }

    /// <summary>
    /// The lines printed after the last command that starts with the given text.
    /// </summary>
    public static string After(this string output, string command) => output.Substring(output.LastIndexOf("> " + command, StringComparison.Ordinal));
}
