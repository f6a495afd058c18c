// Stands in for the portal web server's dealer-job routes that 006's PortalApi calls (007's
// IPortalApi calls the same): job info, replacement strings, insulation/shipping, zip-code
// distances, quote URL. Paths arrive as the client writes them, not URL-escaped.
using System.Reflection;
using System.Text.Json.Nodes;

namespace PortalServer;

public static class DealerJobs
{
    const double EarthRadiusMiles = 3958.8;

    public static void Map(WebApplication app, DataStore store)
    {
        app.MapGet("jobdealer/Info/{dealer}/{job}", (string dealer, string job) =>
        {
            if (store.FindJob(dealer, job) is not { Job: var j }) return Results.NotFound();
            var info = Json.P(j, "Info")?.DeepClone() as JsonObject ?? new JsonObject();
            if (string.IsNullOrEmpty(Json.S(info, "JobNumber"))) Json.Put(info, "JobNumber", Json.S(j, "JobNumber"));
            return Json.Ok(info);
        });

        app.MapGet("jobdealer/ReplacementStrings/{dealer}/{job}", (string dealer, string job) =>
            store.FindJob(dealer, job) is { Job: var j } ? Json.Ok(Json.P(j, "ReplacementStrings")?.DeepClone() ?? new JsonObject()) : Results.NotFound());

        app.MapGet("jobdealer/InsulationShipping/{dealer}/{job}", (string dealer, string job) =>
            store.FindJob(dealer, job) is { Job: var j } ? Json.Ok(Json.P(j, "InsulationShipping")?.DeepClone() ?? new JsonObject()) : Results.NotFound());

        app.MapGet("job/ZipCodes/{zips}", (string zips, string? destination) =>
        {
            var table = ZipTable(store);
            var to = Coordinates(table, destination);
            var result = new JsonObject();
            foreach (var zip in zips.Replace("%2C", ",", StringComparison.OrdinalIgnoreCase).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var from = Coordinates(table, zip);
                double? miles = from is { } a && to is { } b ? Haversine(a, b) : null;
                result[zip] = new JsonObject { ["Distance"] = miles };
            }
            return Json.Ok(result);
        });

        app.MapPut("jobdealer/QuoteUrl/{dealer}/{job}", async (string dealer, string job, HttpRequest request) =>
        {
            var quoteUrl = (string?)(await request.ReadFormAsync())["quoteUrl"];
            lock (store.Gate)
            {
                if (store.FindJob(dealer, job) is not { } jf) return Results.NotFound();
                Json.Put(jf.Job, "JobSheetQuoteUrl", quoteUrl);
                jf.Save();
            }
            return Results.Text(quoteUrl ?? string.Empty);
        });
    }

    /// <summary>
    /// The zip codes the server knows: the table shipped with it, then zipcodes.json of the data
    /// folder (same shape: { "zip": { "Latitude": .., "Longitude": .. } }) adding or replacing.
    /// </summary>
    static JsonObject ZipTable(DataStore store)
    {
        using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PortalServer.zipcodes.json")!;
        var table = (JsonObject)JsonNode.Parse(stream, Json.Options, Json.DocOptions)!;
        if (DataStore.Read(store.PathOf("zipcodes.json")) is JsonObject extra)
        {
            foreach (var kv in extra) table[kv.Key] = kv.Value?.DeepClone();
        }
        return table;
    }

    static (double Lat, double Lon)? Coordinates(JsonObject table, string? zip)
    {
        if (string.IsNullOrWhiteSpace(zip)) return null;
        zip = zip.Trim();
        if (zip.Length > 5 && zip[5] == '-') zip = zip[..5];
        var entry = table[zip];
        return double.TryParse(Json.S(entry, "Latitude"), System.Globalization.CultureInfo.InvariantCulture, out var lat) &&
               double.TryParse(Json.S(entry, "Longitude"), System.Globalization.CultureInfo.InvariantCulture, out var lon)
            ? (lat, lon)
            : null;
    }

    /// <summary>Great-circle distance in miles.</summary>
    static double Haversine((double Lat, double Lon) a, (double Lat, double Lon) b)
    {
        static double Rad(double deg) => deg * Math.PI / 180;
        var dLat = Rad(b.Lat - a.Lat);
        var dLon = Rad(b.Lon - a.Lon);
        var h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(Rad(a.Lat)) * Math.Cos(Rad(b.Lat)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
        return 2 * EarthRadiusMiles * Math.Asin(Math.Sqrt(h));
    }
}
