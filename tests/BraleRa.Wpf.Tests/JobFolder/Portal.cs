using System.Reflection;
using System.Text.Json.Nodes;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Helpers;
using ALTENOR.Common.Services;
using BraleRa.Wpf.Helper;
using BraleRa.Wpf.Services.FileParser;
using BraleRa.Wpf.Services.FolderWatcher;
using BraleRa.Wpf.ViewModels;
using CaltaNia.Resolver;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Prism.Dialogs;
using Prism.Events;
using PortalServer;

namespace BraleRa.Wpf.Tests.JobFolder;

/// <summary>
/// HttpService keeps one static client, AuthService and the container locator are static, and the
/// download roots are relative to the working directory here: these tests run alone, one at a time.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class PortalCollection
{
    public const string Name = "JobFolder: portal and static state";
}

/// <summary>
/// One test's world: a temp folder (the working directory, holding the portal's data, the settings
/// and the job folders), the portal replacement on a free port, and the 007 services registered as
/// App.RegisterTypes registers them, with a signed-in user.
/// </summary>
public sealed class Portal : IAsyncDisposable
{
    public const string User = "anna", OtherUser = "bob";
    private readonly string _previousDirectory = Environment.CurrentDirectory;
    private WebApplication? _server;

    public string Root { get; } = Directory.CreateTempSubdirectory("jobfolder-").FullName;
    public DataStore Store { get; }
    public RecordingDialogService Dialogs { get; } = new();
    public ServiceProviderContainerExtension Container { get; } = new();

    private Portal()
    {
        Store = new DataStore(Path.Combine(Root, "portal"));
        DataStore.Write(Store.PathOf("users.json"), new JsonArray(
            new JsonObject { ["UserName"] = User, ["Password"] = "pw", ["FullName"] = "Anna" },
            new JsonObject { ["UserName"] = OtherUser, ["Password"] = "pw", ["FullName"] = "Bob" }));
        Environment.CurrentDirectory = Root;
    }

    /// <summary>Starts the portal (unless down), registers the services and signs in.</summary>
    public static async Task<Portal> StartAsync(bool serverDown = false)
    {
        var portal = new Portal();
        portal._server = PortalServerApp.Build(portal.Store.Root, "http://127.0.0.1:0");
        await portal._server.StartAsync();
        HttpService.BaseAddress = PortalServerApp.BaseAddress(portal._server).ToString();
        typeof(HttpService).GetField("_client", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, null);
        portal.Register();

        var login = await portal.Get<IHttpService>().PostAsync<LoginResponseDto>("login",
            new AuthCredentials { Username = User, Password = "pw" });
        AuthService.Instance.Session = login.Session;
        if (serverDown)
        {
            await portal.StopServerAsync();
        }
        return portal;
    }

    /// <summary>The portal becomes unreachable (connections refused).</summary>
    public Task StopServerAsync() => _server!.StopAsync();

    private void Register()
    {
        IContainerRegistry registry = Container;
        Container.Services.AddLogging();
        Container.Services.AddAutoMapper(cfg => cfg.AddProfile<MappingProfileHelper>());
        registry.RegisterSingleton<IEventAggregator, EventAggregator>();
        registry.RegisterInstance<IDialogService>(Dialogs);
        registry.RegisterSingleton<IHttpService, HttpService>();
        registry.RegisterSingleton<IPortalApi, PortalApi>();
        registry.RegisterSingleton<IAuthService, AuthService>();
        registry.RegisterSingleton<INotificationService, NotificationService>();
        registry.RegisterSingleton<ISpinnerService, SpinnerService>();
        registry.RegisterSingleton<IDispatcher, InlineDispatcher>();
        registry.RegisterSingleton<IJobDataService, JobDataService>();
        registry.RegisterSingleton<IJobOpeningService, JobOpeningService>();
        registry.RegisterSingleton<IJobBackupService, JobBackupService>();
        registry.RegisterSingleton<IJobFolderSyncService, JobFolderSyncService>();
        registry.RegisterSingleton<OnlineFolderSelectionViewModel>();
        registry.RegisterInstance(new SolrifenSettingOptions { DirectoryPath = Path.Combine(Root, "settings") });
        registry.RegisterSingleton<FileOperationRetryHelper>();
        registry.RegisterSingleton<ISolrifenSettingService, SolrifenSettingService>();
        registry.RegisterSingleton<IJobFolderWatcherManager, JobFolderWatcherManager>();
        registry.RegisterSingleton<IJobFolderWatcher, JobFolderWatcher>();
        registry.RegisterSingleton<IFileChangeParsingManager, FileChangeParsingManager>();
        registry.RegisterSingleton<IFileChangeParsingService, FileChangeParsingService>();
        registry.RegisterSingleton<IFileParserService, FileParserService>();
        registry.RegisterSingleton<IFileParserResolver, FileParserResolver>();
        registry.RegisterSingleton<IBrowserService, BrowserService>();
        registry.RegisterSingleton<IFileSyncWhitelistService, FileSyncWhitelistService>();
        registry.RegisterSingleton<IMbsColorService, MbsColorService>();
        ContainerLocator.SetContainerExtension(Container);
        Container.FinalizeExtension();

        IAuthService.Instance = (AuthService)Container.Resolve<IAuthService>();
        Get<ISolrifenSettingService>().Load();
        // MainViewModel's constructor takes these two, which subscribes them to the job data.
        Get<IJobFolderWatcherManager>();
        Get<IFileChangeParsingManager>();
    }

    public T Get<T>() => Container.Resolve<T>();

    public IJobDataService Job => Get<IJobDataService>();

    /// <summary>A job of the portal (jobs/*.json); returns its JobLogicalId.</summary>
    public Guid AddJob(string dealerCode, string jobNumber, SoldType soldType = SoldType.NotSold, JsonObject? more = null)
    {
        var job = more ?? new JsonObject();
        job["DealerCode"] = dealerCode;
        job["JobNumber"] = jobNumber;
        job["SoldType"] = (int)soldType;
        DataStore.Write(Store.PathOf("jobs", jobNumber + ".json"), job);
        return DataStore.JobLogicalId(job);
    }

    /// <summary>A cloud folder of the job holding these files (contents stored beside it); returns its id.</summary>
    public Guid AddFolder(string name, Guid jobLogicalId, Guid? ownedBy, params (string Name, string Text)[] files)
    {
        var id = Guid.NewGuid();
        var list = new JsonArray();
        foreach (var (fileName, text) in files)
        {
            var fileId = Guid.NewGuid();
            var bytes = System.Text.Encoding.UTF8.GetBytes(text);
            Directory.CreateDirectory(Store.PathOf("folders", id.ToString()));
            File.WriteAllBytes(Store.FileContentPath(id, fileId), bytes);
            list.Add(new JsonObject
            {
                ["Id"] = fileId, ["Name"] = fileName, ["ModifiedOn"] = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc),
                ["ModifiedBy"] = Guid.Empty, ["Status"] = "Unknown", ["Md5"] = DataStore.Md5(bytes), ["FolderId"] = id,
            });
        }
        Store.SaveFolder(new JsonObject
        {
            ["Id"] = id, ["Name"] = name, ["JobLogicalId"] = jobLogicalId, ["OwnedBy"] = ownedBy,
            ["CreatedOn"] = DateTime.UtcNow, ["LastModifiedOn"] = DateTime.UtcNow, ["Files"] = list,
        });
        return id;
    }

    /// <summary>The names of the files the portal holds in the folder.</summary>
    public string[] ServerFiles(Guid folderId) =>
        [.. (Store.Folder(folderId)?["Files"] as JsonArray ?? []).Select(f => (string)f!["Name"]!).Order()];

    public Guid UserId(string userName) => DataStore.StableGuid("user/" + userName.ToUpperInvariant());

    /// <summary>A local job folder under the root (a relative root such as C:\RALDEMEX_SOLD is made here).</summary>
    public string LocalFolder(string root, string name, params (string Name, string Text)[] files)
    {
        var path = Path.GetFullPath(Path.Combine(root, name));
        Directory.CreateDirectory(path);
        foreach (var (fileName, text) in files)
        {
            File.WriteAllText(Path.Combine(path, fileName), text);
        }
        return path;
    }

    public async ValueTask DisposeAsync()
    {
        (Get<IJobFolderWatcherManager>() as IDisposable)?.Dispose();
        if (_server is not null)
        {
            await _server.StopAsync();
            await _server.DisposeAsync();
        }
        ContainerLocator.ResetContainer();
        Environment.CurrentDirectory = _previousDirectory;
        try { Directory.Delete(Root, recursive: true); } catch (IOException) { }
    }
}

/// <summary>Answers every dialog with Cancel and keeps the error messages shown.</summary>
public sealed class RecordingDialogService : IDialogService
{
    public List<string> Errors { get; } = [];

    public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
    {
        if (parameters.TryGetValue("UserFriendlyErrorMessage", out string message))
        {
            Errors.Add(message);
        }
        callback(new DialogResult(ButtonResult.Cancel));
    }
}
