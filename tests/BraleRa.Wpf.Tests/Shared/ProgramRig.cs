using System.Text.Json;
using System.Text.Json.Nodes;
using ALTENOR.Common.Helpers;
using ALTENOR.Common.Infrastructure;
using ALTENOR.Common.Services;
using BraleRa.Wpf.Helper;
using BraleRa.Wpf.Services.FileParser;
using BraleRa.Wpf.Services.FolderWatcher;
using CaltaNia.Resolver;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Prism.Events;
using PortalServer;

namespace BraleRa.Wpf.Tests;

/// <summary>
/// One test's world, joined as App.xaml.cs joins the program, without windows: a temp folder
/// (<see cref="Root"/>, deleted at the end) holding the portal replacement's data folder
/// (Root/portal) and the settings (Root/settings); the portal on a free loopback port with 007's
/// one portal client pointed at it (at a closed port until then); the program's services in a
/// container; <see cref="TestDialogs"/> for the dialog windows; the sign-in.
/// </summary>
public class ProgramRig : IAsyncDisposable
{
    private WebApplication? _portal;
    private bool _joined;

    /// <param name="name">The start of the temp folder's name.</param>
    public ProgramRig(string name)
    {
        Root = Directory.CreateTempSubdirectory(name + "-").FullName;
        Store = new DataStore(Path.Combine(Root, "portal"));
        Dialogs.Container = Container;
        HttpService.BaseAddress = "http://127.0.0.1:9/";
    }

    public string Root { get; }

    /// <summary>The portal's data (users.json, jobs/*.json, folders/...), as the portal reads it.</summary>
    public DataStore Store { get; }

    public string DataFolder => Store.Root;
    public TestDialogs Dialogs { get; } = new();
    public ServiceProviderContainerExtension Container { get; } = new();

    public T Get<T>() => Container.Resolve<T>();
    public HttpService Http => (HttpService)Get<IHttpService>();
    public AuthService Auth => (AuthService)Get<IAuthService>();
    public IJobDataService JobData => Get<IJobDataService>();

    /// <summary>
    /// Starts the portal over the data folder and points HttpService at it: setting its
    /// BaseAddress drops the one client kept for the process, so the next request makes a new one
    /// (with a new session cookie) for this address.
    /// </summary>
    public async Task StartPortalAsync()
    {
        _portal = PortalServerApp.Build(DataFolder, "http://127.0.0.1:0");
        await _portal.StartAsync();
        HttpService.BaseAddress = PortalServerApp.BaseAddress(_portal).ToString();
    }

    /// <summary>The portal goes down: its requests are refused from now on.</summary>
    public Task StopPortalAsync() => _portal!.StopAsync();

    /// <summary>users.json; a user without LogicalId gets one made from the name, one without DealerCode signs in under any.</summary>
    public void AddUsers(params PortalUser[] users) => Store.Save("users", JsonSerializer.SerializeToNode(users)!);

    /// <summary>A job of the portal (jobs/&lt;number&gt;.json) with these fields besides; returns its JobLogicalId (given, or the one the portal makes).</summary>
    public Guid AddJob(string dealerCode, string jobNumber, JsonObject? fields = null)
    {
        var job = fields ?? [];
        job["DealerCode"] = dealerCode;
        job["JobNumber"] = jobNumber;
        DataStore.Write(Store.PathOf("jobs", jobNumber + ".json"), job);
        return DataStore.JobLogicalId(job);
    }

    /// <summary>Stores a file's content in the cloud folder; returns its entry for the folder's Files.</summary>
    public JsonObject ServerFile(Guid folderId, string name, string content, DateTime modifiedOn, Guid modifiedBy, string status = "Unknown")
    {
        var id = Guid.NewGuid();
        var path = Store.FileContentPath(folderId, id);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, content);
        return new JsonObject
        {
            ["Id"] = id, ["Name"] = name, ["ModifiedOn"] = modifiedOn, ["ModifiedBy"] = modifiedBy, ["Status"] = status,
            ["Md5"] = FileHelper.CalculateMd5OfFile(path), ["FolderId"] = folderId, ["IsReadOnly"] = false,
        };
    }

    /// <summary>A cloud folder of the job (folders/&lt;id&gt;.json) listing these files, with these fields besides (created and modified now unless given).</summary>
    public void SaveFolder(Guid id, string name, Guid jobLogicalId, Guid? ownedBy, IEnumerable<JsonObject> files, JsonObject? fields = null)
    {
        var folder = fields ?? [];
        folder["Id"] = id;
        folder["Name"] = name;
        folder["JobLogicalId"] = jobLogicalId;
        folder["OwnedBy"] = ownedBy;
        folder["CreatedOn"] ??= DateTime.UtcNow;
        folder["LastModifiedOn"] ??= DateTime.UtcNow;
        folder["Files"] = new JsonArray([.. files.Select(f => f.DeepClone())]);
        Store.SaveFolder(folder);
    }

    /// <summary>
    /// Registers the program's services (ServiceRegistrations, as App.RegisterTypes does), with the
    /// dialog windows played by <see cref="Dialogs"/>, the UI dispatcher inline and the settings under
    /// Root/settings, then the area's own (a later registration of a service wins); builds the
    /// container and sets the static hooks as App.OnStartup does.
    /// </summary>
    public void JoinServices(Action<IContainerRegistry>? area = null)
    {
        IContainerRegistry registry = Container;
        Container.Services.AddLogging();
        Container.Services.AddAutoMapper(cfg => cfg.AddProfile<MappingProfileHelper>());
        registry.RegisterSingleton<IEventAggregator, EventAggregator>();
        registry.RegisterInstance<IDialogService>(Dialogs);
        ServiceRegistrations.Register(registry);
        registry.RegisterSingleton<IDispatcher, InlineDispatcher>();
        registry.RegisterInstance(new SolrifenSettingOptions { DirectoryPath = Path.Combine(Root, "settings") });
        area?.Invoke(registry);
        ContainerLocator.SetContainerExtension(Container);
        Container.FinalizeExtension();
        _joined = true;

        IAuthService.Instance = Auth;
        Get<ISolrifenSettingService>().Load();
    }

    /// <summary>Signs in at the portal (POST login) and keeps the session and the employees as AuthService's sign-in does.</summary>
    public async Task SignInAsync(string userName, string? dealerCode = null, string password = "pw")
    {
        var login = await Get<IHttpService>().PostAsync<LoginResponseDto>("login",
            new AuthCredentials { Username = userName, Password = password, DealerCode = dealerCode });
        Auth.Session = login.Session;
        Auth.Employees = new(login.Employees.OrderBy(e => e.FullName));
    }

    /// <summary>Disposes what the container made (the sync service, the folder watchers), stops the portal, deletes Root.</summary>
    public virtual async ValueTask DisposeAsync()
    {
        // The built provider resolves itself as IServiceProvider; disposing it disposes what it made.
        if (_joined)
            await ((IAsyncDisposable)Get<IServiceProvider>()).DisposeAsync();
        if (_portal != null)
        {
            await _portal.StopAsync();
            await _portal.DisposeAsync();
        }
        foreach (var file in Directory.EnumerateFiles(Root, "*", SearchOption.AllDirectories))
            File.SetAttributes(file, FileAttributes.Normal);
        try { Directory.Delete(Root, recursive: true); } catch (IOException) { }
    }
}

/// <summary>A user of the portal's users.json.</summary>
public sealed record PortalUser(string UserName, string FullName, Guid? LogicalId = null, string? DealerCode = null,
    bool IsSysAdmin = false, string Password = "pw");
