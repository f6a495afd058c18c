/*
 * Request to add several files to a SIZ library at once.
 */
using System;
using System.Collections.Generic;

namespace ALTENOR.Common.Dto
{
    public record SizLibraryBatchUploadDto
    {
        public Guid LibraryId { get; set; }
        public IList<SizLibraryFileDto> Files { get; set; } = [];
    }
}
