// Stands in for the portal web server's job tasks: tasks.json in the data folder.
using System.Text.Json.Nodes;

namespace PortalServer;

public static class Tasks
{
    static readonly string[] Fields =
        ["Id", "Content", "TargetLogicalId", "TargetFullName", "JobLogicalId", "JobNumber", "CreateDate", "Completed", "CompletedDate", "DueDate"];

    public static void Map(WebApplication app, DataStore store)
    {
        app.MapGet("tasks", (Guid jobId) => Json.Ok(new JsonArray([.. store.List("tasks")
            .Where(t => Json.G(t, "JobLogicalId") == jobId)
            .OrderBy(t => Json.S(t, "CreateDate"), StringComparer.Ordinal)
            .Select(t => t!.DeepClone())])));

        app.MapPost("task", async (HttpRequest request) =>
        {
            var body = await Json.Body(request);
            if (body is not JsonObject) return Results.BadRequest();
            lock (store.Gate)
            {
                var tasks = store.List("tasks");
                var task = Json.Pick(body, Fields);
                task["Id"] = Guid.NewGuid();
                task["CreateDate"] = Json.Now();
                task["Completed"] ??= false;
                if (string.IsNullOrEmpty(Json.S(task, "JobNumber")) && store.FindJob(Json.G(task, "JobLogicalId")) is { } jf)
                    task["JobNumber"] = Json.S(jf.Job, "JobNumber");
                tasks.Add(task);
                store.Save("tasks", tasks);
                return Json.Ok(task.DeepClone());
            }
        });

        app.MapPut("task/{id:guid}", async (Guid id, HttpRequest request) =>
        {
            var body = await Json.Body(request);
            if (body is not JsonObject) return Results.BadRequest();
            lock (store.Gate)
            {
                var tasks = store.List("tasks");
                if (tasks.OfType<JsonObject>().FirstOrDefault(t => Json.G(t, "Id") == id) is not { } task) return Results.NotFound();
                foreach (var field in Fields.Except(["Id", "CreateDate", "JobLogicalId", "JobNumber"]))
                {
                    Json.Put(task, field, Json.P(body, field)?.DeepClone());
                }
                task["Completed"] ??= false;
                store.Save("tasks", tasks);
                return Json.Ok(task.DeepClone());
            }
        });

        app.MapDelete("task/{id:guid}", (Guid id) =>
        {
            lock (store.Gate)
            {
                var tasks = store.List("tasks");
                if (tasks.FirstOrDefault(t => Json.G(t, "Id") == id) is not { } task) return Results.NotFound();
                tasks.Remove(task);
                store.Save("tasks", tasks);
                return Json.Ok(true);
            }
        });
    }
}
