/*
 * These tests run BriteVo.exe under mono as a separate process, from a fresh temporary copy of its
 * build folder, and check from outside what it does at start: its log files, the files it writes
 * for command-line switches, and whether it asks an update server for a version. UpdateServer is a
 * local HttpListener that serves one version string at the version info file path and counts every
 * request it receives; PointAt writes the settings file that points the program at it. Each test
 * instance gets its own folder from the StartTests constructor, and Dispose kills a still-running
 * program and deletes that folder. Progress is observed by polling with WaitFor, mostly for the
 * "BriteVo Form Load" line in today's log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using RenroLor.Building.BriteVo;
using RenroLor.Common;
using Xunit;

namespace BriteVo.Tests
{
    /// <summary>
    /// An update server on 127.0.0.1 that serves one version and counts what it is asked.
    /// </summary>
    internal sealed class UpdateServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string version;
        public readonly string Url;
        /// <summary>
        /// Incremented with Interlocked on the serving thread and read by the tests on their own
        /// thread; requests answered with 404 are counted too.
        /// </summary>
        public int Requests;

        public UpdateServer(string version)
        {
            this.version = version;
            // The prefix must end with a slash for HttpListener to accept it.
            Url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // A background thread, so a loop blocked in GetContext cannot keep the test process
            // alive; the loop ends when Dispose closes the listener.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            // Port 0 makes the system choose an unused loopback port; the probe is stopped at once
            // so the caller can bind that port.
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // GetContext throws once Dispose has closed the listener, and returning here
                    // ends the serving thread.
                    return;
                }
                Interlocked.Increment(ref Requests);
                byte[] body = Encoding.ASCII.GetBytes(version + "\r\n");
                // Only a path ending in "/" plus the version info file name gets the version; any
                // other path gets an empty 404 body.
                if (!context.Request.Url.AbsolutePath.EndsWith("/" + BriteVoConstants.VERSION_INFO_FILE))
                {
                    context.Response.StatusCode = 404;
                    body = new byte[0];
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// upinfo.ini beside the program, pointing the update checks here.
        /// </summary>
        public void PointAt(string programDir)
        {
            // Three lines in this order: the server URL, the version info file name and the update
            // list file name.
            File.WriteAllLines(Path.Combine(programDir, BriteVoConstants.UPDATE_SETTING_FILE),
                new[] { Url, BriteVoConstants.VERSION_INFO_FILE, BriteVoConstants.UPDATE_LIST_FILE });
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>
    /// BriteVo.exe started as a user starts it, from a copy of its build in a folder of its own.
    /// </summary>
    public class StartTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder; the GUID
        /// in "N" format is 32 hex digits with no hyphens.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "britevo-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The build's own version, which the tests compare with what the program writes or serves.
        /// </summary>
        private readonly string version = typeof(BriteVoForm).Assembly.GetName().Version.ToString();
        private Process program;

        public StartTests()
        {
            // The build folder is read from a "ProgramDir" assembly metadata attribute on this
            // test assembly, and First throws if it is absent; only the top-level files are
            // copied, not subfolders.
            string build = typeof(StartTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ProgramDir").Value;
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(build))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
        }

        public void Dispose()
        {
            // WaitForExit after Kill lets the process release its open files before the recursive
            // delete.
            if (program != null && !program.HasExited)
            {
                program.Kill();
                program.WaitForExit();
            }
            Directory.Delete(dir, true);
        }

        private string InDir(string name)
        {
            return Path.Combine(dir, name);
        }

        private void AddUpdater()
        {
            // The updater is copied from the test's base directory; tests that skip this call
            // start BriteVo.exe with no updater beside it.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, BriteVoConstants.UPDATE_PROGRAM), InDir(BriteVoConstants.UPDATE_PROGRAM));
        }

        private Process Start(string arguments)
        {
            // The working directory is the copy, so files the program writes by relative path land
            // in dir; the process is kept in a field so Dispose can stop it.
            program = Process.Start(new ProcessStartInfo("mono", "BriteVo.exe " + arguments) { WorkingDirectory = dir, UseShellExecute = false });
            return program;
        }

        /// <summary>
        /// Polls every 100 ms and fails the test through Assert once the time limit, 20 s by
        /// default, has passed while the condition is still false.
        /// </summary>
        private static void WaitFor(Func<bool> condition, string what, int milliseconds = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out waiting for " + what);
                Thread.Sleep(100);
            }
        }

        private static string ReadShared(string path)
        {
            // Sharing ReadWrite and Delete lets the test read a log that the running program still
            // holds open.
            using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
            {
                return reader.ReadToEnd();
            }
        }

        private string TodaysLog()
        {
            // The file name is the current date in yyyy-MM-dd form, with no extension.
            return InDir("logs/BriteVo-" + DateTime.Now.ToString("yyyy-MM-dd"));
        }

        private void WaitForWindow()
        {
            WaitFor(() => File.Exists(TodaysLog()) && ReadShared(TodaysLog()).Contains("BriteVo Form Load"), "the main window");
        }

        [Fact]
        public void Start_logs_into_the_days_file_and_checks_no_update_without_the_updater()
        {
            using (UpdateServer server = new UpdateServer("9.0.0.0"))
            {
                server.PointAt(dir);
                Start("");
                WaitForWindow();
                // No updater was copied in, so the program must start without contacting the
                // server at all.
                Assert.Equal(0, server.Requests);
            }
        }

        [Fact]
        public void Makescript_writes_the_version_and_the_update_list()
        {
            // With /makescript the program has to exit on its own within 20 s before the two .asp
            // files are checked.
            Assert.True(Start("/makescript").WaitForExit(20000));
            Assert.Equal(new[] { version }, File.ReadAllLines(InDir("britevo_new_version.asp")));
            Assert.Equal(new[] { "BriteVo.exe", "KDUpdater.exe" }, File.ReadAllLines(InDir("britevo_update_list.asp")));
        }

        [Fact]
        public void UpdateUpdater_replaces_the_backup_with_the_new_file_and_starts_without_update_check()
        {
            AddUpdater();
            File.WriteAllText(InDir("backup.exe"), "old");
            File.WriteAllText(InDir("new.exe"), "new");
            using (UpdateServer server = new UpdateServer("9.0.0.0"))
            {
                server.PointAt(dir);
                Start("/updateUpdater backup.exe new.exe");
                WaitForWindow();
                // The content of new.exe now sits in backup.exe, and new.exe is gone.
                Assert.Equal("new", File.ReadAllText(InDir("backup.exe")));
                Assert.False(File.Exists(InDir("new.exe")));
                Assert.Equal(0, server.Requests);
            }
        }

        [Fact]
        public void UpdateUpdater_touches_nothing_when_the_new_file_is_missing()
        {
            File.WriteAllText(InDir("backup.exe"), "old");
            // No new.exe is present and no updater is copied in.
            Start("/updateUpdater backup.exe new.exe");
            WaitForWindow();
            Assert.Equal("old", File.ReadAllText(InDir("backup.exe")));
        }

        [Fact]
        public void IgnoreUpdate_starts_without_update_check()
        {
            AddUpdater();
            using (UpdateServer server = new UpdateServer("9.0.0.0"))
            {
                server.PointAt(dir);
                Start("/ignoreUpdate");
                WaitForWindow();
                Assert.Equal(0, server.Requests);
            }
        }

        [Fact]
        public void A_newer_version_prompts_at_start_and_OK_hands_over_to_the_updater()
        {
            AddUpdater();
            using (UpdateServer server = new UpdateServer("9.0.0.0"))
            {
                server.PointAt(dir);
                Start("");
                // Keys are sent only after the first version request has arrived.
                WaitFor(() => server.Requests > 0, "the update check");

                // OK is the prompt's default button
                string handedOver = InDir("KDUpdater.args");
                WaitFor(() =>
                {
                    // Return is sent to the focused window repeatedly, about every half second,
                    // until KDUpdater.args appears, because the prompt may not be shown yet when
                    // the first key press arrives.
                    Process.Start(new ProcessStartInfo("xdotool", "key Return") { UseShellExecute = false }).WaitForExit();
                    Thread.Sleep(500);
                    return File.Exists(handedOver);
                }, "the updater");
                Assert.True(program.WaitForExit(10000));
                // Four lines are expected: the server URL, the update list file name, the program
                // folder and "BriteVo".
                Assert.Equal(new[] { server.Url, BriteVoConstants.UPDATE_LIST_FILE, dir, "BriteVo" }, File.ReadAllLines(handedOver));
                // After the handover, the main window must never have been logged as loaded.
                Assert.False(File.Exists(TodaysLog()) && ReadShared(TodaysLog()).Contains("BriteVo Form Load"));
            }
        }

        [Fact]
        public void IsNewUpdateExists_is_true_only_for_a_higher_served_version()
        {
            Version current = new Version(version);
            using (UpdateServer newer = new UpdateServer("9.0.0.0"), same = new UpdateServer(version))
            {
                Assert.True(Checker(newer.Url).IsNewUpdateExists(current));
                Assert.False(Checker(same.Url).IsNewUpdateExists(current));
            }
            // FreePort gives a port that nothing listens on, so the request fails and the check
            // must return false.
            Assert.False(Checker("http://127.0.0.1:" + UpdateServer.FreePort() + "/").IsNewUpdateExists(current));
        }

        private static KDUpdateChecker Checker(string url)
        {
            KDUpdateChecker checker = new KDUpdateChecker();
            checker.UPDATE_SERVER_URL = url;
            checker.VERSION_INFO_FILE = BriteVoConstants.VERSION_INFO_FILE;
            return checker;
        }

        [Fact]
        public void Log_cleanup_deletes_day_files_older_than_the_retention_and_keeps_the_rest()
        {
            string config = File.ReadAllText(InDir("config.xml"));
            // Every common_interval value in config.xml is set to 300 before the program starts.
            File.WriteAllText(InDir("config.xml"), System.Text.RegularExpressions.Regex.Replace(config,
                "<common_interval>[0-9]+</common_interval>", "<common_interval>300</common_interval>"));
            Directory.CreateDirectory(InDir("logs"));
            // The file dated far in the past should be deleted; yesterday's file and the file that
            // does not match the day-file pattern must both remain.
            string old = InDir("logs/BriteVo-2000-01-01");
            string recent = InDir("logs/BriteVo-" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
            string other = InDir("logs/notes.txt");
            foreach (string file in new[] { old, recent, other })
            {
                File.WriteAllText(file, "");
            }

            Start("/ignoreUpdate");
            // /ignoreUpdate keeps the program from contacting a server while the cleanup is
            // awaited.
            WaitFor(() => !File.Exists(old), "the old log file to go");
            Assert.True(File.Exists(recent));
            Assert.True(File.Exists(other));
            // Today's log is still created by the start.
            Assert.True(File.Exists(TodaysLog()));
        }
    }
}
