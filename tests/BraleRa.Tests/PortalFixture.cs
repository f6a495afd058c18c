/*
 * Starts the portal server in-process for every test in the "portal" collection and points the
 * portal client at it. InitializeAsync writes one job file into a new temp folder, builds the
 * server on a port the OS picks, starts it, and then stores its base address in the PortalApiUrl
 * app setting. All tests in the collection share this one instance, and DisposeAsync stops the
 * server when they are done.
 */
using System.Configuration;
using Microsoft.AspNetCore.Builder;
using PortalServer;

namespace BraleRa.Tests;

/// <summary>
/// The portal server started in-process on 127.0.0.1 over a temporary data folder holding one job
/// (ABC / ABC12345), and 006's PortalApi pointed at it through its PortalApiUrl setting.
/// </summary>
public sealed class PortalFixture : IAsyncLifetime
{
    /// <summary>
    /// Eight hex characters of a new GUID give each run its own data folder.
    /// </summary>
    public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "braleratests-portal-" + Guid.NewGuid().ToString("N")[..8]);
    WebApplication app;

    public async Task InitializeAsync()
    {
        Directory.CreateDirectory(Path.Combine(DataFolder, "jobs"));
        // The file is named after the lowercased job number, and the quote-URL test reads this
        // same file back to find the URL the server saved.
        File.WriteAllText(Path.Combine(DataFolder, "jobs", "abc12345.json"), """
        {
          "DealerCode": "ABC",
          "JobNumber": "ABC12345",
          "Info": {
            "CustomerName": "Acme Storage", "ProjectName": "Shop", "SoldDate": "2024-01-10",
            "DeliveryAddress": { "Name": "Acme", "AddressLine1": "100 Main St", "AddressLine3": "Austin TX 78701" },
            "Accessories": [ { "Quantity": 2, "Name": "Walk Door 3070" } ]
          },
          "ReplacementStrings": { "_ShipToZip": "78701", "_ShipToStreetCityZip": "100 Main St, Austin, TX 78701" },
          "InsulationShipping": { "Roof": "4in VR" }
        }
        """);
        // Port 0 makes the OS pick a free port, so the real address is only known once the app has
        // started.
        app = PortalServerApp.Build(DataFolder, "http://127.0.0.1:0");
        await app.StartAsync();
        // This must run after StartAsync, because BaseAddress reads the port the running app
        // actually bound.
        ConfigurationManager.AppSettings["PortalApiUrl"] = PortalServerApp.BaseAddress(app).AbsoluteUri;
    }

    public async Task DisposeAsync() => await app.DisposeAsync();
}

[CollectionDefinition("portal")]
public class PortalCollection : ICollectionFixture<PortalFixture>;
