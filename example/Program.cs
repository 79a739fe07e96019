using AMDeviceLib.Media;
using App;
using App.Holders;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Common.Core;
using ZalraDor.Updates;

namespace Example
{
    /// <summary>
    /// Does the host's part for the program's jobs. Started by example/run, which points windir,
    /// http_proxy and UPDATE_SERVER_CERT at this machine: example/run [DEVICE-FOLDER FILE...]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool synced = args.Length == 0 || SyncMedia(args[0], args.Skip(1).ToArray());
            return CheckForUpdate() && synced ? 0 : 1;
        }

        /// <summary>
        /// Opens the device's media library, queues the files, syncs, and prints each section with
        /// its tracks and device paths.
        /// </summary>
        private static bool SyncMedia(string device, string[] files)
        {
            DeviceConnection connection = new DeviceConnection(device);
            MediaSyncSession session = MediaSync.Open(connection);
            session.TrackAdded += (sender, track) => Console.WriteLine("added " + track.DevicePath);
            session.TrackChanged += (sender, track, success) => Console.WriteLine((success ? "changed " : "failed ") + track.DevicePath);
            foreach (string file in files)
            {
                TrackInfo info = new TrackInfo();
                info.Title = Path.GetFileNameWithoutExtension(file);
                info.Extension = Path.GetExtension(file);
                info.Kind = TracksSectionType.Audio;
                info.DateAdded = DateTime.Now;
                session.Add(file, info);
            }
            bool synced = session.RunSync(connection, new SyncProgress());
            Console.WriteLine(synced ? "synced" : "sync failed");
            foreach (TrackSection section in session.Sections)
            {
                Console.WriteLine(section.Name + ": " + section.Items.Count);
                foreach (ITrack track in section.Items)
                {
                    Console.WriteLine("  " + (track.PendingAdd ? "(pending add)" : track.IndexEntry.Info.Title) + " -> " + track.DevicePath);
                }
            }
            return synced;
        }

        /// <summary>
        /// Checks for an update, waits for its download, checks again and installs it once it is
        /// reported ready.
        /// </summary>
        private static bool CheckForUpdate()
        {
            // This machine trusts the update-server stand-in's certificate, as it would the real server's.
            string trusted = new X509Certificate(Environment.GetEnvironmentVariable("UPDATE_SERVER_CERT")).GetCertHashString();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.GetCertHashString() == trusted;
            UpdateController updates = UpdateController.Current;
            bool ready = false;
            updates.UpdateReady += (sender, e) => ready = true;
            updates.Check();
            string saved = Path.Combine(ApplicationEnvironmet.WindowsTemporaryPath.FullName, "ZalraDorUpdate.exe");
            WaitForFile(saved);
            updates.Check();
            Console.WriteLine(ready ? "update ready: " + saved : "no update");
            if (ready)
            {
                updates.InstallUpdate();
                Console.WriteLine(WaitForFile(saved + ".ran") ? "update started: " + File.ReadAllText(saved + ".ran") : "update did not start");
            }
            return ready;
        }

        /// <summary>
        /// Waits up to ten seconds for the file, and says whether it is there.
        /// </summary>
        private static bool WaitForFile(string path)
        {
            for (int i = 0; i < 100 && !File.Exists(path); i++)
            {
                Thread.Sleep(100);
            }
            return File.Exists(path);
        }
    }
}
