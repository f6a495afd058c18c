/*
 * A file shared with a job's customer: its name, when it was added and the link to it.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record SharedFileDto
    {
        public Guid Id { get; set; }
        public Guid LogicalId { get; set; }
        public string Name { get; set; } = string.Empty;
        public DateTime CreationDateTime { get; set; }
        public string Url { get; set; } = string.Empty;
    }
}
