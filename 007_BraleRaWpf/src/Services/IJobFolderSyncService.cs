/*
 * Syncs job folder files with the server and exposes lock state, modification details and an
 * observable file list. It also registers sync listeners. The JobDataChangeType enum defined
 * alongside names the kinds of job data change.
 */
using System.Collections.ObjectModel;
using BraleRa.Wpf.Model;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Services
{
    public interface IJobFolderSyncService
    {
        void Subscribe(IJobFolderSyncListener listener);

        void UnSubscribe(IJobFolderSyncListener listener);

        void NotifySyncCompleted();

        Task<FolderDto> GetServerFolderAsync(string folderId);

        /// <summary>
        /// useHiddenFolder defaults to false here, whereas RefreshFilesAsync makes the caller
        /// choose.
        /// </summary>
        Task PerformSyncAsync(bool useHiddenFolder = false);

        Task<FileDto?> SyncFile(FileModel fileWrapper);

        Task RefreshFilesAsync(bool useHiddenFolder);

        Task<bool> UnlockFolderAsync();

        bool IsLocked { get; }

        string LockedByFullName { get; }

        DateTime? LastSynchronizedOn { get; }

        Guid? LastModifiedBy { get; }

        DateTime? LastModifiedOn { get; }

        ObservableCollection<FileModel> Files { get; }
    }

    public enum JobDataChangeType
    {
        FolderPathChanged,
        JobLoaded,
        JobOpened,
        PropertiesChanged,
        JobClosed
    }
}
