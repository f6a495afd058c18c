/*
 * Gives client-side access to the server's siz library endpoints, built on the HttpService helpers
 * for GET, POST and DELETE. Read methods map the returned DTOs into models with AutoMapper. Upload
 * and delete methods tell the user the outcome: success messages go through the notification
 * service, errors through error dialogs, and both are logged. Failure handling differs by method:
 * some return null or an empty list, file listing rethrows, and upload and delete turn errors into
 * false. The caller chooses whether uploads go as one batch request or as one request per file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using AutoMapper;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.Model.SizLibrary;
using ALTENOR.Common.Dto;
using Microsoft.Extensions.Logging;
using Prism.Dialogs;
using Prism.Ioc;
using BraleRa.Wpf.Services.PrismDialogService;

namespace BraleRa.Wpf.Services
{
    public class SizLibraryService : HttpService, ISizLibraryService
    {
        private readonly IMapper _mapper;
        private readonly INotificationService _notificationService;
        private readonly ILogger<SizLibraryService> _logger;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// The base constructor receives three of these dependencies first, and this class keeps
        /// its own references too. Each of the four arguments is then checked, and a null one
        /// throws ArgumentNullException.
        /// </summary>
        public SizLibraryService(INotificationService notificationServiceInstance, IDialogService dialogService, ILogger<SizLibraryService> logger, IMapper mapper) : base(notificationServiceInstance, dialogService, logger)
        {
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _notificationService = notificationServiceInstance ?? throw new ArgumentNullException(nameof(notificationServiceInstance));
        }
        /// <summary>
        /// Returns null when the response is not successful; otherwise maps the DTO to the model.
        /// </summary>
        public async Task<JobSizLibraryModel> GetJobAssignedSizLibraryAsync(string jobLogicalId)
        {
            var response = await GetWithResponseAsync<JobSizLibraryDto>($"sizlibraries/assigned/{jobLogicalId}");
            return response.IsSuccess ? _mapper.Map<JobSizLibraryModel>(response.Data) : null;
        }
        /// <summary>
        /// Never returns null: a null response, a failed one or null data all yield an empty list,
        /// so an empty result does not tell an empty library set apart from a failed call.
        /// </summary>
        public async Task<IList<SizLibraryModel>> GetAllSizLibrariesAsync()
        {
            var response = await GetWithResponseAsync<List<SizLibraryDto>>("sizlibraries");
            return (response != null && response.IsSuccess && response.Data != null) ? _mapper.Map<List<SizLibraryModel>>(response.Data) : new List<SizLibraryModel>();
        }

        /// <summary>
        /// Unlike the other reads, a failure that throws is logged, shown in an error dialog and
        /// then rethrown to the caller. A non-successful response without an exception still yields
        /// an empty list.
        /// </summary>
        public async Task<IList<SizLibraryFileModel>> GetSizLibraryFilesAsync(Guid libraryId)
        {
            try
            {
                var response = await GetWithResponseAsync<List<SizLibraryFileDto>>($"sizlibraries/{libraryId}/files");
                return (response != null && response.IsSuccess && response.Data != null) ? _mapper.Map<List<SizLibraryFileModel>>(response.Data) : new List<SizLibraryFileModel>();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while fetching library files for LibraryId: {LibraryId}", libraryId);
                await _dialogService.ShowErrorDialogAsync($"An error occurred while fetching library files for LibraryId: {libraryId}", ex);
                throw;
            }

        }
        /// <summary>
        /// Posts the bare name as the request body and returns null unless the response succeeded
        /// and carried data.
        /// </summary>
        public async Task<SizLibraryModel> CreateSizLibraryAsync(string libraryName)
        {
            var response = await PostWithResponseAsync<SizLibraryDto>("sizlibraries/createlibrary", libraryName);
            return response is { IsSuccess: true, Data: not null } ? _mapper.Map<SizLibraryModel>(response.Data) : null;
        }

        /// <summary>
        /// Routes to one upload strategy and always yields a bool: any exception escaping either
        /// path is logged, shown in an error dialog and turned into false. The two paths treat
        /// partial failure differently: the batch path returns true when at least one file
        /// succeeded, while the individual path returns false when any file failed.
        /// </summary>
        public async Task<bool> AddLibraryFilesAsync(Guid libraryId, IList<SizLibraryFileModel> files, bool batchUpload)
        {
            try
            {
                bool success;
                if (batchUpload)
                {
                    success = await AddLibraryFilesBatchAsync(libraryId, files);
                }
                else
                {
                    success = await AddLibraryFilesIndividuallyAsync(libraryId, files);
                }

                return success;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while adding files to library {LibraryId}", libraryId);
                await _dialogService.ShowErrorDialogAsync("An unexpected error occurred while adding files to the library.", ex);
                return false;
            }
        }

        /// <summary>
        /// Sends all files in one POST, with the library id set once on the wrapper rather than on
        /// each file.
        /// </summary>
        private async Task<bool> AddLibraryFilesBatchAsync(Guid libraryId, IList<SizLibraryFileModel> files)
        {
            var fileDtos = SizLibraryFileMapper.ToDtoList(files);

            var batchRequest = new SizLibraryBatchUploadDto
            {
                LibraryId = libraryId,
                Files = fileDtos
            };

            var response = await PostWithResponseAsync<SizLibraryBatchUploadResultDto>("sizlibraries/file/batch", batchRequest);

            if (response is { IsSuccess: true, Data: not null })
            {
                var result = response.Data;

                // Handle partial success/failure
                if (result.SuccessCount > 0)
                {
                    // Any success counts as overall success, even alongside failures. With 5
                    // files, 3 succeeding and 2 failing, the user sees an error dialog naming the
                    // 2 failed files, but the method still returns true.
                    if (result.FailureCount > 0)
                    {
                        var failedFiles = result.Results.Where(r => !r.Success).Select(r => r.FileName);
                        await _dialogService.ShowErrorDialogAsync($"Partial success: {result.SuccessCount} file(s) uploaded successfully, but {result.FailureCount} file(s) failed: {string.Join(", ", failedFiles)}");
                    }
                    else
                    {
                        await _notificationService.ShowMessageAsync($"All {result.SuccessCount} file(s) added successfully.");
                    }

                    _logger.LogInformation("Batch upload completed: {SuccessCount} successful, {FailureCount} failed",
                        result.SuccessCount, result.FailureCount);
                    return true;
                }
                else
                {
                    // A SuccessCount of zero is reported as total failure, listing every result
                    // marked unsuccessful, and returns false.
                    var failedFiles = result.Results.Where(r => !r.Success).Select(r => r.FileName);
                    await _dialogService.ShowErrorDialogAsync($"All files failed to upload: {string.Join(", ", failedFiles)}");
                    _logger.LogWarning("Batch upload failed: all {TotalFiles} files failed", result.TotalFiles);
                    return false;
                }
            }
            else
            {
                // A failed response or missing result data gives one generic dialog with no
                // per-file detail.
                await _dialogService.ShowErrorDialogAsync("Failed to add files to the library.");
                _logger.LogError("Batch upload failed: response was not successful or data was null");
                return false;
            }
        }

        /// <summary>
        /// Uploads the files one POST at a time, setting LibraryId on each DTO, and collects the
        /// names of those that fail.
        /// </summary>
        private async Task<bool> AddLibraryFilesIndividuallyAsync(Guid libraryId, IList<SizLibraryFileModel> files)
        {
            var failedFiles = new List<string>();
            var successCount = 0;

            foreach (var file in files)
            {
                try
                {
                    var fileDto = SizLibraryFileMapper.ToDto(file);
                    // A model the mapper cannot convert is counted as failed and skipped without
                    // sending a request.
                    if (fileDto == null)
                    {
                        failedFiles.Add(file.FileName);
                        _logger.LogWarning("Failed to convert file model to DTO for file {FileName}", file.FileName);
                        continue;
                    }

                    fileDto.LibraryId = libraryId;

                    var response = await PostWithResponseAsync<Guid>("sizlibraries/file", fileDto);

                    if (response.IsSuccess)
                    {
                        successCount++;
                        _logger.LogInformation("Successfully uploaded file {FileName} to library {LibraryId}", file.FileName, libraryId);
                    }
                    else
                    {
                        failedFiles.Add(file.FileName);
                        _logger.LogWarning("Failed to upload file {FileName} to library {LibraryId}. Response: {ResponseMessage}",
                            file.FileName, libraryId, response.ErrorMessage ?? "Unknown error");
                    }
                }
                catch (Exception ex)
                {
                    // Catching per file keeps one failed upload from stopping the rest; the
                    // exception is only logged here, and the user learns of it from the summary
                    // dialog below.
                    failedFiles.Add(file.FileName);
                    _logger.LogError(ex, "Exception occurred while uploading file {FileName} to library {LibraryId}", file.FileName, libraryId);
                }
            }

            // Any failure makes the result false, even a partial one: 3 of 5 uploaded shows
            // "Partial success: 3 file(s) uploaded successfully, but 2 file(s) failed" and returns
            // false. An empty file list has no failures, so it reports "All 0 file(s) added
            // successfully." and returns true.
            if (failedFiles.Any())
            {
                if (successCount > 0)
                {
                    await _dialogService.ShowErrorDialogAsync($"Partial success: {successCount} file(s) uploaded successfully, but {failedFiles.Count} file(s) failed: {string.Join(", ", failedFiles)}");
                }
                else
                {
                    await _dialogService.ShowErrorDialogAsync($"All files failed to upload: {string.Join(", ", failedFiles)}");
                }

                return false;
            }
            else
            {
                await _notificationService.ShowMessageAsync($"All {successCount} file(s) added successfully.");
                return true;
            }
        }

        /// <summary>
        /// Sends a DELETE for the library and reports the outcome to the user as well as returning
        /// it. Success gives a message and true; a failed response gives an error dialog with the
        /// server message (or "Unknown error") and false; an exception gives a generic dialog and
        /// false.
        /// </summary>
        public async Task<bool> DeleteSizLibraryAsync(Guid libraryId)
        {
            try
            {
                _logger.LogInformation("Attempting to delete SizLibrary with ID {LibraryId}", libraryId);
                
                var response = await DeleteWithResponseAsync($"sizlibraries/library/{libraryId}");

                if (response.IsSuccess)
                {
                    _logger.LogInformation("Successfully deleted SizLibrary with ID {LibraryId}", libraryId);
                    await _notificationService.ShowMessageAsync("Library deleted successfully.");
                    return true;
                }
                
                _logger.LogWarning("Failed to delete SizLibrary with ID {LibraryId}. Response: {ErrorMessage}", 
                    libraryId, response.ErrorMessage ?? "Unknown error");
                await _dialogService.ShowErrorDialogAsync("Failed to delete library: " + (response.ErrorMessage ?? "Unknown error"));
                return false;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while deleting SizLibrary with ID {LibraryId}", libraryId);
                await _dialogService.ShowErrorDialogAsync("An unexpected error occurred while deleting the library.", ex);
                return false;
            }
        }
    }
}
