/*
 * Holds user preferences: the last sign-in names, the main window state, the recently used
 * folders, the currently opened job folder, window layouts keyed by window name, and the file
 * watcher and backup switches. The extension methods insert or replace a layout by name and look
 * one up by name.
 */
using System.Windows;

namespace BraleRa.Wpf.Model
{
    public class SolrifenSettings
    {
        public string? LastUsedUserName { get; set; }
        public string? LastUsedDealerCode { get; set; }
        public WindowState WindowState { get; set; }
        /// <summary>
        /// Nothing here limits the length of this list or removes duplicates from it.
        /// </summary>
        public IList<string>
            RecentlyUsedFolders { get; set; } =
                new List<string>(); //a history
        public CurrentOpenedJobFolder? CurrentJobFolder { get; set; }
        public IDictionary<string, WindowSetting> WindowsSettings { get; set; } =
            new Dictionary<string, WindowSetting>();

        public bool EnableFileWatcher { get; set; } = true;
        public string? BackupLocation { get; set; }

        public bool AutomaticBackupEnabled { get; set; } = true;
    }


    public static class SolrifenSettingsExtensions
    {
        /// <summary>
        /// An existing key is overwritten rather than passed to Add, since Add on a Dictionary
        /// throws when the key is already present, so repeated saves for the same window always
        /// succeed.
        /// </summary>
        public static void AddOrUpdateWindowSetting(this SolrifenSettings settings, string windowName, WindowSetting windowSetting)
        {
            if (settings.WindowsSettings.ContainsKey(windowName))
            {
                settings.WindowsSettings[windowName] = windowSetting;
                return;
            }

            settings.WindowsSettings.Add(windowName, windowSetting);
        }

        public static WindowSetting? GetWindowSetting(this SolrifenSettings settings, string windowName)
        {
            // An unknown window name returns null instead of throwing, so callers must handle the
            // case where no layout has been saved yet.
            return settings.WindowsSettings.TryGetValue(windowName, out var windowSetting) ? windowSetting : null;
        }
    }
}
