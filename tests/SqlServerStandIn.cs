/*
 * Starts a Python SQL server script for one test, exposes the port it reports, and kills the
 * process on Dispose. The constructor blocks until the script prints its first line of output.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Runs stubs/sqlserver/server.py on a free loopback port for one test and stops it by its process.
    /// </summary>
    sealed class SqlServerStandIn : IDisposable
    {
        readonly Process process;
        public int Port { get; private set; }

        public SqlServerStandIn(string user, string password)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until one holds the script; TrimEnd strips a
            // trailing slash so that GetDirectoryName moves up a level instead of only dropping
            // the slash.
            while (!File.Exists(Path.Combine(folder, "stubs/sqlserver/server.py")))
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            // Port 0 is passed, and the port actually used is read back from the script's output.
            var start = new ProcessStartInfo("python3", string.Format("\"{0}\" --port 0 --user {1} --password {2}",
                Path.Combine(folder, "stubs/sqlserver/server.py"), user, password))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            process = Process.Start(start);
            string line = process.StandardOutput.ReadLine() ?? "";
            // The port is the last space-separated word of the first output line, so a line ending
            // in " 54321" gives 54321; an empty line makes int.Parse throw and fails the test
            // early.
            Port = int.Parse(line.Substring(line.LastIndexOf(' ') + 1));
        }

        public void Dispose()
        {
            // After killing the process, waits up to 5000 ms for it to exit before releasing the
            // handle.
            process.Kill();
            process.WaitForExit(5000);
            process.Dispose();
        }
    }
}
