/*
 * A named library of SIZ files that can be applied to jobs, with who made and last changed it.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record SizLibraryDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public Guid CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public Guid? ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
    }
}
