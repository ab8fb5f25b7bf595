/*
 * Starts a node process for stubs/server.js with the shared secret and port zero. It reads the
 * process's standard output on a background thread into a queue, and lets tests take those lines
 * one at a time, in order, with a timeout.
 */
using System.Collections.Concurrent;
using System.Diagnostics;

namespace GarreMex.SysaviaClock.Tests
{
    /// <summary>
    /// Runs stubs/server.js on a free local port and hands on the lines it prints.
    /// </summary>
    public sealed class ClockServerStandIn : IDisposable
    {
        public const string Secret = "test-secret";
        private readonly Process Server;
        private readonly BlockingCollection<string> Lines = new();
        public string Url { get; }

        public ClockServerStandIn()
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server.js")))
                dir = Path.GetDirectoryName(dir)!;
            var start = new ProcessStartInfo("node", "server.js")
            {
                WorkingDirectory = Path.Combine(dir, "stubs"),
                RedirectStandardOutput = true,
                Environment = { ["PORT"] = "0", ["CLOCK_SECRET"] = Secret },
            };
            Server = Process.Start(start)!;
            Server.OutputDataReceived += (sender, e) => { if (e.Data != null) Lines.Add(e.Data); };
            Server.BeginOutputReadLine();
            // Port zero lets the operating system pick a free port. The first line printed ends
            // with that port, so its last space-separated word completes the URL.
            Url = "http://localhost:" + NextLine().Split(' ').Last();
        }

        public string NextLine()
        {
            Assert.True(Lines.TryTake(out var line, TimeSpan.FromSeconds(15)), "the stand-in printed nothing");
            return line;
        }

        public void Dispose() => Server.Kill();
    }
}
