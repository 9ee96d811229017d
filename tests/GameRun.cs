using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Runs the game's start (the built host program in run/) on a save folder, types commands to it
/// and gives back what it printed. A second run on the same folder is a restart.
/// </summary>
public sealed class GameRun : IDisposable
{
    /// <summary>The first-entry tutorial played through: two pets bought and opened, merged, and sent to battle.</summary>
    public static readonly string[] FinishGuide =
    {
        "wait 5", "click TalkWindow/bg", "wait 3",
        "click GameWindow/btns/Container/btn_qBuy/btn_qBuy", "wait 1", "click GameWindow/scene/actor/0", "wait 2",
        "click GameWindow/btns/Container/btn_qBuy/btn_qBuy", "wait 1", "click GameWindow/scene/actor/1", "wait 2",
        "click TalkWindow/bg", "wait 3", "drag GameWindow/scene/actor/0 GameWindow/scene/actor/1", "wait 4",
        "click Page_NewRole/GameObject/Close", "wait 2", "click TalkWindow/bg", "wait 3",
        "drag GameWindow/scene/actor/1 GameWindow/scene/platform/pos/0", "wait 2", "click TalkWindow/bg", "wait 3",
    };

    /// <summary>Each look's text, from its GameWindow block to the next one.</summary>
    public static string[] Looks(string output) => output.Split("== GameWindow").Skip(1).ToArray();

    public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>A start that plays the tutorial through, then the given commands.</summary>
    public string PlayAfterGuide(params string[] commands)
    {
        var all = new System.Collections.Generic.List<string>(FinishGuide);
        all.AddRange(commands);
        return Play(all.ToArray());
    }

    public string Play(params string[] commands)
    {
        var psi = new ProcessStartInfo("dotnet", "exec " + Path.Combine(AppContext.BaseDirectory, "run.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        psi.Environment["GAME_DATA_DIR"] = SaveDir;
        using (var p = Process.Start(psi))
        {
            var err = p.StandardError.ReadToEndAsync();
            foreach (string c in commands)
            {
                p.StandardInput.WriteLine(c);
            }
            p.StandardInput.WriteLine("quit");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.DoesNotContain("Exception", err.Result);
            return output;
        }
    }

    /// <summary>Sets keys in the save between runs, as if the game had been closed secondsAgo seconds back.</summary>
    public void Edit(int secondsAgo, params string[] keyValues)
    {
        string file = Path.Combine(SaveDir, "PlayerPrefs.json");
        JsonObject prefs = JsonNode.Parse(File.ReadAllText(file)).AsObject();
        long then = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - secondsAgo;
        prefs["IdleMerge_offLineTimes"] = "{\"0\":" + then + "}";
        prefs["_curOffLineTime"] = then.ToString();
        for (int i = 0; i < keyValues.Length; i += 2)
        {
            prefs[keyValues[i]] = keyValues[i + 1];
        }
        File.WriteAllText(file, prefs.ToJsonString());
    }

    public void Dispose()
    {
        if (Directory.Exists(SaveDir))
        {
            Directory.Delete(SaveDir, true);
        }
    }
}
