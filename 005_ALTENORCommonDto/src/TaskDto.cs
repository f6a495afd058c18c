/*
 * A task for an employee (the target), optionally about a job, with its due and completion dates.
 */
using System;

namespace ALTENOR.Common.Dto
{
    public record TaskDto
    {
        public Guid Id { get; set; }
        public string? Content { get; set; }
        public Guid? TargetLogicalId { get; set; }
        public string? TargetFullName { get; set; }
        public Guid? JobLogicalId { get; set; }
        public string? JobNumber { get; set; }
        public DateTime CreateDate { get; set; }
        public bool Completed { get; set; }
        public DateTime? CompletedDate { get; set; }
        public DateTime? DueDate { get; set; }
    }
}
