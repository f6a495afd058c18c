/*
 * Reads and writes settings as JSON through JsonService, using the directory and file name from
 * the options. After each load it fills in defaults: a fixed backup location when none is set, and
 * automatic backup switched on. The save methods pass straight through to the base.
 */
using BraleRa.Wpf.Model;
using ALTENOR.Common.Helpers;
using ALTENOR.Common.Services;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.Services
{
    public class SolrifenSettingService : JsonService<SolrifenSettings>, ISolrifenSettingService
    {
        public SolrifenSettingService(ILogger<JsonService<SolrifenSettings>> logger,
                                       FileOperationRetryHelper fileOperationRetryHelper,
                                       SolrifenSettingOptions options)
                    : base(options.DirectoryPath, options.FileName, logger, fileOperationRetryHelper)
        {
        }

        /// <summary>
        /// These members hide the base ones with new, so calls made through a
        /// JsonService&lt;SolrifenSettings&gt; reference run the base load without defaults.
        /// </summary>
        public new SolrifenSettings Settings => base.Settings;

        /// <summary>
        /// Only the in-memory Settings change here; the defaults reach the file on the next save.
        /// </summary>
        private void ApplyDefaults()
        {
            if (string.IsNullOrWhiteSpace(Settings.BackupLocation))
            {
                Settings.BackupLocation = "G:\\Shared drives\\SOLRIFENBackups";
            }

            if (!Settings.AutomaticBackupEnabled)
            {
                Settings.AutomaticBackupEnabled = true;
            }
        }

        public new async Task LoadAsync()
        {
            await base.LoadAsync().ConfigureAwait(false);
            // Defaults run after loading so they only fill values the file left blank or false.
            ApplyDefaults();
        }

        public new async Task SaveAsync()
        {
            await base.SaveAsync().ConfigureAwait(false);
        }

        public new void Load() { base.Load(); ApplyDefaults(); }
        public new void Save() { base.Save(); }
    }
}
