/*
 * Tests for opening jobs: restoring an unfinished job, opening one from the portal by folder id or
 * name, uploading a local folder, and splitting a folder name into its parts. Each test starts a
 * Portal, which runs the portal server, joins the program's services and signs in as Portal.User.
 * It then seeds jobs, cloud folders and local files, calls IJobOpeningService, and checks the
 * result against the job data, the settings and the portal's store. Failure cases also check that
 * nothing was downloaded or loaded.
 */
using ALTENOR.Common.Helpers;
using BraleRa.Wpf.Infrastructure;

namespace BraleRa.Wpf.Tests.JobFolder;

/// <summary>Jobs 1-3: restore an unfinished job, open a job from the portal, upload a local job folder.</summary>
public class JobOpeningTests
{
    /// <summary>
    /// A folder name made of dealer code "ABC", job number "ABC1234" and customer "Smith Barn", as
    /// the last test shows.
    /// </summary>
    private const string Name = "ABC1234_Smith Barn";
    private const string DesCtrl = "DESCTRL job file\n";

    [Fact]
    public async Task Restore_OpensTheFolderLeftUnderTheSoldRootAndSyncsIt()
    {
        await using var portal = await Portal.StartAsync();
        var jobId = portal.AddJob("ABC", "ABC1234", SoldType.Sold);
        // The cloud folder is already owned by the signed-in user, so the restore does not meet
        // another user's lock.
        var folderId = portal.AddFolder(Name, jobId, portal.UserId(Portal.User));
        // Portal made the test's Root the working directory, so this relative sold root is created
        // under Root.
        portal.LocalFolder(Constants.RaldemexSold, Name, ("DESCTRL.IN", DesCtrl));

        var result = await portal.Get<IJobOpeningService>().RestoreJobFromStateAsync(Name, SoldType.Sold);

        Assert.True(result.Success, result.ErrorMessage);
        Assert.Equal(jobId, result.JobLogicalId);
        Assert.Equal(folderId.ToString(), portal.JobData.Data.FolderId);
        var current = portal.Get<ISolrifenSettingService>().Settings.CurrentJobFolder!;
        Assert.Equal((Name, folderId, SoldType.Sold), (current.Name, current.FolderId, current.SoldType));
        Assert.Equal(["DESCTRL.IN"], portal.ServerFiles(folderId)); // the sync uploaded the unfinished work
    }

    [Fact]
    public async Task OpenFromPortal_WhileAnotherJobIsOpen_LoadsTheNewJob()
    {
        await using var portal = await Portal.StartAsync();
        var firstFolder = portal.AddFolder(Name, portal.AddJob("ABC", "ABC1234", SoldType.Sold), null, ("DESCTRL.IN", DesCtrl));
        var secondId = portal.AddJob("ABC", "ABC5678", SoldType.Sold);
        var secondFolder = portal.AddFolder("ABC5678_Jones Shed", secondId, null, ("DESCTRL.IN", DesCtrl));
        var opening = portal.Get<IJobOpeningService>();
        // The first open must succeed, so the second open runs while a job is already loaded.
        Assert.True((await opening.OpenJobByFolderIdAsync(firstFolder)).Success);

        var result = await opening.OpenJobByFolderIdAsync(secondFolder);

        Assert.True(result.Success, result.ErrorMessage);
        Assert.Equal((secondId, secondFolder.ToString()), (result.JobLogicalId, portal.JobData.Data.FolderId));
    }

    [Theory]
    [InlineData(false)] // Open Job / job board: by folder id
    [InlineData(true)]  // Open Recent: by folder name
    public async Task OpenFromPortal_DownloadsTheFolderAndLoadsTheJob(bool byName)
    {
        await using var portal = await Portal.StartAsync();
        var jobId = portal.AddJob("ABC", "ABC1234", SoldType.Sold);
        // AddFolder gives each file entry a fixed ModifiedOn, which the check on the downloaded
        // file's write time expects back.
        var folderId = portal.AddFolder(Name, jobId, null, ("DESCTRL.IN", DesCtrl));
        var opening = portal.Get<IJobOpeningService>();

        var result = byName ? await opening.OpenJobByNameAsync(Name) : await opening.OpenJobByFolderIdAsync(folderId);

        Assert.True(result.Success, result.ErrorMessage);
        // Root resolves against the working directory, the same way LocalFolder does.
        var local = Path.Combine(Root(Constants.RaldemexSold), Name);
        Assert.Equal(local, result.LocalPath);
        Assert.Equal(["DESCTRL.IN"], Directory.GetFiles(local).Select(Path.GetFileName));
        Assert.Equal(DesCtrl, File.ReadAllText(Path.Combine(local, "DESCTRL.IN")));
        Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc), File.GetLastWriteTimeUtc(Path.Combine(local, "DESCTRL.IN")));
        Assert.Equal(("ABC1234", "Smith Barn", folderId.ToString()), (portal.JobData.Data.JobNumber, portal.JobData.Data.CustomerName, portal.JobData.Data.FolderId));
        var settings = portal.Get<ISolrifenSettingService>().Settings;
        Assert.Equal(Name, settings.RecentlyUsedFolders[0]);
        Assert.Equal(SoldType.Sold, settings.CurrentJobFolder!.SoldType);
        Assert.Equal(portal.UserId(Portal.User).ToString(), (string?)portal.Store.Folder(folderId)!["OwnedBy"]); // the sync took the lock
    }

    public enum OpenFailure { OwnedByAnother, NotOnServer, ServerDown, RestoredFolderGone }

    [Theory]
    [InlineData(OpenFailure.OwnedByAnother, "owned by another user")]
    [InlineData(OpenFailure.NotOnServer, "was not found on the server")]
    [InlineData(OpenFailure.ServerDown, "")]
    [InlineData(OpenFailure.RestoredFolderGone, "")]
    public async Task Open_FailsWithoutDownloadingOrLoading(OpenFailure failure, string message)
    {
        // With serverDown, the portal stops after sign-in, so every request from the open is
        // refused.
        await using var portal = await Portal.StartAsync(serverDown: failure == OpenFailure.ServerDown);
        var jobId = portal.AddJob("ABC", "ABC1234", SoldType.Sold);
        // Only the OwnedByAnother case locks the folder, and it locks it to the other user.
        var folderId = portal.AddFolder(Name, jobId, failure == OpenFailure.OwnedByAnother ? portal.UserId(Portal.OtherUser) : null, ("DESCTRL.IN", DesCtrl));
        var opening = portal.Get<IJobOpeningService>();

        // NotOnServer asks for a new Guid that no folder has. RestoredFolderGone restores a name
        // with no local folder under the sold root. The remaining cases open the real folder.
        var result = failure switch
        {
            OpenFailure.NotOnServer => await opening.OpenJobByFolderIdAsync(Guid.NewGuid()),
            OpenFailure.RestoredFolderGone => await opening.RestoreJobFromStateAsync(Name, SoldType.Sold),
            _ => await opening.OpenJobByFolderIdAsync(folderId),
        };

        Assert.False(result.Success);
        Assert.Contains(message, result.ErrorMessage);
        // No local copy of the job folder may exist after a failure.
        Assert.False(Directory.Exists(Path.Combine(Root(Constants.RaldemexSold), Name)));
        Assert.Null(portal.JobData.Data);
        Assert.Null(portal.Get<ISolrifenSettingService>().Settings.CurrentJobFolder);
    }

    [Fact]
    public async Task Upload_CreatesTheFolderOfTheJobNamedByTheFolderAndSyncsItsFiles()
    {
        await using var portal = await Portal.StartAsync();
        // The job keeps the default NotSold, which the upload must carry into the settings.
        var jobId = portal.AddJob("ABC", "ABC1234");
        // The folder sits under "MBS", not under a sold root, and no cloud folder exists yet.
        var path = portal.LocalFolder("MBS", Name, ("DESCTRL.IN", DesCtrl), ("BOM.OUT", "bom"));

        var result = await portal.Get<IJobOpeningService>().UploadAndOpenJobAsync(path);

        Assert.True(result.Success, result.ErrorMessage);
        // The upload must create exactly one cloud folder, and it must belong to the job whose
        // number the folder name gives.
        var folder = Assert.Single(portal.Store.Folders());
        Assert.Equal((Name, jobId.ToString()), ((string?)folder["Name"], (string?)folder["JobLogicalId"]));
        Assert.Equal((string?)folder["Id"], portal.JobData.Data.FolderId);
        // ServerFiles sorts the names, so BOM.OUT comes first.
        Assert.Equal(["BOM.OUT", "DESCTRL.IN"], portal.ServerFiles(Guid.Parse(portal.JobData.Data.FolderId)));
        Assert.Equal(SoldType.NotSold, portal.Get<ISolrifenSettingService>().Settings.CurrentJobFolder!.SoldType);
    }

    public enum UploadFailure { AlreadyUploaded, NoSuchJob, ServerDown }

    [Theory]
    [InlineData(UploadFailure.AlreadyUploaded, Name, "already uploaded. Must use Open Job instead.")]
    [InlineData(UploadFailure.NoSuchJob, "XYZ999_Smith", "Could not find job XYZ999 on server.")]
    [InlineData(UploadFailure.ServerDown, Name, "")]
    public async Task Upload_IsRefusedAndLeavesNoJobOpen(UploadFailure failure, string folderName, string message)
    {
        await using var portal = await Portal.StartAsync(serverDown: failure == UploadFailure.ServerDown);
        var jobId = portal.AddJob("ABC", "ABC1234");
        if (failure == UploadFailure.AlreadyUploaded)
        {
            // A cloud folder with the same name already exists for the job, so the upload must be
            // refused.
            portal.AddFolder(Name, jobId, null);
        }
        var path = portal.LocalFolder("MBS", folderName, ("DESCTRL.IN", DesCtrl));

        var result = await portal.Get<IJobOpeningService>().UploadAndOpenJobAsync(path);

        Assert.False(result.Success);
        Assert.Contains(message, result.ErrorMessage);
        // Only the AlreadyUploaded case has a folder, the one seeded above; no case may add one.
        Assert.Equal(failure == UploadFailure.AlreadyUploaded ? 1 : 0, portal.Store.Folders().Count());
        Assert.Null(portal.JobData.Data);
    }

    [Theory]
    [InlineData("ABC1234_Smith Barn", "ABC", "ABC1234", "Smith Barn")]
    [InlineData("1234_Smith", JobFolderHelper.DefaultDealerCode, "1234", "Smith")]
    [InlineData("ABC1234", "ABC", "ABC1234", "")]
    [InlineData("Smith Barn", "", "", "")]
    public void FolderName_GivesDealerCodeJobNumberAndCustomer(string folderName, string dealerCode, string jobNumber, string customer)
    {
        Assert.Equal((dealerCode, jobNumber, customer), JobFolderHelper.Parse(folderName));
    }

    /// <summary>
    /// Expands a root relative to the test's working directory into the full path the service
    /// reports.
    /// </summary>
    private static string Root(string root) => Path.GetFullPath(root);
}
