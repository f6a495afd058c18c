// Stands in for the portal web server's cloud job folders and their files (007's sync, upload and
// open paths), the job look-ups and job info that go with them, and the job-folder search.
// A folder is folders/<id>.json; its files' contents are folders/<id>/<fileId>.
using System.IO.Compression;
using System.Text.Json.Nodes;

namespace PortalServer;

public static class Folders
{
    /// <summary>The status an uploaded file starts with (as the program's own new file models do).</summary>
    const string NewFileStatus = "Unknown";

    /// <summary>
    /// UploadFileDto.UploadFileStatus as sent back: the enum's numbers.
    /// </summary>
    const int UploadSucceeded = 0, UploadFailed = 1;

    public static void Map(WebApplication app, DataStore store)
    {
        // ---- jobs ----
        app.MapGet("joblogicalid", (string? dealerCode, string? number) =>
            Json.Ok(store.FindJob(dealerCode, number) is { } jf ? JsonValue.Create(jf.LogicalId) : null));

        app.MapGet("jobs", () => Json.Ok(new JsonArray([.. store.Jobs().Select(jf => (JsonNode)new JsonObject
        {
            ["Id"] = jf.LogicalId,
            ["DealerCode"] = Json.S(jf.Job, "DealerCode"),
            ["JobNumber"] = Json.S(jf.Job, "JobNumber"),
            ["ProjectName"] = Json.S(Json.P(jf.Job, "Info"), "ProjectName"),
        })])));


        app.MapGet("jobinfo/folderId", (Guid? folderId) =>
        {
            var folder = folderId is { } id ? store.Folder(id) : null;
            var jf = folder is null ? null : store.FindJob(Json.G(folder, "JobLogicalId"));
            return Json.Ok(jf is null ? null : JobInfoDto(jf, folder));
        });

        app.MapPut("jobinfo", async (HttpRequest request) =>
        {
            var body = await Json.Body(request);
            lock (store.Gate)
            {
                if (store.FindJob(Json.G(body, "JobLogicalId")) is not { } jf) return Results.NotFound();
                Json.SetGiven(jf.Job, body, "Tags", "ImportantNotes", "PurchaseOrderNotes");
                if (Json.S(body, "ProjectName") is { } projectName)
                {
                    if (Json.P(jf.Job, "Info") is not JsonObject info) Json.Put(jf.Job, "Info", info = new JsonObject());
                    Json.Put(info, "ProjectName", projectName);
                }
                jf.Save();
                return Json.Ok(JobInfoDto(jf, store.FolderOfJob(jf.LogicalId)));
            }
        });

        app.MapPut("jobinfo/quoteurl/{jobLogicalId:guid}", async (Guid jobLogicalId, HttpRequest request) =>
        {
            var url = await Json.TextBody(request);
            lock (store.Gate)
            {
                if (store.FindJob(jobLogicalId) is not { } jf) return Results.NotFound();
                Json.Put(jf.Job, "JobSheetQuoteUrl", url);
                jf.Save();
            }
            return Json.Ok(url);
        });

        // ---- folders ----
        app.MapGet("folders", () => Json.Ok(new JsonArray([.. store.Folders()
            .OrderByDescending(f => Json.S(f, "LastModifiedOn"), StringComparer.Ordinal)
            .Select(f => (JsonNode)FolderJobInfoDto(store, f))])));

        app.MapGet("folder/{id:guid}", (Guid id) =>
            store.Folder(id) is { } f ? Json.Ok(FolderDto(store, f)) : Results.NotFound());


        app.MapMethods("folder/existsbyjob/{jobLogicalId:guid}", ["HEAD"], (Guid jobLogicalId) =>
            store.FolderOfJob(jobLogicalId) is null ? Results.NotFound() : Results.Ok());

        app.MapPost("folder", async (HttpContext context) =>
        {
            var body = await Json.Body(context.Request);
            var name = Json.S(body, "Name");
            var jobLogicalId = Json.G(body, "JobLogicalId");
            lock (store.Gate)
            {
                if (string.IsNullOrWhiteSpace(name) || store.FindJob(jobLogicalId) is null)
                    return Results.BadRequest("Unknown job.");
                if (store.FolderOfJob(jobLogicalId!.Value) is not null)
                    return Results.Conflict("The job already has a folder.");

                var userId = Auth.UserId(context, store);
                var folder = new JsonObject
                {
                    ["Id"] = Guid.NewGuid(),
                    ["Name"] = name,
                    ["JobLogicalId"] = jobLogicalId,
                    ["CompanyId"] = Json.G(Auth.Current(context, store)?.User, "CompanyId") ?? Guid.Empty,
                    ["OwnedBy"] = null,
                    ["OwnedByDate"] = null,
                    ["CreatedOn"] = Json.Now(),
                    ["LastModifiedOn"] = Json.Now(),
                    ["LastModifiedBy"] = userId,
                    ["LastBuildingDescription"] = null,
                    ["AssemblyUrl"] = null,
                    ["BomUrl"] = null,
                    ["Files"] = new JsonArray(),
                };
                store.SaveFolder(folder);
                return Json.Ok(FolderDto(store, folder));
            }
        });

        app.MapPatch("folder/{id:guid}/ownedby", async (Guid id, HttpRequest request) =>
        {
            var owner = Json.G(await Json.Body(request), "OwnedBy");
            lock (store.Gate)
            {
                if (store.Folder(id) is not { } folder) return Results.NotFound();
                var current = Json.G(folder, "OwnedBy");
                if (owner is not null && current is not null && current != owner)
                    return Results.Conflict("The folder is owned by another user.");
                Json.Put(folder, "OwnedBy", owner);
                Json.Put(folder, "OwnedByDate", owner is null ? null : Json.Now());
                store.SaveFolder(folder);
                return Json.Ok(FolderDto(store, folder));
            }
        });

        MapUrl(app, store, "folder/bomurl/{id:guid}", "BomUrl");
        MapUrl(app, store, "folder/asmurl/{id:guid}", "AssemblyUrl");

        // ---- files ----
        app.MapGet("files/{folderId:guid}", (Guid folderId) =>
            store.Folder(folderId) is { } f ? Json.Ok(new JsonArray([.. LiveFiles(f).Select(x => x.DeepClone())])) : Results.NotFound());


        // Batch download: { "FileIds": [...] } -> a zip archive, one entry per file under its name.
        app.MapPost("files/batch", async (HttpRequest request) =>
        {
            var ids = (Json.P(await Json.Body(request), "FileIds") as JsonArray ?? [])
                .Select(n => Json.ToGuid(Json.Str(n))).OfType<Guid>().ToHashSet();
            using var buffer = new MemoryStream();
            using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, leaveOpen: true))
            {
                foreach (var folder in store.Folders())
                {
                    foreach (var file in LiveFiles(folder).Where(x => Json.G(x, "Id") is { } fid && ids.Contains(fid)))
                    {
                        var path = store.FileContentPath(Json.G(folder, "Id")!.Value, Json.G(file, "Id")!.Value);
                        if (!File.Exists(path)) continue;
                        var entry = zip.CreateEntry(Json.S(file, "Name")!);
                        if (DateTime.TryParse(Json.S(file, "ModifiedOn"), null, System.Globalization.DateTimeStyles.RoundtripKind, out var modified))
                            entry.LastWriteTime = modified.ToLocalTime();
                        await using var target = entry.Open();
                        await target.WriteAsync(await File.ReadAllBytesAsync(path));
                    }
                }
            }
            return Results.File(buffer.ToArray(), "application/zip", "files.zip");
        });

        // Multi-file upload: multipart/form-data, one file part "files" per file (its file name is
        // the file's name in the folder) and a part "metadata" holding the BulkUploadFileDto list
        // (Id, Path, FolderId) in the same order.
        app.MapPost("files/content", async (HttpContext context) =>
        {
            if (!context.Request.HasFormContentType) return Results.BadRequest("Expected multipart/form-data.");
            var form = await context.Request.ReadFormAsync();
            var metadata = string.IsNullOrEmpty(form["metadata"]) ? null : JsonNode.Parse(form["metadata"]!, Json.Options) as JsonArray;
            var userId = Auth.UserId(context, store);
            var results = new JsonArray();
            lock (store.Gate)
            {
                for (var i = 0; i < form.Files.Count; i++)
                {
                    var part = form.Files[i];
                    var name = Path.GetFileName(part.FileName);
                    var fileFolderId = metadata is not null && i < metadata.Count ? Json.G(metadata[i], "FolderId") : null;
                    var folder = fileFolderId is { } fid ? store.Folder(fid) : null;
                    if (folder is null || string.IsNullOrEmpty(name))
                    {
                        results.Add(UploadResult(null, name, null, UploadFailed, folder is null ? "Unknown folder." : "No file name."));
                        continue;
                    }

                    using var copy = new MemoryStream();
                    part.CopyTo(copy);
                    var bytes = copy.ToArray();
                    // A file the storage refuses is reported as failed; the other files go on.
                    try
                    {
                        var file = StoreFile(store, folder, name, bytes, userId);
                        store.SaveFolder(folder);
                        results.Add(UploadResult(Json.G(file, "Id"), name, Json.S(file, "Md5"), UploadSucceeded, null));
                    }
                    catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
                    {
                        results.Add(UploadResult(null, name, null, UploadFailed, ex.Message));
                    }
                }
            }
            return Json.Ok(new JsonObject { ["Files"] = results });
        });

        app.MapPatch("file/{id:guid}", async (Guid id, HttpRequest request) =>
        {
            var patch = await Json.Body(request);
            lock (store.Gate)
            {
                foreach (var folder in store.Folders())
                {
                    if (LiveFiles(folder).FirstOrDefault(x => Json.G(x, "Id") == id) is not { } file) continue;
                    // FilePatchDto replaces the whole workflow state: a null clears a field.
                    foreach (var field in new[] { "Status", "IssuedTo", "ReviewedBy", "ReviewedOn", "CheckedOutBy" })
                    {
                        Json.Put(file, field, Json.P(patch, field)?.DeepClone());
                    }
                    store.SaveFolder(folder);
                    return Json.Ok(file.DeepClone());
                }
            }
            return Results.NotFound();
        });

        // ---- find job: jobfolderscans.json, the job folders the machines reported ----
        app.MapGet("jobfolders/search", (string? searchTerm) => Json.Ok(new JsonArray([.. store.List("jobfolderscans")
            .Where(s => string.IsNullOrEmpty(searchTerm) ||
                        (Json.S(s, "FolderName") ?? string.Empty).Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ||
                        (Json.S(s, "FolderPath") ?? string.Empty).Contains(searchTerm, StringComparison.OrdinalIgnoreCase))
            .Select(s => (JsonNode)Json.Pick(s, "MachineName", "FolderName", "FolderPath", "LastModified"))])));
    }

    static void MapUrl(WebApplication app, DataStore store, string route, string property) =>
        app.MapPut(route, async (Guid id, HttpRequest request) =>
        {
            var url = await Json.TextBody(request);
            lock (store.Gate)
            {
                if (store.Folder(id) is not { } folder) return Results.NotFound();
                Json.Put(folder, property, url);
                store.SaveFolder(folder);
            }
            return Json.Ok(true);
        });

    /// <summary>Writes the content as the folder's file of that name (a new file, or a new version of it).</summary>
    internal static JsonObject StoreFile(DataStore store, JsonObject folder, string name, byte[] bytes, Guid userId)
    {
        var folderId = Json.G(folder, "Id")!.Value;
        if (Json.P(folder, "Files") is not JsonArray files) Json.Put(folder, "Files", files = []);
        var file = LiveFiles(folder).FirstOrDefault(x => string.Equals(Json.S(x, "Name"), name, StringComparison.OrdinalIgnoreCase));
        if (file is null)
        {
            file = new JsonObject
            {
                ["Id"] = Guid.NewGuid(), ["Name"] = name, ["ModifiedOn"] = null, ["ModifiedBy"] = null,
                ["Status"] = NewFileStatus, ["IssuedTo"] = null, ["ReviewedBy"] = null, ["ReviewedOn"] = null,
                ["CheckedOutBy"] = null, ["Md5"] = null, ["Deleted"] = null, ["FolderId"] = folderId, ["IsReadOnly"] = false,
            };
            files.Add(file);
        }

        var path = store.FileContentPath(folderId, Json.G(file, "Id")!.Value);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllBytes(path, bytes);
        Json.Put(file, "Md5", DataStore.Md5(bytes));
        Json.Put(file, "ModifiedOn", Json.Now());
        Json.Put(file, "ModifiedBy", userId);
        Json.Put(folder, "LastModifiedOn", Json.Now());
        Json.Put(folder, "LastModifiedBy", userId);
        return file;
    }

    static JsonObject UploadResult(Guid? id, string? name, string? md5, int status, string? error) => new()
    {
        ["Id"] = id ?? Guid.Empty, ["Name"] = name, ["Md5"] = md5, ["Status"] = status, ["ErrorMessage"] = error,
    };

    static IEnumerable<JsonObject> LiveFiles(JsonObject folder) =>
        (Json.P(folder, "Files") as JsonArray ?? []).OfType<JsonObject>().Where(f => Json.P(f, "Deleted") is null);

    /// <summary>FolderDto: the folder, its live files, and what the job adds (quote URL, sold type, project, tags).</summary>
    static JsonObject FolderDto(DataStore store, JsonObject folder)
    {
        var dto = (JsonObject)folder.DeepClone();
        var files = LiveFiles(folder).ToList();
        Json.Put(dto, "Files", new JsonArray([.. files.Select(f => f.DeepClone())]));
        Json.Put(dto, "FileCount", files.Count);
        Json.Put(dto, "HasDxfFile", files.Any(f => Path.GetExtension(Json.S(f, "Name")).Equals(".dxf", StringComparison.OrdinalIgnoreCase)));
        var job = store.FindJob(Json.G(folder, "JobLogicalId"))?.Job;
        Json.Put(dto, "JobSheetQuoteUrl", Json.S(job, "JobSheetQuoteUrl"));
        Json.Put(dto, "SoldType", Json.P(job, "SoldType")?.DeepClone() ?? 0);
        Json.Put(dto, "ProjectName", Json.S(Json.P(job, "Info"), "ProjectName"));
        Json.Put(dto, "Tags", Json.S(job, "Tags"));
        return dto;
    }

    /// <summary>FolderJobInfoDto: the folder without its file list, with the job's info under JobInfoDto.</summary>
    static JsonObject FolderJobInfoDto(DataStore store, JsonObject folder)
    {
        var dto = FolderDto(store, folder);
        dto.Remove("Files");
        var jf = store.FindJob(Json.G(folder, "JobLogicalId"));
        Json.Put(dto, "JobInfoDto", jf is null ? null : JobInfoDto(jf, folder));
        return dto;
    }

    /// <summary>JobInfoDto: the job's info fields plus its portal fields and its cloud folder.</summary>
    internal static JsonObject JobInfoDto(JobFile jf, JsonObject? folder)
    {
        var dto = Json.P(jf.Job, "Info")?.DeepClone() as JsonObject ?? new JsonObject();
        Json.Put(dto, "JobLogicalId", jf.LogicalId);
        Json.Put(dto, "CloudFolderId", Json.G(folder, "Id"));
        Json.Put(dto, "DealerCode", Json.S(jf.Job, "DealerCode"));
        Json.Put(dto, "JobNumber", Json.S(jf.Job, "JobNumber"));
        Json.Put(dto, "ProjectName", Json.S(dto, "ProjectName"));
        foreach (var name in new[] { "Tags", "ImportantNotes", "PurchaseOrderNotes", "JobSheetQuoteUrl" })
        {
            Json.Put(dto, name, Json.S(jf.Job, name));
        }
        Json.Put(dto, "SoldType", Json.P(jf.Job, "SoldType")?.DeepClone() ?? 0);
        return dto;
    }
}
