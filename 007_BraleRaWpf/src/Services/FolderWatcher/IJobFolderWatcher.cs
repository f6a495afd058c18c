using System.IO;

namespace BraleRa.Wpf.Services.FolderWatcher
{
    /// <summary>
    /// Interface for job folder file watcher
    /// </summary>
    public interface IJobFolderWatcher : IDisposable
    {
        /// <summary>
        /// Event fired when a watcher error occurs
        /// </summary>
        event ErrorEventHandler? WatcherError;

        /// <summary>
        /// Gets the watched directory path
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Gets the file filter pattern
        /// </summary>
        string Filter { get; }

        /// <summary>
        /// Gets the job logical ID
        /// </summary>
        Guid? JobLogicalId { get; }

        /// <summary>
        /// Gets the folder ID
        /// </summary>
        string? FolderId { get; }

        /// <summary>
        /// Gets whether the watcher is currently watching
        /// </summary>
        bool IsWatching { get; }

        /// <summary>
        /// Configures the watcher with new settings
        /// </summary>
        /// <param name="path">The directory path to watch</param>
        /// <param name="filter">The file filter pattern</param>
        /// <param name="jobLogicalId">The job logical ID</param>
        /// <param name="folderId">The folder ID</param>
        void Configure(string path, string filter = "*", Guid? jobLogicalId = null, string? folderId = null);

        /// <summary>
        /// Starts watching for file changes
        /// </summary>
        void StartWatching();

        /// <summary>
        /// Stops watching for file changes
        /// </summary>
        void StopWatching();
    }
}
