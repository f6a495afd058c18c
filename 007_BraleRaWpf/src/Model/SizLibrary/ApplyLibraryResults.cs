/*
 * Outcomes of applying a SIZ library to the job folder: which files to write after the read-only
 * check (and whether to go on at all), then which files were written, failed or skipped.
 */
namespace BraleRa.Wpf.Model.SizLibrary
{
    public record ReadOnlyFilesResult(
        List<SizLibraryFileModel> FilesToApply,
        List<string> ReadOnlyFileNames,
        bool RemoveReadOnlyFlags,
        bool ShouldContinue);

    public record ApplyFilesResult(
        List<string> AppliedFiles,
        List<string> FailedFiles,
        List<string> SkippedReadOnlyFiles);
}
