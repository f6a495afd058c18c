// Stands in for the portal web server's job board: jobboard.json (one entry per job folder's
// workflow), jobboard-logs.json (one entry per status a board went through) and
// jobboard-defaults.json (assignee and due-date durations per status, kept by the data owner).
// Status values are kept as the client sends them; the client checks the transitions.
using System.Text.Json.Nodes;

namespace PortalServer;

public static class JobBoard
{
    static readonly string[] Fields =
        ["Id", "FolderId", "JobLogicalId", "Name", "Status", "CreateDate", "AssignedTo", "ProjectDue", "StatusDue", "StatusEntered"];

    public static void Map(WebApplication app, DataStore store)
    {
        app.MapGet("jobboard/all", () => Json.Ok(new JsonArray([.. store.List("jobboard").OfType<JsonObject>().Select(b =>
        {
            var item = (JsonObject)b.DeepClone();
            Json.Put(item, "SoldType", Json.P(store.FindJob(Json.G(b, "JobLogicalId"))?.Job, "SoldType")?.DeepClone() ?? 0);
            return (JsonNode)item;
        })])));

        app.MapGet("jobboard/defaults", () => Json.Ok(store.List("jobboard-defaults")));

        app.MapGet("jobboard/folder/{folderId:guid}", (Guid folderId) =>
            Json.Ok(store.List("jobboard").FirstOrDefault(b => Json.G(b, "FolderId") == folderId)?.DeepClone()));

        app.MapGet("jobboard/{id:guid}/logs", (Guid id) => Json.Ok(new JsonArray([.. store.List("jobboard-logs")
            .Where(l => Json.G(l, "JobBoardId") == id)
            .OrderBy(l => Json.S(l, "EnteredOn"), StringComparer.Ordinal)
            .Select(l => l!.DeepClone())])));

        app.MapPost("jobboard", async (HttpRequest request) =>
        {
            var body = await Json.Body(request);
            if (body is not JsonObject) return Results.BadRequest();
            lock (store.Gate)
            {
                var boards = store.List("jobboard");
                var board = Json.Pick(body, Fields);
                if (boards.Any(b => Json.G(b, "FolderId") is { } f && f == Json.G(board, "FolderId")))
                    return Results.Conflict("The folder has a job board.");
                if ((Json.G(board, "Id") ?? Guid.Empty) == Guid.Empty) board["Id"] = Guid.NewGuid();
                if (Json.G(board, "FolderId") is { } folderId && store.Folder(folderId) is { } folder)
                {
                    if (string.IsNullOrEmpty(Json.S(board, "Name"))) board["Name"] = Json.S(folder, "Name");
                    if ((Json.G(board, "JobLogicalId") ?? Guid.Empty) == Guid.Empty) board["JobLogicalId"] = Json.G(folder, "JobLogicalId");
                }
                board["FolderId"] ??= Guid.Empty;
                board["JobLogicalId"] ??= Guid.Empty;
                board["CreateDate"] = Json.Now();
                board["StatusEntered"] = Json.Now();
                boards.Add(board);
                store.Save("jobboard", boards);
                Log(store, board);
                return Json.Ok(board.DeepClone());
            }
        });

        app.MapPut("jobboard/{id:guid}", async (Guid id, HttpRequest request) =>
        {
            var body = await Json.Body(request);
            if (body is not JsonObject) return Results.BadRequest();
            lock (store.Gate)
            {
                var boards = store.List("jobboard");
                if (boards.OfType<JsonObject>().FirstOrDefault(b => Json.G(b, "Id") == id) is not { } board) return Results.NotFound();
                var statusChanged = !JsonNode.DeepEquals(Json.P(board, "Status"), Json.P(body, "Status"));
                Json.SetGiven(board, body, "Name");
                foreach (var field in new[] { "Status", "AssignedTo", "ProjectDue", "StatusDue" })
                {
                    Json.Put(board, field, Json.P(body, field)?.DeepClone());
                }
                if (statusChanged) board["StatusEntered"] = Json.Now();
                store.Save("jobboard", boards);
                if (statusChanged) Log(store, board);
                return Json.Ok(board.DeepClone());
            }
        });
    }

    /// <summary>Closes the board's open log entry and opens one for its current status.</summary>
    static void Log(DataStore store, JsonObject board)
    {
        var logs = store.List("jobboard-logs");
        var id = Json.G(board, "Id");
        foreach (var open in logs.OfType<JsonObject>().Where(l => Json.G(l, "JobBoardId") == id && Json.P(l, "ExitedOn") is null))
        {
            Json.Put(open, "ExitedOn", Json.Now());
        }
        logs.Add(new JsonObject
        {
            ["Id"] = Guid.NewGuid(),
            ["JobBoardId"] = id,
            ["Status"] = Json.P(board, "Status")?.DeepClone(),
            ["EnteredOn"] = Json.Now(),
            ["ExitedOn"] = null,
            ["AssignedTo"] = Json.P(board, "AssignedTo")?.DeepClone(),
        });
        store.Save("jobboard-logs", logs);
    }
}
