// Stands in for the company's portal web server. Start:
//   dotnet run --project stubs/PortalServer -- --urls http://127.0.0.1:5080 --data <folder>
using PortalServer;

var url = "http://127.0.0.1:5080";
var data = Path.Combine(Environment.CurrentDirectory, "portal-data");
for (var i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--urls") url = args[++i].Split(';')[0];
    else if (args[i] == "--data") data = args[++i];
}

var app = PortalServerApp.Build(data, url);
await app.StartAsync();
Console.WriteLine($"Portal server listening on {PortalServerApp.BaseAddress(app)} with data in {Path.GetFullPath(data)}");
await app.WaitForShutdownAsync();
