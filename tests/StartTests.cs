/*
 * Launches the built host as a separate dotnet process with its own save folder, waits for the ad
 * manager's loaded line, interrupts it, and checks what it printed and saved. The test runs the
 * host twice over one folder, editing the saved gem count between runs to show the second run
 * loads the save instead of creating it anew.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Program.Tests
{
    public class StartTests
    {
        /// <summary>Runs the host until the ad manager, last in the chain, has loaded its ads, then
        /// stops it as the phone would (SIGINT), and gives what it printed.</summary>
        static string RunHost(string dataPath)
        {
            var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            // Points the host at the given folder, so each test starts from an empty save.
            psi.Environment["PERSISTENT_DATA_PATH"] = dataPath;
            var output = new StringBuilder();
            using (var host = Process.Start(psi))
            {
                // Both streams feed one builder; the lock is needed because the handlers run on
                // other threads while the loop reads it.
                host.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                host.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                host.BeginOutputReadLine();
                host.BeginErrorReadLine();
                var clock = Stopwatch.StartNew();
                while (clock.Elapsed.TotalSeconds < 60 && !output.ToString().Contains("广告：loaded")) Thread.Sleep(100);
                Thread.Sleep(500);
                // Sends SIGINT through the kill tool, so the test needs a system that provides it.
                Process.Start("kill", "-INT " + host.Id).WaitForExit();
                // The timed wait must succeed within 20 s; the untimed one after it also waits for
                // the redirected output to finish arriving.
                Assert.True(host.WaitForExit(20000));
                host.WaitForExit();
            }
            return output.ToString();
        }

        [Fact]
        public void HostStartsTheManagersThenTheSaveIsCreatedOnTheFirstRunAndLoadedOnTheNext()
        {
            var dataPath = Path.Combine(Path.GetTempPath(), "program-host-" + Guid.NewGuid().ToString("N"));
            try
            {
                var first = RunHost(dataPath);
                Assert.Contains("管理器数量：10", first);
                Assert.DoesNotContain("管理器超时跳过", first);
                Assert.DoesNotContain("Exception", first);
                var prefs = Path.Combine(dataPath, "PlayerPrefs.json");
                Assert.Contains("gem\\u0022:200", File.ReadAllText(prefs));

                // A save the next run loads rather than creates anew keeps what it holds.
                File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("gem\\u0022:200", "gem\\u0022:777"));
                var second = RunHost(dataPath);
                Assert.Contains("广告：loaded", second);
                Assert.DoesNotContain("没有存档", second);
                Assert.Contains("gem\\u0022:777", File.ReadAllText(prefs));
            }
            finally
            {
                if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
            }
        }
    }
}
