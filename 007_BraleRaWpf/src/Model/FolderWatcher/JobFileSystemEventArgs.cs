/*
 * Extends FileSystemEventArgs with a job id and a folder id, so a plain file change can be tied to
 * a job; both may be null.
 */
using Prism.Events;
using System.IO;

namespace BraleRa.Wpf.Model.FolderWatcher
{
    public class JobFileSystemEventArgs : FileSystemEventArgs
    {
        public Guid? JobLogicalId { get; }
        public string? FolderId { get; }
        public JobFileSystemEventArgs(WatcherChangeTypes changeType, string directory, string name, Guid? jobLogicalId, string? folderId)
            : base(changeType, directory, name)
        {
            JobLogicalId = jobLogicalId;
            FolderId = folderId;
        } 
    }
}
