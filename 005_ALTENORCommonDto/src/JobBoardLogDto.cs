/*
 * One stay of a job board entry in a status: when it entered and left it, and who it was assigned
 * to.
 */
using System;
using ALTENOR.Common.Enums;

namespace ALTENOR.Common.Dto
{
    public record JobBoardLogDto
    {
        public Guid Id { get; set; }
        public Guid JobBoardId { get; set; }
        public JobBoardStatus Status { get; set; }
        public DateTime EnteredOn { get; set; }
        public DateTime? ExitedOn { get; set; }
        public Guid? AssignedTo { get; set; }
    }
}
