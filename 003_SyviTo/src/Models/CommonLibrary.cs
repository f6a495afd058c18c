namespace SyviTo.Models;

/// <summary>
/// A common library loaded into a job, keyed by name in JobCommit.LoadedLibraries.
/// </summary>
public class CommonLibrary
{
}
