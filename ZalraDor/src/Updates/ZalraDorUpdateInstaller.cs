/*
 * Tells the update manager to save a downloaded installer under a fixed name in the system temp
 * folder and how to launch it. It also supplies a key provider whose text comes from
 * StringSecurer._.
 */
using System;
using System.Diagnostics;
using System.IO;
using Common.Core;
using ZalraDor;
using App;

namespace ZalraDor.Updates
{
    public sealed class ZalraDorUpdateInstaller : UpdateInstallerBase
    {
        public override string PathToSave
        {
            get
            {
                return Path.GetTempPath();
            }
        }

        public override string FileNameToSave
        {
            get
            {
                return "ZalraDorUpdate.exe";
            }
        }

        public override void InstallSoftware(string path)
        {
            // The process is started with the /SILENT argument. The using block releases the
            // process handle at once without waiting for the installer to finish, and a null
            // return from Process.Start is disposed without error.
            using (Process updateProcess = Process.Start(path, "/SILENT"))
            {
            }
        }

        public override PublicKeyProvider PublicKey
        {
            get
            {
                // A new provider object is returned on every read.
                return new UpdatePublicKey();
            }
        }
    }
}

namespace App
{
    internal sealed class UpdatePublicKey : PublicKeyProvider
    {
        public override String PublicKeyText
        {
            get
            {
                // The text is produced by StringSecurer._ on every access and is not cached.
                return StringSecurer._("eCFqgeTThoEXIcB0n+PxxGPJ323eKJ4CLqXr76phJws3q9KjJ2CBG3v/sejq+GPsMnBW8CWlNP0Ql4xdG7Xp7AQP2a/hhcQpPvUnL8/TrUcR3HvYAht5xDMiandguZ3e");
            }
        }
    }
}
