using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Runs the example (the first scene and the frame loop) in a process of its own, as a player
    /// would, with its own home and temp folders so that save data starts empty.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        public readonly string Home = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>What the game wrote to standard error in the last run (its log).</summary>
        public readonly StringBuilder Errors = new StringBuilder();

        /// <summary>An Assets folder to run with instead of the checkout's (UNITY_DATA_PATH).</summary>
        public string DataPath;

        public string Play(string commands)
        {
            Directory.CreateDirectory(Home);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                // The checkout's Assets folder is found from here when the program is built elsewhere.
                WorkingDirectory = SourceFolder(),
            };
            info.EnvironmentVariables["HOME"] = Home;
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Home, "data");
            info.EnvironmentVariables["TMPDIR"] = Path.Combine(Home, "tmp");
            if (DataPath != null)
            {
                info.EnvironmentVariables["UNITY_DATA_PATH"] = DataPath;
            }
            Directory.CreateDirectory(Path.Combine(Home, "tmp"));
            using (Process process = Process.Start(info))
            {
                Errors.Clear();
                process.ErrorDataReceived += (s, e) => { lock (Errors) { Errors.AppendLine(e.Data); } };
                process.BeginErrorReadLine();
                process.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
                process.StandardInput.Close();
                global::System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    Assert.Fail("the game did not end");
                }
                return output.Result;
            }
        }

        private static string SourceFolder([CallerFilePath] string file = "")
        {
            return Path.GetDirectoryName(file);
        }

        public string SaveFolder
        {
            get { return Path.Combine(Home, "data", "Developer", "Game"); }
        }

        public void Dispose()
        {
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }
    }
}
