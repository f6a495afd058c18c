/*
 * The SIZ library assigned to a job, with who assigned it and when.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record JobSizLibraryDto
    {
        public Guid JobLogicalId { get; set; }
        public Guid LibraryId { get; set; }
        public Guid? AddedBy { get; set; }
        public DateTime AddedOn { get; set; }
        public SizLibraryDto? SizLibrary { get; set; }
    }
}
