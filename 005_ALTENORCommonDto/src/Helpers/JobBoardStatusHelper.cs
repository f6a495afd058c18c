/*
 * The moves allowed on the job board: for each status, the statuses a job may go to next. A job
 * moves forward through estimating, approval drawings and detailing, may step back to redo a
 * stage, and goes from an older-workflow status into the matching stage of the current one.
 */
using System.Collections.Generic;
using ALTENOR.Common.Enums;

namespace ALTENOR.Common.Helpers
{
    /// <summary>
    /// Holds data only. The map is built once, when the class is first used, and is shared by all
    /// callers. A caller checks a move by lookup:
    /// Transitions[JobBoardStatus.Estimating].Contains(JobBoardStatus.AwaitingEngineering) is true,
    /// while Estimating to EngineeringComplete is false and has to pass through AwaitingEngineering
    /// and EngineeringInProgress. Enumerating the dictionary gives no guaranteed order, so its
    /// order is not a display order.
    /// </summary>
    public static class JobBoardStatusHelper
    {
        /// <summary>
        /// Every status but None has an entry, so indexing with None throws KeyNotFoundException,
        /// while TryGetValue returns false; a status added to the enum has no moves until it is
        /// listed here. No set contains its own key, so staying put is not a move. No
        /// current-workflow status leads back to an older one, and RFQ is no status's target. The
        /// initializer assigns through the indexer, so a repeated key would silently replace the
        /// earlier set.
        /// </summary>
        public static readonly IReadOnlyDictionary<JobBoardStatus, IReadOnlySet<JobBoardStatus>> Transitions =
            new Dictionary<JobBoardStatus, IReadOnlySet<JobBoardStatus>>
            {
                // Estimating
                [JobBoardStatus.AwaitingEstimatingAssignment] = Set(JobBoardStatus.Estimating),
                [JobBoardStatus.Estimating] = Set(JobBoardStatus.AwaitingBomGeneration, JobBoardStatus.AwaitingEngineering, JobBoardStatus.AwaitingEstimatingAssignment),
                [JobBoardStatus.AwaitingBomGeneration] = Set(JobBoardStatus.AwaitingEngineering, JobBoardStatus.Estimating),
                [JobBoardStatus.AwaitingEngineering] = Set(JobBoardStatus.EngineeringInProgress, JobBoardStatus.Estimating),
                [JobBoardStatus.EngineeringInProgress] = Set(JobBoardStatus.EngineeringComplete, JobBoardStatus.AwaitingEngineering),
                [JobBoardStatus.EngineeringComplete] = Set(JobBoardStatus.ApprovalDrawingsRequested, JobBoardStatus.AwaitingDetailingAssignment, JobBoardStatus.AdditionalWorkLog, JobBoardStatus.Estimating),
                [JobBoardStatus.AdditionalWorkLog] = Set(JobBoardStatus.Estimating),

                // Approval drawings
                [JobBoardStatus.ApprovalDrawingsRequested] = Set(JobBoardStatus.ApprovalDrawingsInProgress),
                [JobBoardStatus.ApprovalDrawingsInProgress] = Set(JobBoardStatus.AwaitingCustomerApproval),
                [JobBoardStatus.AwaitingCustomerApproval] = Set(JobBoardStatus.AwaitingApprovalConformation, JobBoardStatus.AdjustmentsRequested, JobBoardStatus.Failed),
                [JobBoardStatus.AdjustmentsRequested] = Set(JobBoardStatus.ApprovalDrawingsInProgress),
                [JobBoardStatus.AwaitingApprovalConformation] = Set(JobBoardStatus.Confirmed, JobBoardStatus.AdjustmentsRequested, JobBoardStatus.Failed),
                [JobBoardStatus.Confirmed] = Set(JobBoardStatus.AwaitingDetailingAssignment),
                [JobBoardStatus.Failed] = Set(JobBoardStatus.ApprovalDrawingsRequested),

                // Detailing
                [JobBoardStatus.AwaitingDetailingAssignment] = Set(JobBoardStatus.Detailing),
                [JobBoardStatus.Detailing] = Set(JobBoardStatus.ResolvingQMSIssues, JobBoardStatus.DetailingComplete, JobBoardStatus.AwaitingDetailingAssignment),
                [JobBoardStatus.ResolvingQMSIssues] = Set(JobBoardStatus.Detailing, JobBoardStatus.DetailingComplete),
                [JobBoardStatus.DetailingComplete] = Set(JobBoardStatus.AwaitingFabOrderPlacement, JobBoardStatus.AdditionalWorkLogDetailing, JobBoardStatus.Detailing),
                [JobBoardStatus.AwaitingFabOrderPlacement] = Set(JobBoardStatus.AdditionalWorkLogDetailing),
                [JobBoardStatus.AdditionalWorkLogDetailing] = Set(JobBoardStatus.Detailing),

                // Older workflow
                [JobBoardStatus.RFQ] = Set(JobBoardStatus.BidSent),
                [JobBoardStatus.BidSent] = Set(JobBoardStatus.APOVReceived),
                [JobBoardStatus.APOVReceived] = Set(JobBoardStatus.AwaitingEstimatingAssignment),
                [JobBoardStatus.InDesign] = Set(JobBoardStatus.AwaitingEngineering),
                [JobBoardStatus.InDrafting] = Set(JobBoardStatus.ApprovalDrawingsInProgress),
                [JobBoardStatus.InDetailing] = Set(JobBoardStatus.Detailing),
            };

        /// <summary>
        /// Each call builds a new HashSet, so a status repeated in the arguments is kept once; the
        /// set is handed out only as IReadOnlySet.
        /// </summary>
        private static IReadOnlySet<JobBoardStatus> Set(params JobBoardStatus[] statuses) => new HashSet<JobBoardStatus>(statuses);
    }
}
