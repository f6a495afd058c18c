/*
 * A job's shared files, as answered after an upload.
 */
using System;
using System.Collections.Generic;

namespace ALTENOR.Common.Dto
{
    public record SharedFilesDto
    {
        public Guid JobId { get; set; }
        public Guid JobLogicalId { get; set; }
        public string? JobNumber { get; set; }
        public List<SharedFileDto> Files { get; set; } = [];
    }
}
