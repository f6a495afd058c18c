/*
 * What a job board entry gets on entering a status: a default assignee and the project and status
 * due dates, as business days from the day of the change.
 */
using System;
using ALTENOR.Common.Enums;

namespace ALTENOR.Common.Dto
{
    public record JobBoardStatusDefaultDto
    {
        public JobBoardStatus JobBoardStatus { get; set; }
        public Guid? DefaultAssignedTo { get; set; }
        public int? ProjectDueDuration { get; set; }
        public int? StatusDueDuration { get; set; }
    }
}
