/*
 * A job's place on the job board: its status, when it entered that status, who it is assigned to
 * and when the project and the status are due.
 */
using System;
using ALTENOR.Common.Enums;

namespace ALTENOR.Common.Dto
{
    public record JobBoardDto
    {
        public Guid Id { get; set; }
        public Guid FolderId { get; set; }
        public Guid JobLogicalId { get; set; }
        public string? Name { get; set; }
        public JobBoardStatus Status { get; set; }
        public DateTime CreateDate { get; set; }
        public Guid? AssignedTo { get; set; }
        public DateTime? ProjectDue { get; set; }
        public DateTime? StatusDue { get; set; }
        public DateTime? StatusEntered { get; set; }
    }
}
