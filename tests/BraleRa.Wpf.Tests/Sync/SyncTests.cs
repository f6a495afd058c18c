using ALTENOR.Common.Infrastructure;
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Exceptions;
using Microsoft.Extensions.Logging.Abstractions;

namespace BraleRa.Wpf.Tests.Sync;

public class SyncDecisionTests
{
    static readonly DateTime ServerTime = new(2024, 5, 6, 10, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// The server file (when there) has hash "S" and ModifiedOn 10:00; the local entry (when there)
    /// remembers serverMd5 from the last sync, has hash localMd5 on disk and was written
    /// localMinutes after 10:00.
    /// </summary>
    [Theory]
    [InlineData(true, false, null, null, 0, "download")]   // only on the server
    [InlineData(false, true, null, "L", 0, "upload")]      // only here
    [InlineData(true, true, "S", "S", 30, "none")]         // same on both sides, whatever the times
    [InlineData(true, true, "S", "L", 30, "upload")]       // edited here after the server's copy
    [InlineData(true, true, "S", "L", 0, "download")]      // edited here, same time as the server: server wins
    [InlineData(true, true, "OLD", "S", 30, "upload")]     // server copy moved since the last sync, local newer
    [InlineData(true, true, "OLD", "OLD", 0, "download")]  // server copy moved, same time: server wins
    public async Task DecideSyncActions_follows_hashes_then_times(bool onServer, bool onLocal, string? serverMd5, string? localMd5,
        int localMinutes, string expected)
    {
        await using var rig = new SyncRig();
        rig.JoinServices();
        rig.JoinSync();
        var server = new Dictionary<string, FileDto>(StringComparer.OrdinalIgnoreCase);
        var local = new Dictionary<string, FileModel>(StringComparer.OrdinalIgnoreCase);
        if (onServer)
            server["DESCTRL.IN"] = new FileDto(Guid.NewGuid(), "DESCTRL.IN", ServerTime, Guid.NewGuid(), "Unknown", null, null, null, null, "S", null, null, false);
        if (onLocal)
            local["desctrl.in"] = new FileModel { Name = "desctrl.in", ServerMd5 = serverMd5 ?? "", LocalMd5 = localMd5!, LocalModifiedOn = ServerTime.AddMinutes(localMinutes) };
        List<FileModel> toUpload = [];
        List<FileDto> toDownload = [];

        rig.Sync.DecideSyncActions(server, local, toUpload, toDownload);

        Assert.Equal(expected, (toUpload.Count, toDownload.Count) switch
        {
            (1, 0) => "upload",
            (0, 1) => "download",
            (0, 0) => "none",
            _ => "both",
        });
    }
}

public class SyncPortalTests
{
    /// <summary>
    /// Opening the job syncs it: the folder is locked for the user, the local edit and the
    /// local-only file go up, the newer server copy and the server-only drawing come down (with the
    /// server's time), files off the whitelist stay local; a second sync moves nothing.
    /// </summary>
    [Fact]
    public async Task Opening_a_job_syncs_both_ways_and_a_second_sync_moves_nothing()
    {
        await using var rig = new SyncRig();
        var recent = DateTime.UtcNow.AddHours(-1);
        rig.AddServerFile("DESCTRL.IN", "server desctrl", SyncRig.OldTime);
        rig.AddServerFile("BOM.OUT", "server bom v2", recent);
        rig.AddServerFile("A1.dxf", "drawing", recent);
        rig.AddServerFile("server-notes.docx", "not synced either", recent);
        var desctrl = rig.AddLocalFile("DESCTRL.IN", "local desctrl edit", DateTime.UtcNow);
        var bom = rig.AddLocalFile("BOM.OUT", "bom v1", SyncRig.OldTime);
        var ship = rig.AddLocalFile("SHIP.INI", "ship", DateTime.UtcNow);
        rig.AddLocalFile("notes.docx", "not synced", DateTime.UtcNow);
        FileHelper.SetFileReadOnlyAttribute(ship, true);
        await rig.StartAsync();

        await rig.JobData.OpenJobAsync(rig.JobFolder);

        var folder = await rig.ServerFolderAsync();
        Assert.Equal(rig.UserId, folder.OwnedBy);
        Assert.True(rig.Sync.IsLocked);
        Assert.Equal(["A1.dxf", "BOM.OUT", "DESCTRL.IN", "server-notes.docx", "SHIP.INI"], folder.Files.Select(f => f.Name).Order());
        Assert.False(File.Exists(Path.Combine(rig.JobFolder, "server-notes.docx")));
        var byName = folder.Files.ToDictionary(f => f.Name);
        Assert.Equal(FileHelper.CalculateMd5OfFile(desctrl), byName["DESCTRL.IN"].Md5);
        Assert.Equal("local desctrl edit", rig.ServerContent(byName["DESCTRL.IN"]));
        Assert.Equal(FileHelper.CalculateMd5OfFile(ship), byName["SHIP.INI"].Md5);
        Assert.Equal("server bom v2", File.ReadAllText(bom));
        Assert.Equal(byName["BOM.OUT"].ModifiedOn, File.GetLastWriteTimeUtc(bom), TimeSpan.FromMilliseconds(1));
        Assert.Equal("drawing", File.ReadAllText(Path.Combine(rig.JobFolder, "A1.dxf")));
        Assert.All(rig.Sync.Files, f => Assert.Equal(byName[f.Name].Id, f.Id));
        Assert.True(rig.Sync.Files.Single(f => f.Name == "SHIP.INI").IsReadOnly);
        Assert.Equal("https://sheets.local/asm", rig.JobData.Data!.SheetsAsmUrl);
        Assert.NotNull(rig.Sync.LastSynchronizedOn);

        // The Sync tab's command
        await rig.Sync.PerformSyncAsync(false);

        var again = await rig.ServerFolderAsync();
        Assert.Equal(folder.Files.Select(f => (f.Name, f.Md5, f.ModifiedOn)).Order(), again.Files.Select(f => (f.Name, f.Md5, f.ModifiedOn)).Order());
        Assert.Empty(rig.Dialogs.Errors);
    }

    /// <summary>Approve, then check in: each change goes to the portal as a FilePatchDto on a clone, and
    /// the answer is mapped back onto the listed file; check-in's nulls clear the review.</summary>
    [Fact]
    public async Task File_review_changes_are_patched_and_mapped_back()
    {
        await using var rig = new SyncRig();
        rig.AddServerFile("A1.dxf", "drawing", SyncRig.OldTime);
        await rig.StartAsync();
        await rig.JobData.OpenJobAsync(rig.JobFolder);
        var file = Assert.Single(rig.Sync.Files);

        // as SynchronizationViewModel.ApproveAsync and ExecuteFileCommandAsync do
        var clone = file.Clone();
        clone.Status = "Approved";
        clone.ReviewedOn = DateTime.UtcNow;
        clone.ReviewedBy = AuthService.Instance.Session!.UserLogicalId;
        var approved = await rig.Sync.SyncFile(clone);
        Assert.Equal("Unknown", file.Status);
        rig.Mapper.Map(approved, file);
        Assert.Equal(("Approved", rig.UserId), (file.Status, file.ReviewedBy));

        // as CheckInAsync
        clone = file.Clone();
        clone.CheckedOutBy = null;
        clone.Status = "Awaiting Review";
        clone.ReviewedOn = null;
        clone.ReviewedBy = null;
        await rig.Sync.SyncFile(clone);

        var onServer = Assert.Single((await rig.ServerFolderAsync()).Files);
        Assert.Equal(("Awaiting Review", null, null), (onServer.Status, onServer.ReviewedBy, onServer.ReviewedOn));
    }

    /// <summary>
    /// Relinquish: after the backup, the folder moves to the hidden location, the sync there
    /// uploads the last edit, the lock is released and the job closes.
    /// </summary>
    [Fact]
    public async Task Relinquishing_backs_up_moves_syncs_from_the_hidden_folder_unlocks_and_closes()
    {
        await using var rig = new SyncRig();
        rig.AddServerFile("DESCTRL.IN", "v1", SyncRig.OldTime);
        rig.AddLocalFile("DESCTRL.IN", "v1", SyncRig.OldTime);
        await rig.StartAsync();
        await rig.JobData.OpenJobAsync(rig.JobFolder);
        rig.AddLocalFile("DESCTRL.IN", "v2", DateTime.UtcNow);
        var workingDirectory = Environment.CurrentDirectory;
        // The hidden location is C:\MBS\.solrifen\<job folder>; here that name is relative, so it lies under Root.
        Environment.CurrentDirectory = rig.Root;
        try
        {
            var (status, _) = await new JobBackupService(rig.JobData, rig.Settings, NullLogger<JobBackupService>.Instance).BackupAsync("ABC1234", "Smith");
            Assert.Equal(BackupStatus.Success, status);

            // as MainViewModel.ResolveOwnershipDialogResultAsync(relinquishOwnership: true)
            var original = rig.JobData.FolderPath!;
            var hidden = Path.Combine(@"C:\MBS\.solrifen", Path.GetFileName(original));
            Assert.True(await new FolderMoveService(rig.Notifications, rig.Dialogs, NullLogger<FolderMoveService>.Instance).MoveFolderAsync(original, hidden));
            await rig.Sync.PerformSyncAsync(useHiddenFolder: true);
            Assert.True(await rig.Sync.UnlockFolderAsync());
            await rig.JobData.CloseAsync();

            var folder = await rig.ServerFolderAsync();
            Assert.Null(folder.OwnedBy);
            Assert.Equal("v2", rig.ServerContent(Assert.Single(folder.Files)));
            Assert.False(Directory.Exists(original));
            Assert.Equal("v2", File.ReadAllText(Path.Combine(hidden, "DESCTRL.IN")));
            var backup = Assert.Single(Directory.GetDirectories(rig.Settings.Settings.BackupLocation, "ABC1234_Smith-*"));
            Assert.Equal("v2", File.ReadAllText(Path.Combine(backup, "DESCTRL.IN")));
            Assert.Null(rig.Settings.Settings.CurrentJobFolder);
            Assert.Empty(rig.Sync.Files);
            Assert.False(rig.Sync.IsLocked);
        }
        finally
        {
            Environment.CurrentDirectory = workingDirectory;
        }
    }

    [Fact]
    public async Task A_folder_owned_by_another_user_is_not_synced()
    {
        await using var rig = new SyncRig();
        rig.AddServerFile("A1.dxf", "drawing", SyncRig.OldTime);
        rig.AddLocalFile("SHIP.INI", "ship", DateTime.UtcNow);
        await rig.StartAsync(ownedBy: rig.OtherUserId);

        await rig.JobData.OpenJobAsync(rig.JobFolder);

        Assert.Contains("Unable to lock folder, please contact support.", rig.Dialogs.Errors);
        var folder = await rig.ServerFolderAsync();
        Assert.Equal(rig.OtherUserId, folder.OwnedBy);
        Assert.Equal("A1.dxf", Assert.Single(folder.Files).Name);
        Assert.False(File.Exists(Path.Combine(rig.JobFolder, "A1.dxf")));
        Assert.False(rig.Sync.IsLocked);
    }

    public enum Trouble { ServerDown, ServerGoneAfterLock, OneFileRefused }

    /// <summary>
    /// The open job's first sync with a local edit and a new local file, when the portal is down, goes
    /// down once the folder is locked, or cannot store one of the files.
    /// </summary>
    [Theory]
    [InlineData(Trouble.ServerDown, typeof(HttpRequestException))]
    [InlineData(Trouble.ServerGoneAfterLock, typeof(UploadServiceUnavailableException))]
    [InlineData(Trouble.OneFileRefused, typeof(UploadPartialFailureException))]
    public async Task Sync_failures_surface_as_the_exceptions_the_callers_catch(Trouble trouble, Type expected)
    {
        await using var rig = new SyncRig();
        var desctrlId = rig.AddServerFile("DESCTRL.IN", "v1", SyncRig.OldTime);
        rig.AddLocalFile("DESCTRL.IN", "v2", DateTime.UtcNow);
        rig.AddLocalFile("SHIP.INI", "ship", DateTime.UtcNow);
        await rig.StartAsync(joinSync: false);
        await rig.JobData.OpenJobAsync(rig.JobFolder);
        rig.JoinSync();
        switch (trouble)
        {
            case Trouble.ServerDown:
                await rig.StopPortalAsync();
                break;
            case Trouble.ServerGoneAfterLock:
                rig.Notifications.LiveToasts.CollectionChanged += (_, _) =>
                {
                    if (rig.Notifications.LiveToasts.Any(t => t.Message.StartsWith("Folder owned by")))
                        rig.StopPortalAsync().GetAwaiter().GetResult();
                };
                break;
            case Trouble.OneFileRefused:
                // the portal's storage place of DESCTRL.IN's content is taken by a folder
                var content = Path.Combine(rig.DataFolder, "folders", rig.FolderId.ToString(), desctrlId.ToString());
                File.Delete(content);
                Directory.CreateDirectory(content);
                break;
        }

        var ex = await Assert.ThrowsAnyAsync<Exception>(() => rig.Sync.PerformSyncAsync(false));

        Assert.IsType(expected, ex);
        if (ex is UploadPartialFailureException partial)
        {
            Assert.StartsWith("1 file(s) failed to upload: DESCTRL.IN", partial.Message);
            Assert.Contains("SHIP.INI", (await rig.ServerFolderAsync()).Files.Select(f => f.Name));
        }
    }
}
