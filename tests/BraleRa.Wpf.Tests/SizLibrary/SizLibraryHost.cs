using System.Diagnostics;
using System.Text;
using System.Text.Json.Nodes;
using BraleRa.Wpf.Model.SizLibrary;
using BraleRa.Wpf.ViewModels.SizLibrary;

namespace BraleRa.Wpf.Tests.SizLibrary;

/// <summary>
/// The SIZ library part of the program as App.xaml.cs joins it (same registrations), over an
/// in-process portal replacement in a temp folder, with a job "open" on a temp job folder and a
/// signed-in user.
/// </summary>
sealed class SizLibraryHost() : ProgramRig("sizlib")
{
    public string JobFolder => Path.Combine(Root, "job");
    public Guid JobId { get; } = Guid.NewGuid();
    public Guid UserId { get; } = Guid.NewGuid();
    public ISizLibraryService Libraries => Get<ISizLibraryService>();
    public IEnumerable<string> Notes => Get<INotificationService>().LiveToasts.Select(t => t.Message);

    public static async Task<SizLibraryHost> StartAsync()
    {
        var host = new SizLibraryHost();
        Directory.CreateDirectory(host.JobFolder);
        host.AddJob("D1", "J1", new() { ["JobLogicalId"] = host.JobId });
        await host.StartPortalAsync();
        host.JoinServices(registry =>
        {
            registry.RegisterInstance<IJobDataService>(new OpenedJob { FolderPath = host.JobFolder, JobLogicalId = host.JobId });
            foreach (var type in new[] { typeof(JobControlViewModel), typeof(OpenApplyLibraryViewModel), typeof(ManageLibraryViewModel), typeof(EditLibraryViewModel) })
                registry.Register(type, type);
        });
        host.Auth.Session = new SessionDto(host.UserId, "tester", DateTime.UtcNow.AddHours(1), false);
        return host;
    }

    /// <summary>A library of the portal (sizlibraries.json) with these files, uploaded through the service in one batch; returns its id.</summary>
    public async Task<Guid> AddLibraryAsync(string name, params (string Name, string Text)[] files)
    {
        var id = Guid.NewGuid();
        var libraries = Store.List("sizlibraries");
        libraries.Add(new JsonObject { ["Id"] = id, ["Name"] = name, ["CreatedBy"] = UserId, ["CreatedOn"] = DateTime.UtcNow });
        Store.Save("sizlibraries", libraries);
        var models = files.Select(f => new SizLibraryFileModel { FileName = f.Name, Content = Encoding.UTF8.GetBytes(f.Text) }).ToList();
        Assert.True(await Libraries.AddLibraryFilesAsync(id, models, batchUpload: true));
        return id;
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
}
