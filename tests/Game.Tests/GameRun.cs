using System;
using System.Collections.Generic;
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

        /// <summary>The boot's two clicks past the logos, then the title.</summary>
        public const string ToTitle = "wait 60; click Canvas/BootController; wait 120; click Canvas/BootController; wait 300; ";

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
                process.WaitForExit();
                return output.Result;
            }
        }

        /// <summary>
        /// Runs the game from a copy of the checkout's Assets folder in the home, which a test may
        /// change (debugmode=1 as the game's own developers run it, a script, a row); returns it.
        /// </summary>
        public string CopyAssets(bool debugMode = false)
        {
            DataPath = Path.Combine(Home, "Assets");
            Copy(Path.Combine(SourceFolder(), "../../Assets"), DataPath);
            if (debugMode)
            {
                string ini = Path.Combine(DataPath, "StreamingAssets/system/system.ini");
                File.WriteAllText(ini, File.ReadAllText(ini).Replace("debugmode=0", "debugmode=1"));
            }
            return DataPath;
        }

        /// <summary>Runs SQL on a database of the copied Assets (StreamingAssets/NAME.db).</summary>
        public void Sql(string database, string sql)
        {
            ProcessStartInfo info = new ProcessStartInfo("sqlite3", "\"" + Path.Combine(DataPath, "StreamingAssets", database + ".db") + "\"") { RedirectStandardInput = true, UseShellExecute = false };
            using (Process process = Process.Start(info))
            {
                process.StandardInput.Write(sql);
                process.StandardInput.Close();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>The output cut into screens: each ends with the SceneManager's lines and the sounds.</summary>
        public static string[] Screens(string output)
        {
            List<string> screens = new List<string>();
            StringBuilder screen = new StringBuilder();
            bool tail = false;
            foreach (string line in output.TrimEnd('\r', '\n').Split('\n'))
            {
                bool end = line.StartsWith("audio ") || line.StartsWith("SceneManager/");
                if (tail && !end)
                {
                    screens.Add(screen.ToString());
                    screen.Clear();
                }
                screen.AppendLine(line.TrimEnd('\r'));
                tail = end;
            }
            screens.Add(screen.ToString());
            return screens.ToArray();
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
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
