// Stand-in for the maker's Common.Core environment helper: only the Windows temporary folder.
using System;
using System.IO;

namespace Common.Core
{
    public static class ApplicationEnvironmet
    {
        /// <summary>
        /// The Windows temporary folder, Temp under %windir%; null when windir is not set or the
        /// folder is missing. Off Windows, windir is the setting that points it at a folder.
        /// </summary>
        public static DirectoryInfo WindowsTemporaryPath
        {
            get
            {
                string windir = Environment.GetEnvironmentVariable("windir");
                if (string.IsNullOrEmpty(windir))
                {
                    return null;
                }
                DirectoryInfo dir = new DirectoryInfo(Path.Combine(windir, "Temp"));
                return dir.Exists ? dir : null;
            }
        }
    }
}
