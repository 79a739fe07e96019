using System;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace App
{
    /// <summary>
    /// Asks the checker's address for the newest version and downloads a newer one to the
    /// installer's PathToSave and FileNameToSave. Work runs in the background; its outcome comes
    /// through the events. Files of a failed or cancelled download are left for the caller.
    /// </summary>
    public sealed class UpdateManager
    {
        private readonly UpdateCheckerBase _checker;
        private readonly UpdateInstallerBase _installer;
        private WebClient _client;

        /// <summary>
        /// Temp is the only root: the installer's PathToSave names the folder itself.
        /// </summary>
        public UpdateManager(UpdateCheckerBase checker, UpdateInstallerBase installer, UpdateSourceRoot.Folder root)
        {
            _checker = checker;
            _installer = installer;
        }

        public event TypedEventHandler<UpdateStage, UpdateStageResult> UpdateTaskComplete;
        public event EventHandler<EventArgs> DownloadCanceled;
        public event EventHandler<UpdateErrorArgs> DownloadError;
        public event EventHandler<UpdateDownloadedArgs> UpdateSaved;

        // beta asks CheckBetaUpdateString instead of CheckUpdateString; force downloads the
        // version on offer even when it is not newer than GetCurrentVersion().
        public void StartUpdateTask(bool beta, bool force)
        {
            WebClient client = new WebClient();
            client.DownloadStringCompleted += (sender, e) => checkCompleted(client, e, force);
            client.DownloadFileCompleted += (sender, e) => downloadCompleted(e);
            _client = client;
            client.DownloadStringAsync(new Uri(beta ? _checker.CheckBetaUpdateString : _checker.CheckUpdateString));
        }

        public void CancelUpdateTask()
        {
            WebClient client = _client;
            if (client != null)
            {
                client.CancelAsync();
            }
        }

        private void checkCompleted(WebClient client, DownloadStringCompletedEventArgs e, bool force)
        {
            if (e.Cancelled)
            {
                raise(DownloadCanceled, EventArgs.Empty);
                return;
            }
            Exception error = e.Error;
            if (error == null)
            {
                try
                {
                    string[] lines = e.Result.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (force || new Version(lines[0].Trim()) > _checker.GetCurrentVersion())
                    {
                        string path = Path.Combine(_installer.PathToSave, _installer.FileNameToSave);
                        client.DownloadFileAsync(new Uri(lines[1].Trim()), path);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }
            raiseComplete(UpdateStage.Check, error);
        }

        private void downloadCompleted(AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                raise(DownloadCanceled, EventArgs.Empty);
            }
            else if (e.Error != null)
            {
                raise(DownloadError, new UpdateErrorArgs(e.Error));
            }
            else
            {
                raise(UpdateSaved, new UpdateDownloadedArgs(true));
            }
            raiseComplete(UpdateStage.Download, e.Cancelled ? null : e.Error);
        }

        private void raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
                handler(this, e);
        }

        private void raiseComplete(UpdateStage stage, Exception error)
        {
            var handler = UpdateTaskComplete;
            if (handler != null)
                handler(stage, new UpdateStageResult(error));
        }
    }
}
