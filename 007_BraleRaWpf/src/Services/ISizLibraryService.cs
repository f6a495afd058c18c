/*
 * Extends IHttpService with Siz library calls: listing libraries and their files, creating and
 * deleting a library, adding files one at a time or as a batch, and reading a job's assigned
 * library, which may be null.
 */
using BraleRa.Wpf.Model.SizLibrary;

namespace BraleRa.Wpf.Services
{
    public interface ISizLibraryService : IHttpService
    {
        Task<JobSizLibraryModel?> GetJobAssignedSizLibraryAsync(string jobLogicalId);

        Task<IList<SizLibraryModel>> GetAllSizLibrariesAsync();

        Task<IList<SizLibraryFileModel>> GetSizLibraryFilesAsync(Guid libraryId);

        Task<SizLibraryModel?> CreateSizLibraryAsync(string libraryName);

        Task<bool> AddLibraryFilesAsync(Guid libraryId, IList<SizLibraryFileModel> files, bool batchUpload);

        Task<bool> DeleteSizLibraryAsync(Guid libraryId);
    }
}
