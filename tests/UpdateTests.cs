/*
 * Runs the update controller against UpdateServer, reached as the process's default web proxy.
 * Windir is set to a per-test folder, and its Temp subfolder is where a finished download is
 * moved. The tests check three cases: a newer version is moved, reported ready and installed; a
 * file of the program's own version is deleted; and a failed download leaves nothing behind.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using App;
using Xunit;
using ZalraDor.Updates;

namespace Tests
{
    /// <summary>
    /// The update job against the update-server stand-in, with windir pointing at a folder of
    /// the test's own and the proxy at the stand-in, as a host sets them.
    /// </summary>
    public sealed class UpdateTests : IDisposable
    {
        /// <summary>
        /// The place where the download lands before it is moved. It is deleted up front so that a
        /// file left by an earlier test cannot satisfy the assertions.
        /// </summary>
        private static readonly string Downloaded = Path.Combine(Path.GetTempPath(), "ZalraDorUpdate.exe");
        /// <summary>
        /// The server's own assembly, version 2.0.0.0. Started with /SILENT, it writes a .ran file
        /// beside itself, so it serves as an update that can be run.
        /// </summary>
        private static readonly string UpdateFile = typeof(UpdateServer.UpdateServer).Assembly.Location;
        private readonly string windir = Path.Combine(Path.GetTempPath(), "windir-" + Guid.NewGuid().ToString("N"));
        private readonly string moved;
        private UpdateServer.UpdateServer server;

        public UpdateTests()
        {
            Directory.CreateDirectory(Path.Combine(windir, "Temp"));
            // The variable is process-wide; it points WindowsTemporaryPath at this test's folder.
            Environment.SetEnvironmentVariable("windir", windir);
            moved = Path.Combine(windir, "Temp", "ZalraDorUpdate.exe");
            File.Delete(Downloaded);
        }

        public void Dispose()
        {
            server.Stop();
            Directory.Delete(windir, true);
        }

        private void Serve(string version, string file)
        {
            server = new UpdateServer.UpdateServer(version, file);
            // Port 0 takes any free port. The proxy is set for the whole process, so the
            // controller's https requests reach the server through CONNECT.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.Start(0));
            // This machine trusts the stand-in's certificate, as it would the real server's.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                certificate.GetCertHashString() == UpdateServer.UpdateServer.Certificate.GetCertHashString();
        }

        /// <summary>
        /// Check() that starts an update task, waiting until the task has completed.
        /// </summary>
        private static void CheckAndWait(UpdateController controller)
        {
            // Check returns before its update task ends, so the private loader is read by
            // reflection in order to wait on UpdateTaskComplete.
            UpdateManager loader = (UpdateManager)typeof(UpdateController)
                .GetField("_updateLoader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
            ManualResetEvent done = new ManualResetEvent(false);
            loader.UpdateTaskComplete += (stage, result) => done.Set();
            controller.Check();
            Assert.True(done.WaitOne(30000), "the update task did not complete");
        }

        [Fact]
        public void NewerVersionIsDownloadedReportedReadyAndInstalled()
        {
            Serve("2.0.0.0", UpdateFile);
            UpdateController controller = UpdateController.Current;
            int ready = 0;
            controller.UpdateReady += (sender, e) => ready++;

            CheckAndWait(controller);
            Assert.True(File.Exists(moved));
            Assert.False(File.Exists(Downloaded));
            Assert.Equal(0, ready);

            controller.Check();
            Assert.Equal(1, ready);

            controller.InstallUpdate();
            string ran = moved + ".ran";
            // Polls up to 300 times at 100 ms each, 30 seconds in all, for the started file to
            // write its .ran.
            for (int i = 0; i < 300 && !File.Exists(ran); i++)
            {
                Thread.Sleep(100);
            }
            // The file holds the arguments joined by spaces, so this shows /SILENT was the only
            // argument.
            Assert.Equal("/SILENT", File.ReadAllText(ran));
        }

        [Fact]
        public void UpdateOfTheProgramsOwnVersionIsDeletedAndNotReported()
        {
            Serve("1.0.0.0", UpdateFile);
            File.Copy(typeof(UpdateController).Assembly.Location, moved);
            UpdateController controller = new UpdateController();
            bool ready = false;
            controller.UpdateReady += (sender, e) => ready = true;

            CheckAndWait(controller);
            Assert.False(File.Exists(moved));
            Assert.False(File.Exists(Downloaded));
            Assert.False(ready);
        }

        [Fact]
        public void FailedDownloadIsCleanedUp()
        {
            // This file does not exist, so the server answers its download with 404.
            Serve("2.0.0.0", Path.Combine(windir, "missing.exe"));
            CheckAndWait(new UpdateController());
            Assert.False(File.Exists(Downloaded));
            Assert.False(File.Exists(moved));
        }
    }
}
