/*
 * Tests JobFolder.CreateFromPath, which scans a job folder and its subfolders into a single commit
 * by the given author. Each file is recorded with its name, its folder relative to the root and an
 * MD5 hash. The second test shows that a relative root path produces the same file keys.
 */
using SyviTo;
using SyviTo.Models;
using File = System.IO.File;

namespace SyviTo.Tests;

public class JobFolderTests
{
    [Fact]
    public void CreateFromPath_RecordsEachFileWithItsRelativePathAndHash()
    {
        string root = Directory.CreateTempSubdirectory("ABC12345_Shop").FullName;
        Directory.CreateDirectory(Path.Combine(root, "DWG"));
        File.WriteAllText(Path.Combine(root, "DESCTRL.IN"), "abc");
        File.WriteAllText(Path.Combine(root, "DWG", "A1.dxf"), "drawing");

        var job = JobFolder.CreateFromPath(root, "tester", "ABC", "ABC12345");

        var commit = Assert.Single(job.Commits.Values);
        Assert.Equal("tester", commit.Author);
        Assert.Equal(2, commit.Files.Count);
        var drawing = commit.Files.Values.Single(f => f.Name == "A1.dxf");
        // RelativePath is the subfolder with a separator on both sides.
        Assert.Equal(Path.DirectorySeparatorChar + "DWG" + Path.DirectorySeparatorChar, drawing.RelativePath);
        Assert.Equal(Util.CalculateMd5OfFile(Path.Combine(root, "DWG", "A1.dxf")), drawing.Hash);
        // The fixed expected string pins the hash format for the known three-byte content "abc".
        Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", commit.Files.Values.Single(f => f.Name == "DESCTRL.IN").Hash);
    }

    [Fact]
    public void CreateFromPath_GivenARelativePath_KeysFilesRelativeToTheFolder()
    {
        string root = Directory.CreateTempSubdirectory("ABC12345_Shop").FullName;
        Directory.CreateDirectory(Path.Combine(root, "DWG"));
        File.WriteAllText(Path.Combine(root, "DWG", "A1.dxf"), "drawing");
        string sep = Path.DirectorySeparatorChar.ToString();

        // The root is passed relative to the current directory, not as a full path.
        var job = JobFolder.CreateFromPath(Path.GetRelativePath(Environment.CurrentDirectory, root), "tester", "ABC", "ABC12345");

        var (key, drawing) = Assert.Single(Assert.Single(job.Commits.Values).Files);
        // The Files key is RelativePath followed by the file name.
        Assert.Equal((sep + "DWG" + sep + "A1.dxf", sep + "DWG" + sep), (key, drawing.RelativePath));
    }
}
