using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Runs the game's start (the built host program in run/) on a save folder, types commands to it
/// and gives back what it printed. A second run on the same folder is a restart.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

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

    public void Dispose()
    {
        if (Directory.Exists(SaveDir))
        {
            Directory.Delete(SaveDir, true);
        }
    }
}
