using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using BraleRa.Wpf.Helper;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Model.SizLibrary;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.SizLibrary;
using ALTENOR.Common.Dto;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Prism.Dialogs;

namespace BraleRa.Wpf.Tests.SizLibrary;

/// <summary>
/// The SIZ library part of the program as App.xaml.cs joins it (same registrations), over an
/// in-process portal replacement in a temp folder, with a job "open" on a temp job folder and a
/// signed-in user.
/// </summary>
sealed class SizLibraryHost : IAsyncDisposable
{
    WebApplication _portal = null!;

    public string Root { get; } = Directory.CreateTempSubdirectory("sizlib-").FullName;
    public string JobFolder => Path.Combine(Root, "job");
    public Guid JobId { get; } = Guid.NewGuid();
    public Guid UserId { get; } = Guid.NewGuid();
    public UserAtDialogs Dialogs { get; } = new();
    public ServiceProviderContainerExtension Container { get; } = new();
    public ISizLibraryService Libraries => Container.Resolve<ISizLibraryService>();
    public IEnumerable<string> Notes => Container.Resolve<INotificationService>().LiveToasts.Select(t => t.Message);

    public static async Task<SizLibraryHost> StartAsync()
    {
        var host = new SizLibraryHost();
        Directory.CreateDirectory(host.JobFolder);
        var data = Path.Combine(host.Root, "portal");
        WriteJson(Path.Combine(data, "jobs", "job.json"),
            new JsonObject { ["JobLogicalId"] = host.JobId, ["DealerCode"] = "D1", ["JobNumber"] = "J1" });
        host._portal = PortalServer.PortalServerApp.Build(data, "http://127.0.0.1:0");
        await host._portal.StartAsync();

        // HttpService keeps one client for the process; point it at this portal.
        HttpService.BaseAddress = PortalServer.PortalServerApp.BaseAddress(host._portal).ToString();
        typeof(HttpService).GetField("_client", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, null);

        var c = host.Container;
        c.Services.AddLogging();
        c.Services.AddAutoMapper(cfg => cfg.AddProfile<MappingProfileHelper>());
        c.RegisterInstance<IDialogService>(host.Dialogs);
        c.RegisterInstance<IJobDataService>(new OpenJob(host.JobFolder, host.JobId));
        c.RegisterSingleton<IHttpService, HttpService>();
        c.RegisterSingleton<IAuthService, AuthService>();
        c.RegisterSingleton<INotificationService, NotificationService>();
        c.RegisterSingleton<IDispatcher, InlineDispatcher>();
        c.RegisterSingleton<ISizLibraryService, SizLibraryService>();
        foreach (var type in new[] { typeof(JobControlViewModel), typeof(OpenApplyLibraryViewModel), typeof(ManageLibraryViewModel), typeof(EditLibraryViewModel) })
            c.Register(type, type);
        host.Dialogs.Container = c;

        c.Resolve<IAuthService>().Session = new SessionDto(host.UserId, "tester", DateTime.UtcNow.AddHours(1), false);
        return host;
    }

    static void WriteJson(string path, JsonNode node)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, node.ToJsonString());
    }

    /// <summary>A library made through the service: create, then upload the files (batch or one by one).</summary>
    public async Task<SizLibraryModel> CreateLibraryAsync(string name, bool batch, params (string Name, string Text)[] files)
    {
        var library = await Libraries.CreateSizLibraryAsync(name);
        Assert.NotNull(library);
        var models = files.Select(f => new SizLibraryFileModel { FileName = f.Name, Content = Encoding.UTF8.GetBytes(f.Text) }).ToList();
        Assert.True(await Libraries.AddLibraryFilesAsync(library.Id, models, batch));
        return library;
    }

    public string JobFile(string name) => Path.Combine(JobFolder, name);

    public static async Task Until(Func<bool> done)
    {
        var watch = Stopwatch.StartNew();
        while (!done())
        {
            if (watch.Elapsed > TimeSpan.FromSeconds(10)) throw new TimeoutException();
            await Task.Delay(10);
        }
    }

    public async ValueTask DisposeAsync()
    {
        await _portal.StopAsync();
        await _portal.DisposeAsync();
        foreach (var file in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
            File.SetAttributes(file, FileAttributes.Normal);
        Directory.Delete(Root, true);
    }
}

/// <summary>The job the program has open: its folder and its id on the portal.</summary>
sealed class OpenJob(string folderPath, Guid jobLogicalId) : IJobDataService
{
    public string FolderPath => folderPath;
    public Guid? JobLogicalId => jobLogicalId;
    public JobDataModel Data => null!;
    public void Subscribe(IJobDataListener listener) { }
    public void UnSubscribe(IJobDataListener listener) { }
    public Task UploadJobAsync(string folderPath) => throw new NotSupportedException();
    public Task OpenJobAsync(string folderPath) => throw new NotSupportedException();
    public Task SetPoUrlAsync(string url) => throw new NotSupportedException();
    public Task SetBomUrlAsync(string url) => throw new NotSupportedException();
    public Task SetAsmUrlAsync(string url) => throw new NotSupportedException();
    public Task CloseAsync() => throw new NotSupportedException();
}

/// <summary>
/// The user at the dialogs the code opens by name: presses a button of a confirmation, reads an
/// error away (kept in Errors), and works a hosted dialog's view model through a script.
/// </summary>
sealed class UserAtDialogs : IDialogService
{
    readonly Dictionary<string, (Type ViewModel, Func<object, Task> Script)> _hosted = [];
    readonly List<Task> _scripts = [];

    public IContainerProvider Container { get; set; } = null!;
    public string Press { get; set; } = "Yes";
    public List<string> Confirms { get; } = [];
    public List<string> Errors { get; } = [];

    public void Host<TViewModel>(string name, Func<TViewModel, Task> script) =>
        _hosted[name] = (typeof(TViewModel), vm => script((TViewModel)vm));

    public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
    {
        if (name == "ConfirmationDialogView")
        {
            Confirms.Add(parameters.GetValue<string>("ConfirmDialogMessage"));
            var button = parameters.GetValue<IList<DialogButtonOption>>("ConfirmDialogButtons").Single(b => b.Text == Press);
            callback(new DialogResult(button.Result));
            return;
        }
        if (name == "ErrorDialogView")
        {
            Errors.Add(parameters.GetValue<string>("UserFriendlyErrorMessage"));
            callback(new DialogResult(ButtonResult.OK));
            return;
        }

        var (type, script) = _hosted[name];
        var viewModel = (IDialogAware)Container.Resolve(type);
        DialogUtilities.InitializeListener(viewModel, callback);
        viewModel.OnDialogOpened(parameters);
        _scripts.Add(RunAsync(script, viewModel, callback));
    }

    static async Task RunAsync(Func<object, Task> script, object viewModel, Action<IDialogResult> callback)
    {
        try
        {
            await script(viewModel);
        }
        catch
        {
            callback(new DialogResult(ButtonResult.Abort));
            throw;
        }
    }

    /// <summary>Rethrows what a script's assertions found.</summary>
    public Task DoneAsync() => Task.WhenAll(_scripts);
}
