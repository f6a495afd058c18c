using System.Text.Json.Nodes;
using BraleRa.Wpf.Services.FileParser;
using BraleRa.Wpf.Services.FolderWatcher;
using PortalServer;

namespace BraleRa.Wpf.Tests.JobFolder;

/// <summary>
/// One test's world: the program's services over the portal replacement with two users, one signed
/// in; the working directory is Root (the download roots are relative to it here).
/// </summary>
public sealed class Portal : ProgramRig
{
    public const string User = "anna", OtherUser = "bob";
    private readonly string _previousDirectory = Environment.CurrentDirectory;

    private Portal() : base("jobfolder")
    {
        AddUsers(new(User, "Anna"), new(OtherUser, "Bob"));
        Environment.CurrentDirectory = Root;
    }

    /// <summary>Starts the portal (then takes it down when asked), joins the services and signs in.</summary>
    public static async Task<Portal> StartAsync(bool serverDown = false)
    {
        var portal = new Portal();
        await portal.StartPortalAsync();
        portal.JoinServices();
        // MainViewModel's constructor takes these two, which subscribes them to the job data.
        portal.Get<IJobFolderWatcherManager>();
        portal.Get<IFileChangeParsingManager>();
        await portal.SignInAsync(User);
        if (serverDown)
        {
            await portal.StopPortalAsync();
        }
        return portal;
    }

    /// <summary>A job of the portal (jobs/*.json); returns its JobLogicalId.</summary>
    public Guid AddJob(string dealerCode, string jobNumber, SoldType soldType = SoldType.NotSold, JsonObject? more = null)
    {
        var job = more ?? new JsonObject();
        job["SoldType"] = (int)soldType;
        return base.AddJob(dealerCode, jobNumber, job);
    }

    /// <summary>A cloud folder of the job holding these files (contents stored beside it); returns its id.</summary>
    public Guid AddFolder(string name, Guid jobLogicalId, Guid? ownedBy, params (string Name, string Text)[] files)
    {
        var id = Guid.NewGuid();
        SaveFolder(id, name, jobLogicalId, ownedBy,
            files.Select(f => ServerFile(id, f.Name, f.Text, new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc), Guid.Empty)));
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

    public override async ValueTask DisposeAsync()
    {
        Environment.CurrentDirectory = _previousDirectory;
        await base.DisposeAsync();
    }
}
