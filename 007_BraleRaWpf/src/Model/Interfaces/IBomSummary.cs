/*
 * Reports a job directory and whether the summary's file exists.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IBomSummary
    {
        bool FileExists();

        string JobDirectory { get; }
    }
}
