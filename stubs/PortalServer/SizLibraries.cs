// Stands in for the portal web server's SIZ libraries (sets of design-program .SIZ files a job can
// take): sizlibraries.json (the libraries, kept by the data owner), sizlibrary-files.json (the
// files' contents in sizlibraries/<fileId>) and sizlibrary-assignments.json (which library each job took).
using System.Text.Json.Nodes;

namespace PortalServer;

public static class SizLibraries
{
    public static void Map(WebApplication app, DataStore store)
    {
        app.MapGet("sizlibraries", () => Json.Ok(new JsonArray([.. store.List("sizlibraries")
            .OrderBy(l => Json.S(l, "Name"), StringComparer.OrdinalIgnoreCase).Select(l => l!.DeepClone())])));


        app.MapGet("sizlibraries/{id:guid}/files", (Guid id) => Json.Ok(new JsonArray([.. store.List("sizlibrary-files")
            .Where(f => Json.G(f, "LibraryId") == id)
            .OrderBy(f => Json.S(f, "FileName"), StringComparer.OrdinalIgnoreCase)
            .Select(f => (JsonNode)WithContent(store, f!))])));

        app.MapGet("sizlibraries/assigned/{jobLogicalId:guid}", (Guid jobLogicalId) =>
        {
            var assignment = store.List("sizlibrary-assignments").LastOrDefault(a => Json.G(a, "JobLogicalId") == jobLogicalId);
            if (assignment is null) return Results.NotFound();
            var dto = (JsonObject)assignment.DeepClone();
            dto["SizLibrary"] = store.List("sizlibraries").FirstOrDefault(l => Json.G(l, "Id") == Json.G(assignment, "LibraryId"))?.DeepClone();
            return Json.Ok(dto);
        });

        app.MapPost("sizlibraries/file/batch", async (HttpContext context) =>
        {
            var body = await Json.Body(context.Request);
            var results = new JsonArray();
            lock (store.Gate)
            {
                foreach (var file in Json.P(body, "Files") as JsonArray ?? [])
                {
                    var (id, error) = AddFile(store, Json.G(body, "LibraryId"), file, Auth.UserId(context, store));
                    results.Add(new JsonObject { ["FileName"] = Json.S(file, "FileName"), ["FileId"] = id, ["Success"] = error is null, ["ErrorMessage"] = error });
                }
            }
            var succeeded = results.Count(r => Json.B(r, "Success"));
            return Json.Ok(new JsonObject
            {
                ["LibraryId"] = Json.G(body, "LibraryId"), ["TotalFiles"] = results.Count, ["SuccessCount"] = succeeded,
                ["FailureCount"] = results.Count - succeeded, ["Results"] = results,
            });
        });



        app.MapDelete("sizlibraries/library/{id:guid}", (Guid id) =>
        {
            lock (store.Gate)
            {
                var libraries = store.List("sizlibraries");
                if (libraries.FirstOrDefault(l => Json.G(l, "Id") == id) is not { } library) return Results.NotFound();
                libraries.Remove(library);
                store.Save("sizlibraries", libraries);

                var files = store.List("sizlibrary-files");
                foreach (var file in files.Where(f => Json.G(f, "LibraryId") == id).ToList())
                {
                    files.Remove(file);
                    File.Delete(store.PathOf("sizlibraries", Json.G(file, "Id").ToString()!));
                }
                store.Save("sizlibrary-files", files);
                return Json.Ok(true);
            }
        });

        app.MapPost("sizlibraries/assign", async (HttpContext context) =>
        {
            var body = await Json.Body(context.Request);
            var jobLogicalId = Json.G(body, "JobLogicalId");
            var libraryId = Json.G(body, "LibraryId");
            lock (store.Gate)
            {
                if (store.FindJob(jobLogicalId) is null || !store.List("sizlibraries").Any(l => Json.G(l, "Id") == libraryId))
                    return Results.NotFound();
                var assignments = store.List("sizlibrary-assignments");
                foreach (var old in assignments.Where(a => Json.G(a, "JobLogicalId") == jobLogicalId).ToList()) assignments.Remove(old);
                var assignment = new JsonObject
                {
                    ["JobLogicalId"] = jobLogicalId, ["LibraryId"] = libraryId,
                    ["AddedBy"] = Json.G(body, "AddedBy") ?? Auth.UserId(context, store), ["AddedOn"] = Json.Now(),
                };
                assignments.Add(assignment);
                store.Save("sizlibrary-assignments", assignments);
                return Json.Ok(assignment.DeepClone());
            }
        });
    }

    /// <summary>
    /// Stores a library file from a SizLibraryFileDto (FileName, Content as Base64); a file of the
    /// same name in the library gets the new content. Returns the file's id or why it failed.
    /// </summary>
    static (Guid? Id, string? Error) AddFile(DataStore store, Guid? libraryId, JsonNode? dto, Guid userId)
    {
        var name = Path.GetFileName(Json.S(dto, "FileName"));
        if (libraryId is null || !store.List("sizlibraries").Any(l => Json.G(l, "Id") == libraryId)) return (null, "Unknown library.");
        if (string.IsNullOrEmpty(name)) return (null, "No file name.");
        byte[] content;
        try
        {
            content = Convert.FromBase64String(Json.S(dto, "Content") ?? string.Empty);
        }
        catch (FormatException)
        {
            return (null, "Content is not Base64.");
        }

        var files = store.List("sizlibrary-files");
        var file = files.OfType<JsonObject>().FirstOrDefault(f => Json.G(f, "LibraryId") == libraryId &&
                                                                   string.Equals(Json.S(f, "FileName"), name, StringComparison.OrdinalIgnoreCase));
        if (file is null)
        {
            file = new JsonObject { ["Id"] = Guid.NewGuid(), ["LibraryId"] = libraryId, ["FileName"] = name, ["CreatedBy"] = userId, ["CreatedOn"] = Json.Now() };
            files.Add(file);
        }
        var id = Json.G(file, "Id")!.Value;
        var path = store.PathOf("sizlibraries", id.ToString());
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllBytes(path, content);
        store.Save("sizlibrary-files", files);
        return (id, null);
    }

    static JsonObject WithContent(DataStore store, JsonNode file)
    {
        var dto = (JsonObject)file.DeepClone();
        var path = store.PathOf("sizlibraries", Json.G(file, "Id").ToString()!);
        dto["Content"] = File.Exists(path) ? Convert.ToBase64String(File.ReadAllBytes(path)) : null;
        return dto;
    }
}
