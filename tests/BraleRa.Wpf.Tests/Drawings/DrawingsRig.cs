using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Channels;

namespace BraleRa.Wpf.Tests.Drawings;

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
/// The services behind the Drawings tab joined as App.xaml.cs registers them (toasts recorded, the
/// UI thread inline), over a portal replacement in a temp data folder with one job (ABC1234), its
/// cloud folder and one user (Ann Drafter); the local job folder is &lt;Root&gt;/jobs/ABC1234_Smith.
/// Without StartAsync no portal runs: the tests then put files into the sync service's list
/// themselves.
/// </summary>
internal sealed class DrawingsRig : ProgramRig
{
    public string JobFolder => Path.Combine(Root, "jobs", "ABC1234_Smith");
    public Guid UserId { get; } = Guid.NewGuid();
    public Guid FolderId { get; } = Guid.NewGuid();

    public RecordingNotifications Notes { get; } = new();
    public JobFolderSyncService Sync { get; }

    private readonly List<JsonObject> _serverFiles = [];

    public DrawingsRig() : base("drawings")
    {
        JoinServices(registry =>
        {
            registry.RegisterInstance<INotificationService>(Notes);
            registry.RegisterSingleton<IThreadingUiService, InlineUi>();
        });
        Sync = (JobFolderSyncService)Get<IJobFolderSyncService>();
        Directory.CreateDirectory(JobFolder);
    }

    /// <summary>The Drawings tab as the program resolves it.</summary>
    public DrawingsViewModel NewTab() => Get<DrawingsViewModel>();

    /// <summary>The print dialog as the program resolves it.</summary>
    public DrawingPrintViewModel NewPrintDialog() => Get<DrawingPrintViewModel>();

    /// <summary>A file of the job folder, listed in the sync service as a local file (no portal).</summary>
    public FileModel AddListedFile(string name, string content, Guid modifiedBy = default)
    {
        var file = FileModel.CreateFileModel(Cad.Write(JobFolder, name, content));
        file.ModifiedBy = modifiedBy;
        Sync.Files.Add(file);
        return file;
    }

    /// <summary>Puts a file with its review state into the cloud folder, as the portal keeps it.</summary>
    public void AddServerFile(string name, string content, string status) =>
        _serverFiles.Add(ServerFile(FolderId, name, content, new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc), UserId, status));

    /// <summary>Writes the portal's data, starts it and signs Ann in.</summary>
    public async Task StartAsync()
    {
        var jobId = AddJob("ABC", "ABC1234", new() { ["JobLogicalId"] = Guid.NewGuid() });
        AddUsers(new PortalUser("ann", "Ann Drafter", UserId));
        SaveFolder(FolderId, "ABC1234_Smith", jobId, null, _serverFiles);
        await StartPortalAsync();
        await SignInAsync("ann", "ABC");
    }
}
