// Stands in for the company's portal web server: builds the web application (Kestrel, bound to
// 127.0.0.1 only) over a data folder and maps every route group. Tests call Build, then StartAsync,
// BaseAddress and StopAsync.
using System.Net;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace PortalServer;

public static class PortalServerApp
{
    /// <summary>
    /// Builds the server for the data folder (created if missing). Only the port of the url is
    /// used; the server always listens on 127.0.0.1. Port 0 picks a free port: read it back with
    /// BaseAddress after StartAsync.
    /// </summary>
    public static WebApplication Build(string dataFolder, string url)
    {
        var port = new Uri(url).Port;
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = [] });
        builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
        builder.Logging.SetMinimumLevel(LogLevel.Warning);

        var app = builder.Build();
        var store = new DataStore(dataFolder);

        DealerJobs.Map(app, store);
        Auth.Map(app, store);
        Folders.Map(app, store);
        SharedFiles.Map(app, store);
        JobBoard.Map(app, store);
        Tasks.Map(app, store);
        SizLibraries.Map(app, store);
        return app;
    }

    /// <summary>
    /// The address the started server listens on, with a trailing slash, e.g.
    /// http://127.0.0.1:41234/ (the clients use it as HttpClient.BaseAddress).
    /// </summary>
    public static Uri BaseAddress(WebApplication app)
    {
        var addresses = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses;
        return new Uri(addresses.First().TrimEnd('/') + "/");
    }
}
