/*
 * The boards a job board status belongs to. Estimating, ApprovalDrawings and Detailing are the
 * three boards of the current workflow; Initial, Submittal and Shop are the boards of the older
 * statuses (sales, drafting and detailing); Approval and Overview name board views.
 */
namespace ALTENOR.Common.Enums
{
    public enum JobBoardStatusCategory
    {
        None,
        Estimating,
        ApprovalDrawings,
        Detailing,
        Approval,
        Overview,
        Initial,
        Submittal,
        Shop
    }
}
