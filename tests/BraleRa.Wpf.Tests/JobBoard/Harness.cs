// The program as App.xaml.cs joins it for the job board, job status, tasks and rules screens, over
// an in-process portal replacement with its own data folder: the same services and view models,
// the dialogs the screens open hosted, the opened job, and the job opening service (its own job
// is tested elsewhere).
using System.Reflection;
using System.Text.Json;

namespace BraleRa.Wpf.Tests.JobBoard;

public sealed class Harness() : ProgramRig("jobboard")
{
    public static readonly Guid Me = Guid.NewGuid();
    public static readonly Guid Other = Guid.NewGuid();

    public OpenedJob Job { get; } = new();
    public RecordedOpening Opening { get; } = new();

    /// <summary>Starts the portal over a new data folder (seeded by the caller) and joins the services.</summary>
    public static async Task<Harness> StartAsync(Action<Seed>? seed = null)
    {
        var harness = new Harness();
        harness.AddUsers(new("me", "Mia Estimator", Me), new("admin", "Al Admin", Other, IsSysAdmin: true));
        seed?.Invoke(new Seed(harness.DataFolder));
        await harness.StartPortalAsync();
        harness.JoinServices(registry =>
        {
            registry.RegisterInstance<IJobDataService>(harness.Job);
            registry.RegisterInstance<IJobOpeningService>(harness.Opening);
            registry.RegisterInstance(DispatchProxy.Create<IJobFolderSyncService, NotUsed>());
        });
        harness.Dialogs.Host<JobBoardEditViewModel>("JobBoardEditView");
        harness.Dialogs.Host<BraleRa.Wpf.ViewModel.JobBoardHistoryViewModel>("JobBoardHistoryView");
        harness.Dialogs.Host<RuleDetailsViewModel>("RuleDetailsView");
        harness.Dialogs.Host<TaskEditViewModel>("TaskEditView");
        return harness;
    }

    /// <summary>Signs in at the portal under dealer D1.</summary>
    public Task SignInAsync(string userName = "me") => base.SignInAsync(userName, "D1");

    /// <summary>A data file of the portal, as the client's DTOs read it.</summary>
    public List<T> Read<T>(string name)
    {
        var path = Path.Combine(DataFolder, name + ".json");
        return File.Exists(path) ? JsonSerializer.Deserialize<List<T>>(File.ReadAllText(path), Seed.Options)! : [];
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

internal static class OpenedJobExtensions
{
    /// <summary>Opens the job as the job data service gives it: its id and its data (dealer D1).</summary>
    public static void Open(this OpenedJob job, Guid jobLogicalId, string? folderId, string jobNumber = "24-001", string customer = "Acme")
    {
        job.JobLogicalId = jobLogicalId;
        job.Data = new JobDataModel { FolderId = folderId, JobNumber = jobNumber, CustomerName = customer, DealerCode = "D1" };
    }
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
