using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Channels;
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

namespace BraleRa.Wpf.Tests.Drawings;

/// <summary>
/// The Drawings tests share static state (HttpService's one client, AuthService.Instance, the
/// answers of the file dialog stand-ins), so they run one at a time, after the parallel tests.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class DrawingsCollection
{
    public const string Name = "Drawings";
}

/// <summary>Answers every dialog at once with OK and keeps what was opened.</summary>
internal sealed class RecordingDialogService : IDialogService
{
    public List<(string Name, IDialogParameters Parameters)> Shown { get; } = [];

    public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
    {
        Shown.Add((name, parameters));
        callback(new DialogResult(ButtonResult.OK));
    }
}

/// <summary>Keeps the messages in order; NextAsync waits for one not yet taken.</summary>
internal sealed class RecordingNotifications : INotificationService
{
    private readonly Channel<string> _pending = Channel.CreateUnbounded<string>();

    public System.Collections.ObjectModel.ObservableCollection<Toast> LiveToasts { get; } = [];

    public List<string> All { get; } = [];

    public Task ShowMessageAsync(string message)
    {
        lock (All)
            All.Add(message);
        _pending.Writer.TryWrite(message);
        return Task.CompletedTask;
    }

    public Task ShowWarningAsync(string message) => ShowMessageAsync(message);

    public async Task<string> NextAsync()
    {
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20));
        return await _pending.Reader.ReadAsync(timeout.Token);
    }
}

/// <summary>Runs the work at once, as the UI thread would for a caller already on it.</summary>
internal sealed class InlineUi : IThreadingUiService
{
    public Task Run(Action action)
    {
        action();
        return Task.CompletedTask;
    }

    public Task RunAsync(Action action) => Run(action);
}

/// <summary>Tiny ASCII DXF files and what the written PDFs hold.</summary>
internal static class Cad
{
    /// <summary>One LINE in model space, in the given DXF colour (1 red, 7 white/black).</summary>
    public static string Line(double x1, double y1, double x2, double y2, int color = 7) =>
        string.Join("\n", "0", "SECTION", "2", "ENTITIES", "0", "LINE", "8", "0", "62", color.ToString(),
            "10", Num(x1), "20", Num(y1), "30", "0", "11", Num(x2), "21", Num(y2), "31", "0", "0", "ENDSEC", "0", "EOF") + "\n";

    public static string Write(string folder, string name, string content)
    {
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, name);
        File.WriteAllText(path, content);
        return path;
    }

    public static string ReadPdf(string path) => Encoding.Latin1.GetString(File.ReadAllBytes(path));

    /// <summary>Each page's MediaBox width and height in points, in page order.</summary>
    public static List<(double Width, double Height)> Pages(string pdf) =>
        Regex.Matches(pdf, @"/Type /Page /Parent \d+ 0 R /MediaBox \[0 0 ([\d.]+) ([\d.]+)\]")
            .Select(m => (double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
            .ToList();

    private static string Num(double v) => v.ToString(CultureInfo.InvariantCulture);
}

/// <summary>
/// The services behind the Drawings tab joined as App.xaml.cs registers them, over a portal
/// replacement in a temp data folder with one job (ABC1234), its cloud folder and one user (Ann
/// Drafter); the local job folder is &lt;Root&gt;/jobs/ABC1234_Smith. Without StartAsync no portal
/// runs: the tests then put files into the sync service's list themselves.
/// </summary>
internal sealed class DrawingsRig : IAsyncDisposable
{
    public string Root { get; } = Directory.CreateTempSubdirectory("drawings-").FullName;
    public string DataFolder => Path.Combine(Root, "portal");
    public string JobFolder => Path.Combine(Root, "jobs", "ABC1234_Smith");
    public Guid UserId { get; } = Guid.NewGuid();
    public Guid FolderId { get; } = Guid.NewGuid();

    public WebApplication? Server { get; private set; }
    public RecordingDialogService Dialogs { get; } = new();
    public RecordingNotifications Notes { get; } = new();
    public HttpService Http { get; }
    public AuthService Auth { get; }
    public JobDataService JobData { get; }
    public JobFolderSyncService Sync { get; }

    private readonly JsonArray _serverFiles = [];

    public DrawingsRig()
    {
        var mapper = new MapperConfiguration(c => c.AddProfile<MappingProfileHelper>()).CreateMapper();
        Http = new HttpService(Notes, Dialogs, NullLogger<HttpService>.Instance);
        Auth = new AuthService(Http, Dialogs, NullLogger<AuthService>.Instance);
        var settings = new SolrifenSettingService(NullLogger<JsonService<SolrifenSettings>>.Instance, new FileOperationRetryHelper(),
            new SolrifenSettingOptions { DirectoryPath = Path.Combine(Root, "settings") });
        settings.Load();
        JobData = new JobDataService(Http, settings, NullLogger<JobDataService>.Instance);
        var onlineFolders = new OnlineFolderSelectionViewModel(Notes, Http, new SpinnerService(NullLogger<SpinnerService>.Instance),
            new BrowserService(Notes, NullLogger<BrowserService>.Instance, Dialogs), NullLogger<OnlineFolderSelectionViewModel>.Instance, Dialogs, mapper);
        Sync = new JobFolderSyncService(Notes, JobData, Http, new FileSyncWhitelistService(), NullLogger<JobFolderSyncService>.Instance,
            onlineFolders, Dialogs, mapper);
        Directory.CreateDirectory(JobFolder);
    }

    /// <summary>The Drawings tab as the program resolves it.</summary>
    public DrawingsViewModel NewTab() =>
        new(Sync, new InlineUi(), JobData, new SpinnerService(NullLogger<SpinnerService>.Instance), Notes,
            new FileSyncWhitelistService(), NullLogger<DrawingsViewModel>.Instance, Dialogs);

    /// <summary>The print dialog as the program resolves it.</summary>
    public DrawingPrintViewModel NewPrintDialog() =>
        new(NullLogger<DrawingPrintViewModel>.Instance, JobData, new SpinnerService(NullLogger<SpinnerService>.Instance), Notes, Dialogs);

    /// <summary>A file of the job folder, listed in the sync service as a local file (no portal).</summary>
    public FileModel AddListedFile(string name, string content, Guid modifiedBy = default)
    {
        var file = FileModel.CreateFileModel(Cad.Write(JobFolder, name, content));
        file.ModifiedBy = modifiedBy;
        Sync.Files.Add(file);
        return file;
    }

    /// <summary>Puts a file with its review state into the cloud folder, as the portal keeps it.</summary>
    public void AddServerFile(string name, string content, string status)
    {
        var id = Guid.NewGuid();
        var contentPath = Cad.Write(Path.Combine(DataFolder, "folders", FolderId.ToString()), id.ToString(), content);
        _serverFiles.Add(new JsonObject
        {
            ["Id"] = id, ["Name"] = name, ["ModifiedOn"] = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc), ["ModifiedBy"] = UserId,
            ["Status"] = status, ["Md5"] = FileHelper.CalculateMd5OfFile(contentPath), ["FolderId"] = FolderId, ["IsReadOnly"] = false,
        });
    }

    /// <summary>Writes the portal's data, starts it and signs Ann in.</summary>
    public async Task StartAsync()
    {
        var jobId = Guid.NewGuid();
        Save("users.json", new JsonArray(new JsonObject { ["UserName"] = "ann", ["Password"] = "pw", ["FullName"] = "Ann Drafter", ["LogicalId"] = UserId }));
        Save("jobs/ABC1234.json", new JsonObject { ["DealerCode"] = "ABC", ["JobNumber"] = "ABC1234", ["JobLogicalId"] = jobId });
        Save($"folders/{FolderId}.json", new JsonObject
        {
            ["Id"] = FolderId, ["Name"] = "ABC1234_Smith", ["JobLogicalId"] = jobId, ["OwnedBy"] = null,
            ["CreatedOn"] = DateTime.UtcNow, ["LastModifiedOn"] = DateTime.UtcNow, ["Files"] = _serverFiles.DeepClone(),
        });

        Server = PortalServer.PortalServerApp.Build(DataFolder, "http://127.0.0.1:0");
        await Server.StartAsync();
        HttpService.BaseAddress = PortalServer.PortalServerApp.BaseAddress(Server).ToString();

        var login = await Http.PostAsync<LoginResponseDto>("login", new AuthCredentials { Username = "ann", Password = "pw", DealerCode = "ABC" });
        Auth.Session = login.Session;
        Auth.Employees = new(login.Employees);
    }

    private void Save(string relativePath, JsonNode node)
    {
        var path = Path.Combine(DataFolder, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, node.ToJsonString());
    }

    public async ValueTask DisposeAsync()
    {
        Sync.Dispose();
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
