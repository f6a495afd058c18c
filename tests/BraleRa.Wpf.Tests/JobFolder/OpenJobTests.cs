/*
 * Tests for what the program does once a job is open: backups, the job tab, shared files, the
 * find-job search, and parsing of a changed job file. Most tests first call OpenAsync, which seeds
 * the job on the portal and opens a local folder under "MBS" through IJobOpeningService. After
 * that, the services under test see an open job. Other tests leave no job open and check that
 * nothing happens, or stop the portal to check how errors are handled.
 */
using System.Text.Json.Nodes;
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Model.FileParser;
using BraleRa.Wpf.Services.FileParser;
using CaltaNia.Models;

namespace BraleRa.Wpf.Tests.JobFolder;

/// <summary>Jobs 6, 8-11 on an open job: backup, job tab, shared files, find job, watch and parse.</summary>
public class OpenJobTests
{
    private const string Name = "ABC1234_Smith Barn";

    /// <summary>Opens the local job folder (job on the portal, with a cloud folder unless told otherwise).</summary>
    private static async Task<(Guid JobId, string Path)> OpenAsync(Portal portal, bool withFolder = true, JsonObject? job = null)
    {
        // Extra fields given in job are stored on the portal job; Portal.AddJob also sets its
        // SoldType.
        var jobId = portal.AddJob("ABC", "ABC1234", more: job);
        if (withFolder)
        {
            portal.AddFolder(Name, jobId, null);
        }
        // Every opened job folder holds the same two files, DESCTRL.IN and SHIP.INI.
        var path = portal.LocalFolder("MBS", Name, ("DESCTRL.IN", "DESCTRL job file\n"), ("SHIP.INI", "[Ship]\n"));
        var result = await portal.Get<IJobOpeningService>().OpenJobFromLocalPathAsync(path);
        // Callers can rely on a successfully opened job.
        Assert.True(result.Success, result.ErrorMessage);
        return (jobId, path);
    }

    [Fact]
    public async Task Backup_CopiesTheTopLevelFilesToTheLocationTheSettingsName_NeverOverwriting()
    {
        await using var portal = await Portal.StartAsync();
        // With no cloud folder on the portal, the backup still works from the local folder alone.
        var (_, path) = await OpenAsync(portal, withFolder: false);
        // A subdirectory that the backup must skip: each copy is expected to hold only the two
        // top-level files.
        Directory.CreateDirectory(Path.Combine(path, "sub"));
        var location = Path.Combine(portal.Root, "backups");
        var settings = portal.Get<ISolrifenSettingService>();
        settings.Settings.BackupLocation = location;
        // The location is saved and then loaded again, so it passes through the settings file
        // under Root/settings.
        await settings.SaveAsync();
        settings.Load();
        var backup = portal.Get<IJobBackupService>();

        var first = await backup.BackupAsync("ABC1234", "Smith Barn");
        // A second backup of the same job must not reuse the first copy's directory. The test
        // expects two directories, each named with the folder name and a "-" suffix.
        var second = await backup.BackupAsync("ABC1234", "Smith Barn");

        Assert.Equal((BackupStatus.Success, BackupStatus.Success), (first.Item1, second.Item1));
        var copies = Directory.GetDirectories(location);
        Assert.Equal(2, copies.Length);
        Assert.All(copies, copy =>
        {
            Assert.StartsWith("ABC1234_Smith Barn-", Path.GetFileName(copy));
            Assert.Equal(["DESCTRL.IN", "SHIP.INI"], Directory.GetFileSystemEntries(copy).Select(Path.GetFileName).Order());
        });
    }

    [Fact]
    public async Task Backup_WithNoJobOpen_FailsAndCopiesNothing()
    {
        await using var portal = await Portal.StartAsync();
        var location = Path.Combine(portal.Root, "backups");
        // Only the in-memory setting is changed, and no job is open.
        portal.Get<ISolrifenSettingService>().Settings.BackupLocation = location;

        var (status, _) = await portal.Get<IJobBackupService>().BackupAsync("ABC1234", "Smith Barn");

        Assert.Equal(BackupStatus.Failed, status);
        // A failed backup must not even create the backup location.
        Assert.False(Directory.Exists(location));
    }

    [Fact]
    public async Task JobTab_LoadsTheJobInfoOfTheFolderAndSavesTheEdits()
    {
        await using var portal = await Portal.StartAsync();
        var (jobId, _) = await OpenAsync(portal, job: new JsonObject
        {
            ["Tags"] = "steel, barn", ["ImportantNotes"] = "call first", ["Info"] = new JsonObject { ["ProjectName"] = "Barn" },
        });
        var tab = portal.Get<JobViewModel>();

        await tab.GetDataAsync();
        // Loading the data must not mark the tab dirty.
        Assert.Equal(("Barn", "call first", false), (tab.ProjectName, tab.ImportantNotes, tab.IsDirty));
        // "steel, barn" is split at the comma and trimmed into two tags.
        Assert.Equal(["steel", "barn"], tab.Tags);

        // The spaces are dropped when the tag is added, so the saved string ends in "Roof".
        tab.NewTag = " Roof ";
        tab.AddTagCommand.Execute(null);
        tab.ProjectName = "Big Barn";
        Assert.True(tab.IsDirty);
        // The cast gives an awaitable Execute, so the save has finished before the checks below.
        await ((AsyncDelegateCommand)tab.SaveJobInfoCommand).Execute();

        Assert.False(tab.IsDirty);
        var job = portal.Store.FindJob(jobId)!.Job;
        // Saved tags are joined with "," and no spaces.
        Assert.Equal(("steel,barn,Roof", "Big Barn"), ((string?)job["Tags"], (string?)job["Info"]!["ProjectName"]));
    }

    [Fact]
    public async Task JobTab_SaveWhileServerDown_KeepsTheEditsPending()
    {
        await using var portal = await Portal.StartAsync();
        await OpenAsync(portal);
        var tab = portal.Get<JobViewModel>();
        await tab.GetDataAsync();
        // The data is loaded first and the portal stopped afterwards, so only the save fails.
        await portal.StopPortalAsync();

        tab.ProjectName = "Big Barn";
        await ((AsyncDelegateCommand)tab.SaveJobInfoCommand).Execute();

        // A failed save keeps the edits pending and shows one error dialog.
        Assert.True(tab.IsDirty);
        Assert.Equal(["Error occurred saving job info"], portal.Dialogs.Errors);
    }

    [Fact]
    public async Task SharedFiles_UploadsFilesOfTheJobAndListsThemBack()
    {
        await using var portal = await Portal.StartAsync();
        await OpenAsync(portal);
        var a = Path.Combine(portal.Root, "plan.pdf");
        var b = Path.Combine(portal.Root, "quote.pdf");
        File.WriteAllText(a, "plan");
        File.WriteAllText(b, "quote");

        var upload = portal.Get<SharedFilesViewModel>();
        await upload.UploadSharedFiles([a, b]);
        // The list is checked on the uploading view model and again on a view model that loads it
        // from the portal with GetDataAsync.
        var list = portal.Get<SharedFilesViewModel>();
        await list.GetDataAsync();

        Assert.Equal(["plan.pdf", "quote.pdf"], upload.SharedFiles!.Select(f => f.Name));
        Assert.Equal(["plan.pdf", "quote.pdf"], list.SharedFiles!.Select(f => f.Name));
        using var client = new HttpClient();
        // The second entry must be quote.pdf, and its Url must serve the uploaded content.
        Assert.Equal("quote", await client.GetStringAsync(list.SharedFiles![1].Url));
    }

    [Fact]
    public async Task SharedFiles_WithNoJobOpen_UploadNothing()
    {
        await using var portal = await Portal.StartAsync();
        var a = Path.Combine(portal.Root, "plan.pdf");
        File.WriteAllText(a, "plan");

        await portal.Get<SharedFilesViewModel>().UploadSharedFiles([a]);

        // With no job open, nothing reaches the portal's shared files.
        Assert.Empty(portal.Store.List("sharedfiles"));
    }

    [Theory]
    [InlineData(false, new[] { "PC1", "PC2" })]
    [InlineData(true, new string[0])]
    public async Task FindJob_ListsTheMachinesHoldingAMatchingJobFolder(bool serverDown, string[] machines)
    {
        await using var portal = await Portal.StartAsync(serverDown);
        // Scan records that the search reads from the portal store, one per machine and folder.
        portal.Store.Save("jobfolderscans", new JsonArray(
            new JsonObject { ["MachineName"] = "PC1", ["FolderName"] = Name, ["FolderPath"] = @"C:\MBS\" + Name, ["LastModified"] = DateTime.UtcNow },
            new JsonObject { ["MachineName"] = "PC2", ["FolderName"] = "ABC1234_Old", ["FolderPath"] = @"D:\Jobs\ABC1234_Old", ["LastModified"] = DateTime.UtcNow },
            new JsonObject { ["MachineName"] = "PC3", ["FolderName"] = "XYZ99_Other", ["FolderPath"] = @"C:\MBS\XYZ99_Other", ["LastModified"] = DateTime.UtcNow }));
        var find = portal.Get<FindJobViewModel>();

        find.SearchTerm = "1234";
        await ((AsyncDelegateCommand)find.SearchCommand).Execute();

        Assert.Equal(machines, find.SearchResults.Select(r => r.MachineName));
        Assert.Equal(serverDown ? 1 : 0, portal.Dialogs.Errors.Count);
    }

    [Fact]
    public async Task FindJob_SearchesForTheWholeTermWithAnAmpersand()
    {
        await using var portal = await Portal.StartAsync();
        portal.Store.Save("jobfolderscans", new JsonArray(
            new JsonObject { ["MachineName"] = "PC1", ["FolderName"] = "ABC1234_Smith & Sons", ["FolderPath"] = @"C:\MBS\ABC1234_Smith & Sons", ["LastModified"] = DateTime.UtcNow },
            new JsonObject { ["MachineName"] = "PC2", ["FolderName"] = "ABC1235_Smith Barn", ["FolderPath"] = @"C:\MBS\ABC1235_Smith Barn", ["LastModified"] = DateTime.UtcNow }));
        var find = portal.Get<FindJobViewModel>();

        // PC2's folder name also contains "Smith ". PC1 alone in the results shows that the search
        // used the text after the ampersand as well.
        find.SearchTerm = "Smith & Sons";
        await ((AsyncDelegateCommand)find.SearchCommand).Execute();

        Assert.Equal(["PC1"], find.SearchResults.Select(r => r.MachineName));
    }

    [Fact]
    public async Task Watcher_ParsesADesCtrlFileChangedInTheOpenJobFolder()
    {
        await using var portal = await Portal.StartAsync();
        var (_, path) = await OpenAsync(portal);
        // RunContinuationsAsynchronously keeps the awaiting test from running on the thread that
        // raises FileParsed.
        var parsed = new TaskCompletionSource<FileParseCompletedEventArgs<object>>(TaskCreationOptions.RunContinuationsAsynchronously);
        portal.Get<IFileChangeParsingService>().FileParsed += (_, e) =>
        {
            // Events for other files are ignored; only the DESCTRL.IN parse ends the wait.
            if (Path.GetFileName(e.FilePath) == "DESCTRL.IN") parsed.TrySetResult(e);
        };

        // The new content is section 9, with the two header rows "Build" over "Width" and one row
        // CL with 40.0. The check below reads that value as "Build Width".
        File.WriteAllText(Path.Combine(path, "DESCTRL.IN"), string.Join("\n",
            "DESCTRL job file", "", "*(  9) Section 9 :",
            "* Build               Build", "* Type                Width", "  CL                  40.0", "") + "\n");

        // The test fails with a timeout if no parse of DESCTRL.IN arrives within 20 seconds.
        var e = await parsed.Task.WaitAsync(TimeSpan.FromSeconds(20));
        Assert.Equal(Path.Combine(path, "DESCTRL.IN"), e.FilePath);
        // IsType also checks that the parsed data is a DesCtrlSummary before the value is read.
        Assert.Equal("40.0", Assert.IsType<DesCtrlSummary>(e.ParsedData).GetValue(9, "Build Width"));
    }
}
