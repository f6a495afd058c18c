/*
 * Status of a job on the job board, in workflow order. Each member carries its board
 * (JobBoardStatusCategoryAttribute) and the text shown after the board's name (Description), so
 * "Approval Drawings" + "In Progress" reads "Approval Drawings In Progress". The last six are the
 * statuses of the older workflow.
 */
using System.ComponentModel;

namespace ALTENOR.Common.Enums
{
    /// <summary>
    /// Members take implicit integer values in declaration order, starting at 0, so inserting or
    /// moving a member renumbers every member after it; the older-workflow statuses come last,
    /// after the current ones.
    /// </summary>
    public enum JobBoardStatus
    {
        /// <summary>
        /// None is 0, the value a JobBoardStatus field holds until it is set; it is the only status
        /// with no entry in JobBoardStatusHelper.Transitions, so no move starts from it.
        /// </summary>
        [Description("None")]
        [JobBoardStatusCategory(JobBoardStatusCategory.None)]
        None,

        // Estimating
        [Description("Awaiting Assignment")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Estimating)]
        AwaitingEstimatingAssignment,

        /// <summary>
        /// A Description alone does not identify a status: In Progress is also on
        /// ApprovalDrawingsInProgress and Detailing, and Awaiting Assignment is also on
        /// AwaitingDetailingAssignment, so display text needs the category as well.
        /// </summary>
        [Description("In Progress")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Estimating)]
        Estimating,

        [Description("Awaiting BOM Generation")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Estimating)]
        AwaitingBomGeneration,

        [Description("Awaiting Engineering")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Estimating)]
        AwaitingEngineering,

        [Description("Engineering In Progress")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Estimating)]
        EngineeringInProgress,

        /// <summary>
        /// The path splits here: from EngineeringComplete a job may go to
        /// ApprovalDrawingsRequested, or skip approval drawings and go straight to
        /// AwaitingDetailingAssignment.
        /// </summary>
        [Description("Engineering Complete")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Estimating)]
        EngineeringComplete,

        /// <summary>
        /// AdditionalWorkLog and AdditionalWorkLogDetailing share a Description and differ only by
        /// board; this one leads back only to Estimating.
        /// </summary>
        [Description("Additional Work Log")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Estimating)]
        AdditionalWorkLog,

        // Approval drawings
        [Description("Requested")]
        [JobBoardStatusCategory(JobBoardStatusCategory.ApprovalDrawings)]
        ApprovalDrawingsRequested,

        [Description("In Progress")]
        [JobBoardStatusCategory(JobBoardStatusCategory.ApprovalDrawings)]
        ApprovalDrawingsInProgress,

        [Description("Awaiting Customer Approval")]
        [JobBoardStatusCategory(JobBoardStatusCategory.ApprovalDrawings)]
        AwaitingCustomerApproval,

        [Description("Adjustments Requested")]
        [JobBoardStatusCategory(JobBoardStatusCategory.ApprovalDrawings)]
        AdjustmentsRequested,

        [Description("Awaiting Approval Confirmation")]
        [JobBoardStatusCategory(JobBoardStatusCategory.ApprovalDrawings)]
        AwaitingApprovalConformation,

        [Description("Confirmed")]
        [JobBoardStatusCategory(JobBoardStatusCategory.ApprovalDrawings)]
        Confirmed,

        /// <summary>
        /// Failed leads only back to ApprovalDrawingsRequested, so a rejected set of approval
        /// drawings restarts that board from its first status.
        /// </summary>
        [Description("Failed")]
        [JobBoardStatusCategory(JobBoardStatusCategory.ApprovalDrawings)]
        Failed,

        // Detailing
        [Description("Awaiting Assignment")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Detailing)]
        AwaitingDetailingAssignment,

        [Description("In Progress")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Detailing)]
        Detailing,

        [Description("Resolving QMS Issues")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Detailing)]
        ResolvingQMSIssues,

        [Description("Complete")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Detailing)]
        DetailingComplete,

        [Description("Awaiting Fab Order Placement")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Detailing)]
        AwaitingFabOrderPlacement,

        [Description("Additional Work Log")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Detailing)]
        AdditionalWorkLogDetailing,

        // Older workflow
        [Description("RFQ")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Initial)]
        RFQ,

        [Description("Bid Sent")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Initial)]
        BidSent,

        [Description("APOV Received")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Initial)]
        APOVReceived,

        /// <summary>
        /// InDesign, InDrafting and InDetailing each move into a mid-stage status of the current
        /// workflow (AwaitingEngineering, ApprovalDrawingsInProgress and Detailing), not into the
        /// first status of that stage.
        /// </summary>
        [Description("In Design")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Initial)]
        InDesign,

        /// <summary>
        /// Submittal has the same value as ApprovalDrawings, so a category check groups InDrafting
        /// with the approval drawings statuses, just as Shop groups InDetailing with Detailing.
        /// </summary>
        [Description("In Drafting")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Submittal)]
        InDrafting,

        [Description("In Detailing")]
        [JobBoardStatusCategory(JobBoardStatusCategory.Shop)]
        InDetailing
    }
}
