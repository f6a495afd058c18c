/*
 * Failures of a folder sync. The upload failures derive from FileSyncException, which is what the
 * close-job path (MainViewModel) catches around the sync.
 */
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Exceptions;

public class FileSyncException(string message, Exception? innerException = null) : Exception(message, innerException);

/// <summary>
/// The upload request failed or the server answered with no file results.
/// </summary>
public class UploadServiceUnavailableException()
    : FileSyncException("The upload service is unavailable; the files were not uploaded.");

/// <summary>
/// The server took the upload but reported some files as failed.
/// </summary>
public class UploadPartialFailureException(IReadOnlyList<UploadFileDto> failures)
    : FileSyncException($"{failures.Count} file(s) failed to upload: " +
        string.Join(", ", failures.Select(f => string.IsNullOrEmpty(f.ErrorMessage) ? f.Name : $"{f.Name} ({f.ErrorMessage})")));
