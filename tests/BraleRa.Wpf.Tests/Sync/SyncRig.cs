using System.Reflection;
using System.Text.Json.Nodes;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Helpers;
using ALTENOR.Common.Infrastructure;
using ALTENOR.Common.Services;
using AutoMapper;
using BraleRa.Wpf.Helper;
using BraleRa.Wpf.ViewModels;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Dialogs;

namespace BraleRa.Wpf.Tests.Sync;

/// <summary>
/// The portal tests share static client state (HttpService's one HttpClient, AuthService.Instance),
/// so they run one at a time, after the parallel tests.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class PortalCollection
{
    public const string Name = "Sync portal";
}

/// <summary>Answers every dialog at once: the error dialog with OK, a confirmation with <see cref="ConfirmAnswer"/>.</summary>
internal sealed class RecordingDialogService : IDialogService
{
    public List<(string Name, IDialogParameters Parameters)> Shown { get; } = [];
    public ButtonResult ConfirmAnswer { get; set; } = ButtonResult.Cancel;

    public IEnumerable<string> Errors =>
        Shown.Where(d => d.Name == "ErrorDialogView").Select(d => d.Parameters.GetValue<string>("UserFriendlyErrorMessage"));

    public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
    {
        Shown.Add((name, parameters));
        callback(new DialogResult(name == "ErrorDialogView" ? ButtonResult.OK : ConfirmAnswer));
    }
}

/// <summary>
/// The Sync services joined as App.xaml.cs registers them, over a portal replacement in a temp
/// data folder with one job (ABC1234), its cloud folder and one user; the local job folder is
/// &lt;Root&gt;/jobs/ABC1234_Smith.
/// </summary>
internal sealed class SyncRig : IAsyncDisposable
{
    public static readonly DateTime OldTime = new(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);

    public string Root { get; } = Directory.CreateTempSubdirectory("sync-").FullName;
    public string DataFolder => Path.Combine(Root, "portal");
    public string JobFolder => Path.Combine(Root, "jobs", "ABC1234_Smith");
    public Guid UserId { get; } = Guid.NewGuid();
    public Guid OtherUserId { get; } = Guid.NewGuid();
    public Guid JobId { get; } = Guid.NewGuid();
    public Guid FolderId { get; } = Guid.NewGuid();

    public WebApplication Server { get; private set; } = null!;
    public RecordingDialogService Dialogs { get; } = new();
    public NotificationService Notifications { get; } = new(new InlineDispatcher(), NullLogger<NotificationService>.Instance);
    public IMapper Mapper { get; } = new MapperConfiguration(c => c.AddProfile<MappingProfileHelper>()).CreateMapper();
    public HttpService Http { get; private set; } = null!;
    public SolrifenSettingService Settings { get; private set; } = null!;
    public JobDataService JobData { get; private set; } = null!;
    public JobFolderSyncService Sync { get; private set; } = null!;

    private readonly JsonArray _serverFiles = [];

    /// <summary>Puts a file into the cloud folder (content and metadata), as the portal keeps it.</summary>
    public Guid AddServerFile(string name, string content, DateTime modifiedOn)
    {
        var id = Guid.NewGuid();
        var contentPath = Path.Combine(DataFolder, "folders", FolderId.ToString(), id.ToString());
        Directory.CreateDirectory(Path.GetDirectoryName(contentPath)!);
        File.WriteAllText(contentPath, content);
        _serverFiles.Add(new JsonObject
        {
            ["Id"] = id, ["Name"] = name, ["ModifiedOn"] = modifiedOn, ["ModifiedBy"] = OtherUserId, ["Status"] = "Unknown",
            ["Md5"] = FileHelper.CalculateMd5OfFile(contentPath), ["FolderId"] = FolderId, ["IsReadOnly"] = false,
        });
        return id;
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
        DataStoreWrite("users.json", new JsonArray(new JsonObject
        {
            ["UserName"] = "ann", ["Password"] = "pw", ["FullName"] = "Ann Drafter", ["LogicalId"] = UserId,
        }));
        DataStoreWrite("jobs/ABC1234.json", new JsonObject { ["DealerCode"] = "ABC", ["JobNumber"] = "ABC1234", ["JobLogicalId"] = JobId });
        DataStoreWrite($"folders/{FolderId}.json", new JsonObject
        {
            ["Id"] = FolderId, ["Name"] = "ABC1234_Smith", ["JobLogicalId"] = JobId, ["OwnedBy"] = ownedBy,
            ["CreatedOn"] = OldTime, ["LastModifiedOn"] = OldTime, ["LastModifiedBy"] = OtherUserId,
            ["AssemblyUrl"] = "https://sheets.local/asm", ["Files"] = _serverFiles.DeepClone(),
        });

        Server = PortalServer.PortalServerApp.Build(DataFolder, "http://127.0.0.1:0");
        await Server.StartAsync();
        UsePortal(PortalServer.PortalServerApp.BaseAddress(Server).ToString());

        JoinServices();
        var auth = new AuthService(Http, Dialogs, NullLogger<AuthService>.Instance);
        var login = await Http.PostAsync<LoginResponseDto>("login", new AuthCredentials { Username = "ann", Password = "pw", DealerCode = "ABC" });
        auth.Session = login.Session;
        if (joinSync)
            JoinSync();
    }

    public void JoinServices()
    {
        Http = new HttpService(Notifications, Dialogs, NullLogger<HttpService>.Instance);
        Settings = new SolrifenSettingService(NullLogger<JsonService<SolrifenSettings>>.Instance, new FileOperationRetryHelper(),
            new SolrifenSettingOptions { DirectoryPath = Path.Combine(Root, "settings") });
        Settings.Load();
        Settings.Settings.BackupLocation = Path.Combine(Root, "backups");
        JobData = new JobDataService(Http, Settings, NullLogger<JobDataService>.Instance);
    }

    /// <summary>The sync service subscribes to the job data, so every job opened after this syncs.</summary>
    public void JoinSync()
    {
        var onlineFolders = new OnlineFolderSelectionViewModel(Notifications, Http, new SpinnerService(NullLogger<SpinnerService>.Instance),
            new BrowserService(Notifications, NullLogger<BrowserService>.Instance, Dialogs), NullLogger<OnlineFolderSelectionViewModel>.Instance, Dialogs, Mapper);
        Sync = new JobFolderSyncService(Notifications, JobData, Http, new FileSyncWhitelistService(), NullLogger<JobFolderSyncService>.Instance,
            onlineFolders, Dialogs, Mapper);
    }

    /// <summary>The cloud folder as the portal answers it now.</summary>
    public Task<FolderDto> ServerFolderAsync() => Http.GetAsync<FolderDto>($"folder/{FolderId}");

    public string ServerContent(FileDto file) =>
        File.ReadAllText(Path.Combine(DataFolder, "folders", FolderId.ToString(), file.Id.ToString()));

    /// <summary>
    /// HttpService keeps one HttpClient for the process, made from the first BaseAddress; each test's
    /// portal listens on its own port, so the client is dropped to be made again for this address.
    /// </summary>
    private static void UsePortal(string baseAddress)
    {
        HttpService.BaseAddress = baseAddress;
        typeof(HttpService).GetField("_client", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, null);
    }

    private void DataStoreWrite(string relativePath, JsonNode node)
    {
        var path = Path.Combine(DataFolder, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, node.ToJsonString());
    }

    public async ValueTask DisposeAsync()
    {
        Sync?.Dispose();
        if (Server is not null)
        {
            await Server.StopAsync();
            await Server.DisposeAsync();
        }
        foreach (var file in Directory.EnumerateFiles(Root, "*", SearchOption.AllDirectories))
            File.SetAttributes(file, FileAttributes.Normal);
        Directory.Delete(Root, recursive: true);
    }
}
