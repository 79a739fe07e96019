/*
 * Coordinates update checking, download staging and installation. A lazily created shared instance
 * wires an UpdateManager to the checker and installer and listens to its events. A finished
 * download is moved from the installer's save location to a fixed name under
 * ApplicationEnvironmet.WindowsTemporaryPath. Check inspects any file already staged there and
 * raises UpdateReady if it is newer than the running assembly; otherwise it deletes the file and
 * starts a fresh check through the manager. InstallUpdate runs the path recorded by that
 * inspection.
 */
using System;
using System.IO;
using System.Windows;
using Common.Core;
using System.Diagnostics;
using App;

namespace ZalraDor.Updates
{
    public sealed class UpdateController
    {
        /// <summary>
        /// This is the same text as the installer's FileNameToSave, but it names the staged copy
        /// under WindowsTemporaryPath rather than the download under Path.GetTempPath.
        /// </summary>
        private const string _updateFileName = "ZalraDorUpdate.exe";

        /// <summary>
        /// Created on first read. The public constructor still allows other instances, each with
        /// its own manager and subscriptions.
        /// </summary>
        private static UpdateController _current = null;
        public static UpdateController Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new UpdateController();
                }
                return _current;
            }
        }

        /// <summary>
        /// Both fields are set only by cleanUpUpdateFiles. A non-null _checkedUpdateVersion means a
        /// staged installer newer than the running version was found.
        /// </summary>
        private string _newVersionPath = null;

        private Version _checkedUpdateVersion = null;

        private ZalraDorUpdateInstaller _mainUpdateInstaller;
        private ZalraDorUpdateChecker _mainUpdateChecker;
        private UpdateManager _updateLoader;
        public UpdateController()
        {
            _mainUpdateInstaller = new ZalraDorUpdateInstaller();
            _mainUpdateChecker = new ZalraDorUpdateChecker();
            _updateLoader = new UpdateManager(_mainUpdateChecker, _mainUpdateInstaller, UpdateSourceRoot.Folder.Temp);
            _updateLoader.UpdateTaskComplete += new TypedEventHandler<UpdateStage, UpdateStageResult>(updateLoader_UpdateTaskComplete);
            _updateLoader.DownloadCanceled += new EventHandler<EventArgs>(updateLoader_DownloadCanceled);
            _updateLoader.DownloadError += new EventHandler<UpdateErrorArgs>(_updateLoader_DownloadError);
            _updateLoader.UpdateSaved += new EventHandler<UpdateDownloadedArgs>(updateLoader_UpdateSaved);
        }

        public event EventHandler UpdateReady;
        private void OnUpdateReady(EventArgs e)
        {
            var handler = UpdateReady;
            if (handler != null)
                handler(this, e);
        }

        public void Check()
        {
            cleanUpUpdateFiles();
            if (_checkedUpdateVersion != null)
            {
                OnUpdateReady(EventArgs.Empty);
            }
            else
            {
                _updateLoader.StartUpdateTask(false, false);
            }
        }

        /// <summary>
        /// Does nothing when no staged path was recorded or when the file has since been deleted,
        /// for example by a cleanup that found it was not newer.
        /// </summary>
        public void InstallUpdate()
        {
            if (!string.IsNullOrEmpty(_newVersionPath))
            {
                if (File.Exists(_newVersionPath))
                {
                    _mainUpdateInstaller.InstallSoftware(_newVersionPath);
                }
            }
        }

        /// <summary>
        /// Only a failed stage that carries an error object cancels the task; all other results are
        /// ignored here.
        /// </summary>
        private void updateLoader_UpdateTaskComplete(UpdateStage sender, UpdateStageResult e)
        {
            if (e.Result == UpdateStageResult.Status.CompletedWithError)
            {
                if (e.Error != null)
                {
                    _updateLoader.CancelUpdateTask();
                }
            }
        }

        /// <summary>
        /// A successful download replaces any older staged copy. UpdateReady is not raised here, so
        /// the new file is picked up by the next Check. If the move fails, the exception is
        /// swallowed and the download stays in the installer's save folder.
        /// </summary>
        private void updateLoader_UpdateSaved(object sender, UpdateDownloadedArgs e)
        {
            if (e.Success)
            {
                try
                {
                    DirectoryInfo dir = ApplicationEnvironmet.WindowsTemporaryPath;
                    if (dir != null)
                    {
                        string path = Path.Combine(dir.FullName, _updateFileName);
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                        File.Move(Path.Combine(_mainUpdateInstaller.PathToSave, _mainUpdateInstaller.FileNameToSave), path);
                    }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Removes the partial download so a later attempt starts clean; a locked or missing file
        /// is ignored.
        /// </summary>
        void _updateLoader_DownloadError(object sender, UpdateErrorArgs e)
        {
            try
            {
                if (File.Exists(Path.Combine(_mainUpdateInstaller.PathToSave, _mainUpdateInstaller.FileNameToSave)))
                {
                    File.Delete(Path.Combine(_mainUpdateInstaller.PathToSave, _mainUpdateInstaller.FileNameToSave));
                }
            }
            catch { }
        }

        private void updateLoader_DownloadCanceled(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(Path.Combine(_mainUpdateInstaller.PathToSave, _mainUpdateInstaller.FileNameToSave)))
                {
                    File.Delete(Path.Combine(_mainUpdateInstaller.PathToSave, _mainUpdateInstaller.FileNameToSave));
                }
            }
            catch { }
        }

        /// <summary>
        /// FileVersion can be null or unparsable, which makes the Version constructor throw. The
        /// catch then clears the version but leaves the file and _newVersionPath in place. Only
        /// files at or below the running version are deleted.
        /// </summary>
        private void cleanUpUpdateFiles()
        {
            DirectoryInfo dir = ApplicationEnvironmet.WindowsTemporaryPath;
            if (dir != null)
            {
                string updatePath = Path.Combine(dir.FullName, _updateFileName);
                if (File.Exists(updatePath))
                {
                    _newVersionPath = updatePath;
                    try
                    {
                        FileVersionInfo info = FileVersionInfo.GetVersionInfo(updatePath);
                        _checkedUpdateVersion = new Version(info.FileVersion);
                        if (_checkedUpdateVersion <= ZalraDorUpdateChecker.CurrentProgramVersion)
                        {
                            try
                            {
                                File.Delete(updatePath);
                            }
                            catch (Exception)
                            {
                            }
                            _checkedUpdateVersion = null;
                        }
                    }
                    catch
                    {
                        _checkedUpdateVersion = null;
                    }
                }
            }
        }
    }
}
