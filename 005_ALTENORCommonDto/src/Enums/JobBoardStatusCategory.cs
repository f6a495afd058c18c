/*
 * The boards a job board status belongs to. Estimating, ApprovalDrawings and Detailing are the
 * three boards of the current workflow; Overview names the view over all of them. The client also
 * calls the boards by other names: Approval (the approval drawings board) and, for the older
 * statuses, Initial, Submittal and Shop (the estimating, approval drawings and detailing boards).
 * These are the same values, declared last so that a value prints as its board's own name.
 */
namespace ALTENOR.Common.Enums
{
    public enum JobBoardStatusCategory
    {
        None,
        Estimating,
        ApprovalDrawings,
        Detailing,
        Overview,
        Approval = ApprovalDrawings,
        Initial = Estimating,
        Submittal = ApprovalDrawings,
        Shop = Detailing
    }
}
