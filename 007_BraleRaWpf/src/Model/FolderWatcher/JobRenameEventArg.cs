/*
 * Carries a file rename in a job folder through the Prism event aggregator. The args copy the
 * change type, the old and new paths and the old and new names from a RenamedEventArgs. They add
 * the job id and folder id, which may be null.
 */
using Prism.Events;
using System.IO;

namespace BraleRa.Wpf.Model.FolderWatcher
{
    public class JobFileRenamedEventArgs : EventArgs
    {
        public WatcherChangeTypes ChangeType { get; }
        public string OldFullPath { get; }
        public string FullPath { get; }
        public string OldName { get; }
        public string Name { get; }
        public Guid? JobLogicalId { get; }
        public string? FolderId { get; }

        public JobFileRenamedEventArgs(
            RenamedEventArgs renamedEventArgs,
            Guid? jobLogicalId,
            string? folderId)
        {
            ChangeType = renamedEventArgs.ChangeType;
            OldFullPath = renamedEventArgs.OldFullPath;
            FullPath = renamedEventArgs.FullPath;
            // Names may be null in RenamedEventArgs, so they become empty strings here.
            OldName = renamedEventArgs.OldName ?? string.Empty;
            Name = renamedEventArgs.Name ?? string.Empty;
            JobLogicalId = jobLogicalId;
            FolderId = folderId;
        }
    }

    public class JobFileRenamedPubSubEvent : PubSubEvent<JobFileRenamedEventArgs>
    {
    }
}
