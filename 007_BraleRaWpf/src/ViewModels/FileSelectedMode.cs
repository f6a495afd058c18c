/*
 * Names how files are selected: Random, AllApproved or AllDrawings.
 */
namespace BraleRa.Wpf.ViewModels
{
    public enum FileSelectedMode
    {
        Random,
        AllApproved,
        AllDrawings
    }
}
