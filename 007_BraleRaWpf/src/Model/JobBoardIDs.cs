/*
 * Names for three job boards: the parameter values Estimating, Detailing and ApprovalDrawings, and
 * board identifiers formed by appending Board to each.
 */
namespace BraleRa.Wpf.Model
{
    public static class JobBoardIDs
    {
        public const string EstimatingParameter = "Estimating";
        public const string DetailingParameter = "Detailing";
        public const string ApprovalDrawingsParameter = "ApprovalDrawings";

        public const string EstimatingBoard = "EstimatingBoard";
        public const string DetailingBoard = "DetailingBoard";
        public const string ApprovalDrawingsBoard = "ApprovalDrawingsBoard";
    }
}
