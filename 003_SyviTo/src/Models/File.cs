namespace SyviTo.Models;

/// <summary>
/// One file recorded in a commit: its name, its folder relative to the job folder and its MD5 hash.
/// </summary>
public class File
{
    public string Name { get; set; } = string.Empty;
    public string RelativePath { get; set; } = string.Empty;
    public string Hash { get; set; } = string.Empty;
}
