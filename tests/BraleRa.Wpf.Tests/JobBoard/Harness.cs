// The program as App.xaml.cs joins it for the job board, job status, tasks and rules screens, over
// an in-process portal replacement with its own data folder: the same services and view models,
// the mapping profile's entries for these types, a dialog service that plays the user, the opened
// job, and the job opening service (its own job is tested elsewhere).
using System.Reflection;
using System.Text.Json;
using AutoMapper;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Prism.Ioc;

namespace BraleRa.Wpf.Tests.JobBoard;

/// <summary>
/// The services and ContainerLocator, HttpService's client and AuthService.Instance are static, so
/// these tests run alone.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class PortalCollection
{
    public const string Name = "JobBoard portal";
}

public sealed class Harness : IAsyncDisposable
{
    public static readonly Guid Me = Guid.NewGuid();
    public static readonly Guid Other = Guid.NewGuid();

    private readonly WebApplication _app;

    private Harness(string folder, WebApplication app, ServiceProviderContainerExtension container)
    {
        Folder = folder;
        _app = app;
        Container = container;
    }

    public string Folder { get; }
    public ServiceProviderContainerExtension Container { get; }
    public ScriptedDialogs Dialogs { get; } = new();
    public OpenedJob Job { get; } = new();
    public RecordedOpening Opening { get; } = new();

    public T Resolve<T>() => Container.Resolve<T>();

    /// <summary>Starts the portal over a new data folder (seeded by the caller) and builds the container.</summary>
    public static async Task<Harness> StartAsync(Action<Seed>? seed = null)
    {
        var folder = Path.Combine(Path.GetTempPath(), "jobboard-tests", Guid.NewGuid().ToString("N"));
        var data = new Seed(folder);
        data.Write("users", new[]
        {
            new { UserName = "me", Password = "pw", FullName = "Mia Estimator", LogicalId = Me, IsSysAdmin = false },
            new { UserName = "admin", Password = "pw", FullName = "Al Admin", LogicalId = Other, IsSysAdmin = true },
        });
        seed?.Invoke(data);

        var app = PortalServer.PortalServerApp.Build(folder, "http://127.0.0.1:0");
        await app.StartAsync();
        HttpService.BaseAddress = PortalServer.PortalServerApp.BaseAddress(app).ToString();
        typeof(HttpService).GetField("_client", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, null);

        var container = new ServiceProviderContainerExtension();
        var harness = new Harness(folder, app, container);
        container.Services.AddLogging();
        container.Services.AddAutoMapper(cfg =>
        {
            // The entries of Helper/MappingProfileHelper.cs for these types.
            cfg.CreateMap<JobBoardDto, JobBoardModel>().ReverseMap();
            cfg.CreateMap<JobBoardListItemDto, JobBoardModel>().ReverseMap();
            cfg.CreateMap<JobBoardLogDto, JobBoardLogModel>().ReverseMap();
            cfg.CreateMap<TaskDto, TaskModel>().ReverseMap();
        });
        container.RegisterSingleton<IHttpService, HttpService>();
        container.RegisterSingleton<IAuthService, AuthService>();
        container.RegisterSingleton<INotificationService, NotificationService>();
        container.RegisterSingleton<ISpinnerService, SpinnerService>();
        container.RegisterSingleton<IDispatcher, InlineDispatcher>();
        container.RegisterInstance<IDialogService>(harness.Dialogs);
        container.RegisterInstance<IJobDataService>(harness.Job);
        container.RegisterInstance<IJobOpeningService>(harness.Opening);
        container.RegisterInstance(DispatchProxy.Create<IJobFolderSyncService, NotUsed>());
        ContainerLocator.SetContainerExtension(container);
        container.FinalizeExtension();
        harness.Dialogs.Container = container;
        IAuthService.Instance = (AuthService)container.Resolve<IAuthService>();
        return harness;
    }

    /// <summary>Signs in at the portal and keeps the session and employees as AuthService does.</summary>
    public async Task SignInAsync(string userName = "me")
    {
        var login = await Resolve<IHttpService>().PostAsync<LoginResponseDto>("login",
            new AuthCredentials { DealerCode = "D1", Username = userName, Password = "pw" });
        AuthService.Instance.Session = login.Session;
        AuthService.Instance.Employees = new(login.Employees.OrderBy(e => e.FullName));
    }

    /// <summary>A data file of the portal, as the client's DTOs read it.</summary>
    public List<T> Read<T>(string name)
    {
        var path = Path.Combine(Folder, name + ".json");
        return File.Exists(path) ? JsonSerializer.Deserialize<List<T>>(File.ReadAllText(path), Seed.Options)! : [];
    }

    public async ValueTask DisposeAsync()
    {
        await _app.StopAsync();
        await _app.DisposeAsync();
        ContainerLocator.ResetContainer();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }

    public class NotUsed : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            throw new NotSupportedException(targetMethod?.Name);
    }
}

/// <summary>Writes the portal's data files before it starts.</summary>
public sealed class Seed(string folder)
{
    public static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);

    public void Write(string name, object value)
    {
        var path = Path.Combine(folder, name + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, JsonSerializer.Serialize(value, Options));
    }

    public static JobBoardDto Board(JobBoardStatus status, Guid? assignedTo = null, Guid? job = null, int enteredDaysAgo = 1, string name = "J") => new()
    {
        Id = Guid.NewGuid(),
        FolderId = Guid.NewGuid(),
        JobLogicalId = job ?? Guid.NewGuid(),
        Name = name,
        Status = status,
        CreateDate = DateTime.UtcNow.AddDays(-30),
        AssignedTo = assignedTo,
        StatusEntered = DateTime.UtcNow.AddDays(-enteredDaysAgo),
    };
}

/// <summary>
/// Plays the user in the dialogs the code opens by name: the view models registered for them in
/// App.xaml.cs get opened, then <see cref="User"/> acts on the next one (a dialog still open after
/// that is cancelled); the confirmation dialog answers <see cref="ConfirmAnswer"/>.
/// </summary>
public sealed class ScriptedDialogs : IDialogService
{
    private static readonly Dictionary<string, Type> Registered = new()
    {
        ["JobBoardEditView"] = typeof(JobBoardEditViewModel),
        ["JobBoardHistoryView"] = typeof(BraleRa.Wpf.ViewModel.JobBoardHistoryViewModel),
        ["RuleDetailsView"] = typeof(RuleDetailsViewModel),
        ["TaskEditView"] = typeof(TaskEditViewModel),
    };

    public IContainerProvider Container { get; set; } = null!;
    public List<(string Name, IDialogParameters Parameters, IDialogAware? ViewModel)> Shown { get; } = [];
    public Func<IDialogAware, Task>? User { get; set; }
    public ButtonResult ConfirmAnswer { get; set; } = ButtonResult.Yes;

    public IEnumerable<string> Errors =>
        Shown.Where(s => s.Name == "ErrorDialogView").Select(s => s.Parameters.GetValue<string>("UserFriendlyErrorMessage"));

    public T Opened<T>() => Shown.Select(s => s.ViewModel).OfType<T>().Last();

    public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
    {
        if (!Registered.TryGetValue(name, out var type))
        {
            Shown.Add((name, parameters, null));
            callback(new DialogResult(name == "ConfirmationDialogView" ? ConfirmAnswer : ButtonResult.OK));
            return;
        }

        var viewModel = (IDialogAware)Container.Resolve(type);
        Shown.Add((name, parameters, viewModel));
        var closed = false;
        DialogUtilities.InitializeListener(viewModel, result =>
        {
            if (closed) return;
            closed = true;
            viewModel.OnDialogClosed();
            callback(result);
        });
        viewModel.OnDialogOpened(parameters);
        var user = User;
        User = null;
        _ = ActAsync();

        async Task ActAsync()
        {
            try
            {
                if (user != null) await user(viewModel);
            }
            finally
            {
                if (!closed) viewModel.RequestClose.Invoke(ButtonResult.Cancel);
            }
        }
    }
}

/// <summary>The job the user has open (Data and JobLogicalId, as the job data service gives them).</summary>
public sealed class OpenedJob : IJobDataService
{
    public JobDataModel Data { get; set; } = null!;
    public Guid? JobLogicalId { get; set; }
    public string FolderPath => string.Empty;

    public void Open(Guid jobLogicalId, string? folderId, string jobNumber = "24-001", string customer = "Acme")
    {
        JobLogicalId = jobLogicalId;
        Data = new JobDataModel { FolderId = folderId, JobNumber = jobNumber, CustomerName = customer, DealerCode = "D1" };
    }

    public void Subscribe(IJobDataListener listener) { }
    public void UnSubscribe(IJobDataListener listener) { }
    public Task UploadJobAsync(string folderPath) => throw new NotSupportedException();
    public Task OpenJobAsync(string folderPath) => throw new NotSupportedException();
    public Task SetPoUrlAsync(string url) => throw new NotSupportedException();
    public Task SetBomUrlAsync(string url) => throw new NotSupportedException();
    public Task SetAsmUrlAsync(string url) => throw new NotSupportedException();
    public Task CloseAsync() => throw new NotSupportedException();
}

/// <summary>Records the folders asked to open and answers with <see cref="Answer"/>.</summary>
public sealed class RecordedOpening : IJobOpeningService
{
    public List<Guid> Opened { get; } = [];
    public JobOpenResult Answer { get; set; } = JobOpenResult.SuccessResult("C:/job", Guid.NewGuid());

    public Task<JobOpenResult> OpenJobByFolderIdAsync(Guid folderId)
    {
        Opened.Add(folderId);
        return Task.FromResult(Answer);
    }

    public Task<JobOpenResult> OpenJobByNameAsync(string jobName) => throw new NotSupportedException();
    public Task<JobOpenResult> OpenJobFromLocalPathAsync(string localPath) => throw new NotSupportedException();
    public Task<JobOpenResult> UploadAndOpenJobAsync(string localPath) => throw new NotSupportedException();
    public Task<JobOpenResult> RestoreJobFromStateAsync(string jobName, SoldType soldType) => throw new NotSupportedException();
}

internal static class CommandExtensions
{
    /// <summary>Runs a view model's command to its end, as a click does.</summary>
    public static Task RunAsync(this ICommand command, object? parameter = null) => ((Prism.Commands.IAsyncCommand)command).ExecuteAsync(parameter);
}
