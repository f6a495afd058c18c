/*
 * One file of a SIZ library with its content.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record SizLibraryFileDto
    {
        public Guid Id { get; set; }
        public Guid LibraryId { get; set; }
        public string FileName { get; set; } = string.Empty;
        public byte[]? Content { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}
