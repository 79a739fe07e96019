using System;
using System.IO;
using System.Threading;
using Common.Core;
using ZalraDor.Updates;

namespace Example
{
    /// <summary>
    /// Does the host's part for the program's jobs. Started by example/run, which points windir
    /// and http_proxy at this machine.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            return CheckForUpdate() ? 0 : 1;
        }

        /// <summary>
        /// Checks for an update, waits for its download, checks again and installs it once it is
        /// reported ready.
        /// </summary>
        private static bool CheckForUpdate()
        {
            UpdateController updates = UpdateController.Current;
            bool ready = false;
            updates.UpdateReady += (sender, e) => ready = true;
            updates.Check();
            string saved = Path.Combine(ApplicationEnvironmet.WindowsTemporaryPath.FullName, "ZalraDorUpdate.exe");
            for (int i = 0; i < 100 && !File.Exists(saved); i++)
            {
                Thread.Sleep(100);
            }
            updates.Check();
            Console.WriteLine(ready ? "update ready: " + saved : "no update");
            if (ready)
            {
                updates.InstallUpdate();
                for (int i = 0; i < 100 && !File.Exists(saved + ".ran"); i++)
                {
                    Thread.Sleep(100);
                }
                Console.WriteLine(File.Exists(saved + ".ran") ? "update started: " + File.ReadAllText(saved + ".ran") : "update did not start");
            }
            return ready;
        }
    }
}
