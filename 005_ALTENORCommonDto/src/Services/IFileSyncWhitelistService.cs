/*
 * Decides by file name which files of a job folder take part in the cloud sync, which are drawings
 * and approval drawings, and which the folder watcher follows.
 */
namespace ALTENOR.Common.Services
{
    public interface IFileSyncWhitelistService
    {
        /// <summary>True for a file that is synced with the cloud folder.</summary>
        bool IsFileWhitelisted(string fileName);

        /// <summary>True for an approval drawing.</summary>
        bool IsFileApproved(string fileName);

        /// <summary>True for an erection drawing.</summary>
        bool IsFileDrawing(string fileName);

        /// <summary>True for a file whose changes the job folder watcher reports.</summary>
        bool IsFileWatchable(string fileName);
    }
}
