namespace BraleRa.Wpf.Services.FolderWatcher
{
    /// <summary>
    /// Interface for managing job folder watcher lifecycle
    /// </summary>
    public interface IJobFolderWatcherManager : IDisposable
    {
        /// <summary>
        /// Gets whether the file watcher is currently watching
        /// </summary>
        bool IsWatching { get; }
    }
}
