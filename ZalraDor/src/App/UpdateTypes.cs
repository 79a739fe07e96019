using System;

namespace App
{
    /// <summary>
    /// TResult is not required to derive from EventArgs.
    /// </summary>
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult e);

    public abstract class UpdateCheckerBase
    {
        /// <summary>
        /// The address that answers a check with the newest version on its first line and the
        /// address of its file on the second.
        /// </summary>
        public abstract string CheckUpdateString { get; }

        public abstract string CheckBetaUpdateString { get; }

        public abstract Version GetCurrentVersion();

        public abstract bool CheckDatabaseVersionIsNewer(Version version);
    }

    public abstract class UpdateInstallerBase
    {
        public abstract string PathToSave { get; }

        public abstract string FileNameToSave { get; }

        public abstract void InstallSoftware(string path);

        public abstract PublicKeyProvider PublicKey { get; }
    }

    public abstract class PublicKeyProvider
    {
        public abstract string PublicKeyText { get; }
    }

    public static class UpdateSourceRoot
    {
        public enum Folder
        {
            Temp
        }
    }

    public enum UpdateStage
    {
        Check,
        Download
    }

    public sealed class UpdateStageResult : EventArgs
    {
        public enum Status
        {
            Completed,
            CompletedWithError
        }

        private readonly Status _result;
        private readonly Exception _error;

        public UpdateStageResult(Exception error)
        {
            // A null error is what marks success. Any non-null exception yields
            // CompletedWithError, so Result and Error always agree.
            _result = error == null ? Status.Completed : Status.CompletedWithError;
            _error = error;
        }

        public Status Result
        {
            get { return _result; }
        }

        public Exception Error
        {
            get { return _error; }
        }
    }

    /// <summary>
    /// Unlike UpdateStageResult, this carries no status. Error is kept as given, null included.
    /// </summary>
    public sealed class UpdateErrorArgs : EventArgs
    {
        private readonly Exception _error;

        public UpdateErrorArgs(Exception error)
        {
            _error = error;
        }

        public Exception Error
        {
            get { return _error; }
        }
    }

    public sealed class UpdateDownloadedArgs : EventArgs
    {
        private readonly bool _success;

        public UpdateDownloadedArgs(bool success)
        {
            _success = success;
        }

        public bool Success
        {
            get { return _success; }
        }
    }
}
