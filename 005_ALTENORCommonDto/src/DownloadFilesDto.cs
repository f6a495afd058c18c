/*
 * Request to download several files at once, by id.
 */
using System;
using System.Collections.Generic;

namespace ALTENOR.Common.Dto
{
    public record DownloadFilesDto
    {
        public List<Guid> FileIds { get; set; } = [];
    }
}
