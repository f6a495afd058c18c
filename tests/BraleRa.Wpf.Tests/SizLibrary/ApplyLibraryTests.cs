/*
 * Tests of the Apply Library dialog over SizLibraryHost: libraries go into the portal replacement
 * through AddLibraryAsync, job copies are written straight into the temp job folder, and the
 * dialog is either driven by a script that JobControlViewModel's command opens, or resolved from
 * the container and stepped by hand. ApplyAsync has to register its script before it runs the
 * opener, then awaits DoneAsync so every check after it sees the finished apply. The checks cover
 * how each file is compared, which files are written, the library assigned to the job, the
 * appended log, and the confirmation for read-only files.
 */
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.ViewModels.SizLibrary;
using static BraleRa.Wpf.Tests.SizLibrary.SizLibraryHost;

namespace BraleRa.Wpf.Tests.SizLibrary;

public class ApplyLibraryTests
{
    /// <summary>Opens the Apply Library dialog as its opener does, picks the library and applies it.</summary>
    static async Task<JobControlViewModel> ApplyAsync(SizLibraryHost host, string libraryName, Action<OpenApplyLibraryViewModel>? check = null)
    {
        // The script is keyed by the view name the opener asks for, so it must be in place before
        // OpenApplyLibraryCommand runs.
        host.Dialogs.Host<OpenApplyLibraryViewModel>("OpenApplyLibraryView", async vm =>
        {
            // The library list loads after the dialog opens, and picking a library starts a second
            // load of its files; each wait for IsBusy to drop keeps the pick and the check from
            // reading a half-filled list.
            await Until(() => !vm.IsBusy);
            vm.SelectedLibrary = vm.SizLibraries.Single(l => l.Name == libraryName);
            await Until(() => !vm.IsBusy);
            // Runs after the files are loaded and before Apply, so it sees the computed statuses.
            check?.Invoke(vm);
            await ((IAsyncCommand)vm.ApplyCommand).ExecuteAsync(null);
        });
        var control = host.Container.Resolve<JobControlViewModel>();
        // Cast so the test can await the command instead of only starting it.
        await ((IAsyncCommand)control.OpenApplyLibraryCommand).ExecuteAsync(null);
        await host.Dialogs.DoneAsync();
        return control;
    }

    [Fact]
    public async Task Apply_WritesTheCheckedFiles_AssignsTheLibrary_AndAppendsTheLog()
    {
        await using var host = await StartAsync();
        // DS_NEW has no job copy (New), DS_OLD differs (Overwrite), and DS_SAME differs only in
        // line endings (Identical).
        var libraryId = await host.AddLibraryAsync("Plant L400",
            ("DS_NEW.SIZ", "new\r\n"), ("DS_OLD.SIZ", "library\r\n"), ("DS_SAME.SIZ", "same\r\nlines\r\n"));
        await host.AddLibraryAsync("Another", ("X.SIZ", "x"));
        File.WriteAllText(host.JobFile("DS_OLD.SIZ"), "job\r\n");
        File.WriteAllText(host.JobFile("DS_SAME.SIZ"), "same\nlines\n");
        // An existing log is kept; the apply appends to it.
        File.WriteAllText(host.JobFile("LibraryApplicationLog.md"), "earlier\n");

        var control = await ApplyAsync(host, "Plant L400", vm =>
        {
            // Libraries are listed by name, so "Another" comes before "Plant L400".
            Assert.Equal(["Another", "Plant L400"], vm.SizLibraries.Select(l => l.Name));
            Assert.Equal(["DS_NEW.SIZ New", "DS_OLD.SIZ Overwrite", "DS_SAME.SIZ Identical"], vm.LibraryFiles.Select(f => $"{f.FileName} {f.Status}"));
        });

        Assert.Equal("new\r\n", File.ReadAllText(host.JobFile("DS_NEW.SIZ")));
        Assert.Equal("library\r\n", File.ReadAllText(host.JobFile("DS_OLD.SIZ")));
        // The identical file is not written, so the job copy keeps its LF endings.
        Assert.Equal("same\nlines\n", File.ReadAllText(host.JobFile("DS_SAME.SIZ")));

        Assert.Equal(libraryId, control.AssignedLibrary?.LibraryId);
        // A freshly resolved panel must read the assignment back from the portal, which proves it
        // was stored and not only held in memory.
        var reopened = host.Container.Resolve<JobControlViewModel>(); // the panel loads the job's library from the portal
        await Until(() => reopened.AssignedLibrary != null);
        var assigned = reopened.AssignedLibrary!;
        Assert.Equal((libraryId, "Plant L400", host.UserId), (assigned.LibraryId, assigned.SizLibrary?.Name, assigned.AddedBy));

        var log = File.ReadAllLines(host.JobFile("LibraryApplicationLog.md"));
        // The entry at index 2 is skipped by the slices and not compared.
        Assert.Equal(["earlier", "# Library Applied: Plant L400"], log[..2]);
        // DS_SAME is missing from "Files Applied" because identical files are not written.
        Assert.Equal(["- User: tester", "- Full Apply: Yes", "", "## Files Applied:",
            "- DS_NEW.SIZ – New file created", "- DS_OLD.SIZ – Overwritten", "", "---", ""], log[3..]);
        // The toast lists the applied files, one per line.
        Assert.Contains(host.Notes, n => n.StartsWith("Applied files:\nDS_NEW.SIZ\nDS_OLD.SIZ"));
        Assert.Empty(host.Dialogs.Errors);
    }

    [Fact]
    public async Task Load_OvertakenByASecondPick_ShowsOnlyTheSecondLibrarysFiles()
    {
        await using var host = await StartAsync();
        await host.AddLibraryAsync("A", ("A1.SIZ", "a"), ("A2.SIZ", "a"));
        await host.AddLibraryAsync("B", ("B1.SIZ", "b"));
        var vm = host.Container.Resolve<OpenApplyLibraryViewModel>();
        vm.OnDialogOpened(new DialogParameters());
        await Until(() => !vm.IsBusy);

        vm.SelectedLibrary = vm.SizLibraries.Single(l => l.Name == "A");
        // B is picked before A's load has finished; the result must hold only B's files, so a late
        // answer for A may not overwrite them.
        vm.SelectedLibrary = vm.SizLibraries.Single(l => l.Name == "B");
        await Until(() => !vm.IsBusy);

        Assert.Equal(["B1.SIZ"], vm.LibraryFiles.Select(f => f.FileName));
    }

    [Theory]
    [InlineData(null, "a\r\nb\r\n", SizLibraryFilesStatus.New)]
    [InlineData("a\nb\n", "a\r\nb\r\n", SizLibraryFilesStatus.Identical)]      // line endings do not count
    [InlineData("\uFEFFa\rb\r", "a\r\nb\r\n", SizLibraryFilesStatus.Identical)] // nor a byte-order mark
    [InlineData("a\nb\n", "a\r\nc\r\n", SizLibraryFilesStatus.Overwrite)]
    [InlineData("a\nb", "a\nb\n", SizLibraryFilesStatus.Overwrite)]
    public async Task Load_ComparesEachLibraryFileWithTheJobFolder(string? inJobFolder, string inLibrary, SizLibraryFilesStatus expected)
    {
        await using var host = await StartAsync();
        await host.AddLibraryAsync("L", ("DS_1.SIZ", inLibrary));
        if (inJobFolder != null) File.WriteAllText(host.JobFile("DS_1.SIZ"), inJobFolder);

        var vm = host.Container.Resolve<OpenApplyLibraryViewModel>();
        vm.OnDialogOpened(new DialogParameters());
        await Until(() => !vm.IsBusy);
        vm.SelectedLibrary = vm.SizLibraries.Single();
        await Until(() => !vm.IsBusy);

        var file = Assert.Single(vm.LibraryFiles);
        // Identical files are offered unchecked and disabled; New and Overwrite files are checked
        // and enabled.
        var offered = expected != SizLibraryFilesStatus.Identical;
        Assert.Equal((expected, offered, offered), (file.Status, file.IsChecked, file.IsEnabled));
    }

    [Theory]
    [InlineData("Yes", "library\r\n", "- DS_RO.SIZ – Overwritten")]
    [InlineData("No", "job\r\n", "- DS_RO.SIZ – Skipped (read-only file)")]
    public async Task Apply_AsksBeforeOverwritingReadOnlyFiles_AndKeepsThemReadOnly(string press, string expectedContent, string expectedLogLine)
    {
        await using var host = await StartAsync();
        await host.AddLibraryAsync("L", ("DS_NEW.SIZ", "new\r\n"), ("DS_RO.SIZ", "library\r\n"));
        var readOnly = host.JobFile("DS_RO.SIZ");
        File.WriteAllText(readOnly, "job\r\n");
        File.SetAttributes(readOnly, FileAttributes.ReadOnly);
        // The answer to the read-only confirmation: "Yes" overwrites the file, "No" skips it.
        host.Dialogs.Press = press;

        await ApplyAsync(host, "L");

        // Exactly one confirmation, and it names the read-only file; the new file needs none.
        Assert.Contains("DS_RO.SIZ", Assert.Single(host.Dialogs.Confirms));
        Assert.Equal(expectedContent, File.ReadAllText(readOnly));
        // The ReadOnly attribute is still set after an overwrite.
        Assert.True(File.GetAttributes(readOnly).HasFlag(FileAttributes.ReadOnly));
        Assert.Equal("new\r\n", File.ReadAllText(host.JobFile("DS_NEW.SIZ")));
        Assert.Contains(expectedLogLine, File.ReadAllLines(host.JobFile("LibraryApplicationLog.md")));
        // A skipped file still leaves "Full Apply: Yes" in the log.
        Assert.Contains("- Full Apply: Yes", File.ReadAllLines(host.JobFile("LibraryApplicationLog.md")));
        Assert.Empty(host.Dialogs.Errors);
    }
}
