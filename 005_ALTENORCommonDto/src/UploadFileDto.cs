/*
 * Outcome of one file of an upload: the file, whether it was stored, and the error when it was
 * not.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record UploadFileDto(
    Guid Id,
    string Name,
    UploadFileDto.UploadFileStatus Status,
    string? ErrorMessage)
    {
        public enum UploadFileStatus
        {
            Uploaded,
            Failed
        }
    }
}
