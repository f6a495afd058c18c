// Stands in for the portal web server's database: JSON files in the data folder (one list file per
// kind, one file per job under jobs/, one file per folder under folders/), file contents beside
// them, and the JSON helpers the routes share.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace PortalServer;

public sealed class DataStore
{
    static readonly JsonSerializerOptions Indented = new() { WriteIndented = true };

    public DataStore(string root)
    {
        Root = Path.GetFullPath(root);
        Directory.CreateDirectory(Root);
    }

    public string Root { get; }

    /// <summary>One lock for every read-modify-write of the data files.</summary>
    public object Gate { get; } = new();

    /// <summary>Signed-in sessions by session id (kept in memory, like a server's session cache).</summary>
    public ConcurrentDictionary<string, Session> Sessions { get; } = new();

    public string PathOf(params string[] parts) => Path.Combine([Root, .. parts]);

    /// <summary>The list kept in &lt;name&gt;.json (an empty list when the file is missing).</summary>
    public JsonArray List(string name) => Read(PathOf(name + ".json")) as JsonArray ?? [];

    public void Save(string name, JsonNode node) => Write(PathOf(name + ".json"), node);

    public static JsonNode? Read(string path) =>
        File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path), Json.Options, Json.DocOptions) : null;

    public static void Write(string path, JsonNode node)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, node.ToJsonString(Indented));
    }

    // ---- jobs: jobs/*.json, one job a file ----

    public IEnumerable<JobFile> Jobs()
    {
        var dir = PathOf("jobs");
        if (!Directory.Exists(dir)) yield break;
        foreach (var file in Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal))
        {
            if (Read(file) is JsonObject job) yield return new JobFile(file, job);
        }
    }

    public JobFile? FindJob(string? dealerCode, string? jobNumber) =>
        Jobs().FirstOrDefault(j =>
            string.Equals(Json.S(j.Job, "DealerCode"), dealerCode, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(Json.S(j.Job, "JobNumber"), jobNumber, StringComparison.OrdinalIgnoreCase));

    public JobFile? FindJob(Guid? jobLogicalId) => Jobs().FirstOrDefault(j => JobLogicalId(j.Job) == jobLogicalId);

    /// <summary>
    /// The job's JobLogicalId as its file gives it; a job file without one gets an id computed
    /// from its dealer code and number, the same on every run.
    /// </summary>
    public static Guid JobLogicalId(JsonObject job) =>
        Json.G(job, "JobLogicalId") ??
        StableGuid($"job/{Json.S(job, "DealerCode")?.ToUpperInvariant()}/{Json.S(job, "JobNumber")?.ToUpperInvariant()}");

    public static Guid StableGuid(string text) => new(MD5.HashData(Encoding.UTF8.GetBytes(text)));

    // ---- folders: folders/<id>.json, the files' contents in folders/<id>/<fileId> ----

    public IEnumerable<JsonObject> Folders()
    {
        var dir = PathOf("folders");
        if (!Directory.Exists(dir)) yield break;
        foreach (var file in Directory.GetFiles(dir, "*.json"))
        {
            if (Read(file) is JsonObject folder) yield return folder;
        }
    }

    public JsonObject? Folder(Guid id) => Read(PathOf("folders", id + ".json")) as JsonObject;

    public void SaveFolder(JsonObject folder) => Write(PathOf("folders", Json.G(folder, "Id") + ".json"), folder);

    public string FileContentPath(Guid folderId, Guid fileId) => PathOf("folders", folderId.ToString(), fileId.ToString());

    public JsonObject? FolderOfJob(Guid jobLogicalId) =>
        Folders().Where(f => Json.G(f, "JobLogicalId") == jobLogicalId)
            .OrderBy(f => Json.S(f, "CreatedOn"), StringComparer.Ordinal).FirstOrDefault();

    /// <summary>MD5 of the bytes, Base64 as the program's own hashing gives it.</summary>
    public static string Md5(byte[] bytes) => Convert.ToBase64String(MD5.HashData(bytes));
}

public sealed record JobFile(string Path, JsonObject Job)
{
    public Guid LogicalId => DataStore.JobLogicalId(Job);

    public void Save() => DataStore.Write(Path, Job);
}

public sealed class Session
{
    public required string Id { get; init; }
    public required JsonObject User { get; init; }
    public DateTime ExpirationTime { get; set; }
}

public static class Json
{
    public static readonly JsonNodeOptions Options = new() { PropertyNameCaseInsensitive = true };
    public static readonly JsonDocumentOptions DocOptions = new() { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

    /// <summary>A property of an object, the name matched without regard to case.</summary>
    public static JsonNode? P(JsonNode? node, string name)
    {
        if (node is not JsonObject o) return null;
        foreach (var kv in o)
        {
            if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
        }
        return null;
    }

    public static string? S(JsonNode? node, string name) => Str(P(node, name));

    /// <summary>A value as text: a JSON string unquoted, any other value as its JSON.</summary>
    public static string? Str(JsonNode? value) =>
        value is not JsonValue v ? null
        : v.GetValueKind() == JsonValueKind.String ? JsonSerializer.Deserialize<string>(v.ToJsonString())
        : v.ToJsonString();

    public static Guid? G(JsonNode? node, string name) => ToGuid(S(node, name));

    public static Guid? ToGuid(string? text) => Guid.TryParse(text, out var g) ? g : null;

    public static bool B(JsonNode? node, string name) =>
        P(node, name) is JsonValue v && (v.TryGetValue<bool>(out var b) ? b : bool.TryParse(Str(v), out b) && b);

    public static JsonValue Now() => JsonValue.Create(DateTime.UtcNow);

    /// <summary>A new object holding the named properties of src (null where src lacks one), under these names.</summary>
    public static JsonObject Pick(JsonNode? src, params string[] names)
    {
        var o = new JsonObject();
        foreach (var name in names) o[name] = P(src, name)?.DeepClone();
        return o;
    }

    /// <summary>Copies onto target each named property that src gives with a value other than null.</summary>
    public static void SetGiven(JsonObject target, JsonNode? src, params string[] names)
    {
        foreach (var name in names)
        {
            if (P(src, name) is { } value) Put(target, name, value.DeepClone());
        }
    }

    /// <summary>Sets a property, dropping any copy of it spelled in another case.</summary>
    public static void Put(JsonObject target, string name, JsonNode? value)
    {
        if (!target.ContainsKey(name)) Remove(target, name);
        target[name] = value;
    }

    static void Remove(JsonObject target, string name)
    {
        foreach (var key in target.Select(kv => kv.Key).Where(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase)).ToList())
        {
            target.Remove(key);
        }
    }

    public static IResult Ok(JsonNode? node) => Results.Text(node?.ToJsonString() ?? "null", "application/json");

    /// <summary>The request body as JSON.</summary>
    public static async Task<JsonNode?> Body(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, Options, DocOptions);
    }

    /// <summary>A text sent as a JSON string.</summary>
    public static async Task<string?> TextBody(HttpRequest request) => Str(await Body(request));
}
