/*
 * A job: its id, number and project name.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record JobDto
    {
        public Guid Id { get; set; }
        public string JobNumber { get; set; } = string.Empty;
        public string? ProjectName { get; set; }
    }
}
