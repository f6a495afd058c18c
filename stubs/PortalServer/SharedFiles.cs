// Stands in for the portal web server's shared files of a job (files shared with the customer):
// sharedfiles.json lists them, their contents are sharedfiles/<id>, each served back at its Url.
using System.Text.Json.Nodes;

namespace PortalServer;

public static class SharedFiles
{
    public static void Map(WebApplication app, DataStore store)
    {
        app.MapGet("sharedfiles/{jobLogicalId:guid}", (Guid jobLogicalId) =>
            Json.Ok(new JsonArray([.. OfJob(store, jobLogicalId).Select(f => f.DeepClone())])));

        app.MapGet("sharedfiles/file/{id:guid}", (Guid id) =>
        {
            var file = store.List("sharedfiles").FirstOrDefault(f => Json.G(f, "Id") == id);
            var path = store.PathOf("sharedfiles", id.ToString());
            return file is not null && File.Exists(path)
                ? Results.File(File.ReadAllBytes(path), "application/octet-stream", Json.S(file, "Name"))
                : Results.NotFound();
        });

        // multipart/form-data, one file part per file; a file of the same name is replaced.
        app.MapPost("sharedfiles/{jobLogicalId:guid}/content", async (Guid jobLogicalId, HttpRequest request) =>
        {
            if (!request.HasFormContentType) return Results.BadRequest("Expected multipart/form-data.");
            var form = await request.ReadFormAsync();
            var baseUrl = $"{request.Scheme}://{request.Host}{request.PathBase}/";
            lock (store.Gate)
            {
                if (store.FindJob(jobLogicalId) is not { } jf) return Results.NotFound();
                var list = store.List("sharedfiles");
                foreach (var part in form.Files)
                {
                    var name = Path.GetFileName(part.FileName);
                    if (string.IsNullOrEmpty(name)) continue;
                    var old = list.FirstOrDefault(f => Json.G(f, "JobLogicalId") == jobLogicalId &&
                                                       string.Equals(Json.S(f, "Name"), name, StringComparison.OrdinalIgnoreCase));
                    if (old is not null) list.Remove(old);

                    var id = Guid.NewGuid();
                    var path = store.PathOf("sharedfiles", id.ToString());
                    Directory.CreateDirectory(Path.GetDirectoryName(path)!);
                    using (var target = File.Create(path)) part.CopyTo(target);
                    list.Add(new JsonObject
                    {
                        ["Id"] = id,
                        ["LogicalId"] = Guid.NewGuid(),
                        ["JobLogicalId"] = jobLogicalId,
                        ["Name"] = name,
                        ["CreationDateTime"] = Json.Now(),
                        ["Url"] = $"{baseUrl}sharedfiles/file/{id}",
                    });
                }
                store.Save("sharedfiles", list);

                return Json.Ok(new JsonObject
                {
                    ["JobId"] = jf.LogicalId,
                    ["JobLogicalId"] = jf.LogicalId,
                    ["JobNumber"] = Json.S(jf.Job, "JobNumber"),
                    ["Files"] = new JsonArray([.. OfJob(store, jobLogicalId).Select(f => f.DeepClone())]),
                });
            }
        });
    }

    static IEnumerable<JsonNode> OfJob(DataStore store, Guid jobLogicalId) =>
        store.List("sharedfiles").OfType<JsonObject>().Where(f => Json.G(f, "JobLogicalId") == jobLogicalId)
            .OrderBy(f => Json.S(f, "Name"), StringComparer.OrdinalIgnoreCase);
}
