/*
 * Supplies the update checker with its two check addresses and with the version to compare
 * against. That version starts as the running assembly's version and can be overridden per
 * instance through SetCurrentVersion. Database version checks are not supported and throw.
 */
using System;
using System.Reflection;
using App;

namespace ZalraDor.Updates
{
    public sealed class ZalraDorUpdateChecker : UpdateCheckerBase
    {
        public override string CheckUpdateString
        {
            get { return @"https://vendor.example/files/utilities/iphonering_win/check_update"; }
        }

        public override string CheckBetaUpdateString
        {
            get { return @"https://wp8-app-update.vendor.example/files/utilities/ios_ringtone_developers_update/check_beta_update"; }
        }

        /// <summary>
        /// This is read once from the executing assembly's version metadata. UpdateController
        /// compares staged files against this static value, not against an overridden per-instance
        /// version.
        /// </summary>
        private static readonly Version _currentProgramVersion = Assembly.GetExecutingAssembly().GetName().Version;
        public static Version CurrentProgramVersion
        {
            get { return _currentProgramVersion; }
        }

        /// <summary>
        /// Each instance starts from the assembly version, and SetCurrentVersion changes only that
        /// instance's answer to GetCurrentVersion.
        /// </summary>
        private Version _currentVersion = CurrentProgramVersion;

        public override Version GetCurrentVersion()
        {
            return _currentVersion;
        }

        public void SetCurrentVersion(Version version)
        {
            _currentVersion = version;
        }

        public override bool CheckDatabaseVersionIsNewer(Version version)
        {
            throw new NotSupportedException();
        }
    }
}
