/*
 * Answer to a SIZ library batch upload: the counts and, per file, whether it was added.
 */
using System.Collections.Generic;

namespace ALTENOR.Common.Dto
{
    public record SizLibraryBatchUploadResultDto
    {
        public int TotalFiles { get; set; }
        public int SuccessCount { get; set; }
        public int FailureCount { get; set; }
        public List<SizLibraryFileUploadResultDto> Results { get; set; } = [];
    }

    public record SizLibraryFileUploadResultDto
    {
        public string FileName { get; set; } = string.Empty;
        public bool Success { get; set; }
    }
}
