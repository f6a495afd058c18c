using System.Text.Json.Nodes;
using AutoMapper;

namespace BraleRa.Wpf.Tests.Sync;

/// <summary>
/// The Sync services joined as App.xaml.cs registers them, over a portal replacement whose data
/// folder holds one job (ABC1234), its cloud folder and one user; the local job folder is
/// &lt;Root&gt;/jobs/ABC1234_Smith.
/// </summary>
internal sealed class SyncRig() : ProgramRig("sync")
{
    public static readonly DateTime OldTime = new(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);

    public string JobFolder => Path.Combine(Root, "jobs", "ABC1234_Smith");
    public Guid UserId { get; } = Guid.NewGuid();
    public Guid OtherUserId { get; } = Guid.NewGuid();
    public Guid JobId { get; } = Guid.NewGuid();
    public Guid FolderId { get; } = Guid.NewGuid();

    /// <summary>Kept once resolved: a test's toast handler may still run after the rig is disposed.</summary>
    public INotificationService Notifications => _notifications ??= Get<INotificationService>();
    public IMapper Mapper => Get<IMapper>();
    public ISolrifenSettingService Settings => Get<ISolrifenSettingService>();
    public JobFolderSyncService Sync { get; private set; } = null!;

    private readonly List<JsonObject> _serverFiles = [];
    private INotificationService? _notifications;

    /// <summary>Puts a file into the cloud folder (content and metadata), as the portal keeps it.</summary>
    public Guid AddServerFile(string name, string content, DateTime modifiedOn)
    {
        var file = ServerFile(FolderId, name, content, modifiedOn, OtherUserId);
        _serverFiles.Add(file);
        return (Guid)file["Id"]!;
    }

    public string AddLocalFile(string name, string content, DateTime lastWriteUtc)
    {
        var path = Path.Combine(JobFolder, name);
        Directory.CreateDirectory(JobFolder);
        File.WriteAllText(path, content);
        File.SetLastWriteTimeUtc(path, lastWriteUtc);
        return path;
    }

    /// <summary>Writes the portal's data, starts it, joins the services and signs the user in.</summary>
    public async Task StartAsync(Guid? ownedBy = null, bool joinSync = true)
    {
        Directory.CreateDirectory(JobFolder);
        AddUsers(new PortalUser("ann", "Ann Drafter", UserId));
        AddJob("ABC", "ABC1234", new() { ["JobLogicalId"] = JobId });
        SaveFolder(FolderId, "ABC1234_Smith", JobId, ownedBy, _serverFiles, new()
        {
            ["CreatedOn"] = OldTime, ["LastModifiedOn"] = OldTime, ["LastModifiedBy"] = OtherUserId, ["AssemblyUrl"] = "https://sheets.local/asm",
        });
        await StartPortalAsync();

        JoinServices();
        Settings.Settings.BackupLocation = Path.Combine(Root, "backups");
        await SignInAsync("ann", "ABC");
        if (joinSync)
            JoinSync();
    }

    /// <summary>The sync service subscribes to the job data, so every job opened after this syncs.</summary>
    public void JoinSync() => Sync = (JobFolderSyncService)Get<IJobFolderSyncService>();

    /// <summary>The cloud folder as the portal answers it now.</summary>
    public Task<FolderDto> ServerFolderAsync() => Http.GetAsync<FolderDto>($"folder/{FolderId}");

    public string ServerContent(FileDto file) => File.ReadAllText(Store.FileContentPath(FolderId, file.Id));
}
