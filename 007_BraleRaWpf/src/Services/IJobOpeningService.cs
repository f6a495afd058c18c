/*
 * Opens a job by folder id, by name, from a local path, by uploading a local path, or from saved
 * state with a sold type; every route returns a JobOpenResult.
 */
using BraleRa.Wpf.Model;

namespace BraleRa.Wpf.Services
{
    public interface IJobOpeningService
    {
        Task<JobOpenResult> OpenJobByFolderIdAsync(Guid folderId);

        Task<JobOpenResult> OpenJobByNameAsync(string jobName);

        Task<JobOpenResult> OpenJobFromLocalPathAsync(string localPath);

        Task<JobOpenResult> UploadAndOpenJobAsync(string localPath);

        Task<JobOpenResult> RestoreJobFromStateAsync(string jobName, ALTENOR.Common.Enums.SoldType soldType);
    }
}
