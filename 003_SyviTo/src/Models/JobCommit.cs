/*
 * Snapshots a directory tree as a commit. InitialCommit walks every file beneath the given path,
 * including subdirectories, and stores each one under a key built from its path relative to that
 * root, together with its hash from Util.CalculateMd5OfFile. ParentId stays null for this first
 * commit.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SyviTo.Models;

public class JobCommit
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Title { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public DateTime DateTime { get; set; } = DateTime.UtcNow;
    public string Author { get; set; } = string.Empty;
    public Dictionary<string, File> Files { get; set; } = new Dictionary<string, File>();
    public Guid? ParentId { get; set; }
    public Dictionary<string, CommonLibrary> LoadedLibraries { get; set; } = new Dictionary<string, CommonLibrary>();

    public static JobCommit InitialCommit(string path, string author)
    {
        JobCommit commit = new()
        {
            Title = "Initial Commit",
            Description = $"Original path: {path}",
            Author = author
        };

        string[] files = Directory.GetFiles(Path.GetFullPath(path), "*", searchOption: SearchOption.AllDirectories);
        string fullDirectoryPath = Path.GetFullPath(path);
        foreach (var file in files)
        {
            string fileName = Path.GetFileName(file);
            // Cuts off the file name to leave the directory with its trailing separator, then
            // removes the root. For root /job and file /job/a/b.txt this gives /a/, and the key is
            // /a/b.txt. A file directly in the root gets /.
            string relativePath = file.Substring(0, file.Length - fileName.Length)
                                      .Replace(fullDirectoryPath, string.Empty);
            string key = Path.Combine(relativePath, fileName);
            string hash = Util.CalculateMd5OfFile(file);
            commit.Files.Add(key, new File { Name = fileName, RelativePath = relativePath, Hash = hash });
        }

        return commit;
    }
}
