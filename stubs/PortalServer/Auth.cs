// Stands in for the portal web server's sign-in: POST login checks the user name and password
// against users.json of the data folder and opens a session with an expiry; GET session/keepalive
// extends it. The session id travels as the PortalSession cookie.
using System.Text.Json.Nodes;

namespace PortalServer;

public static class Auth
{
    public const string CookieName = "PortalSession";
    static readonly TimeSpan Lifetime = TimeSpan.FromMinutes(30);

    public static void Map(WebApplication app, DataStore store)
    {
        app.MapPost("login", async (HttpContext context) =>
        {
            var credentials = await Json.Body(context.Request);
            var userName = Json.S(credentials, "Username");
            var password = Json.S(credentials, "Password");
            var dealerCode = Json.S(credentials, "DealerCode");

            var users = Users(store);
            var user = users.FirstOrDefault(u =>
                string.Equals(Json.S(u, "UserName"), userName, StringComparison.OrdinalIgnoreCase) &&
                Json.S(u, "Password") == password &&
                (string.IsNullOrEmpty(Json.S(u, "DealerCode")) ||
                 string.Equals(Json.S(u, "DealerCode"), dealerCode, StringComparison.OrdinalIgnoreCase)));
            if (userName is null || user is null)
            {
                return Results.Text("Invalid user name or password.", statusCode: StatusCodes.Status401Unauthorized);
            }

            var session = new Session { Id = Guid.NewGuid().ToString("N"), User = user, ExpirationTime = DateTime.UtcNow + Lifetime };
            store.Sessions[session.Id] = session;
            context.Response.Cookies.Append(CookieName, session.Id, new CookieOptions { HttpOnly = true });

            var employees = new JsonArray();
            foreach (var u in users.OrderBy(u => Json.S(u, "FullName")))
            {
                employees.Add(Person(u));
            }
            return Json.Ok(new JsonObject { ["Session"] = SessionDto(session, dealerCode), ["Employees"] = employees });
        });

        app.MapGet("session/keepalive", (HttpContext context) =>
        {
            if (Current(context, store) is not { } session) return Results.Unauthorized();
            var now = DateTime.UtcNow;
            session.ExpirationTime = now + Lifetime;
            return Json.Ok(JsonValue.Create(now));
        });
    }

    /// <summary>
    /// users.json: [{ "UserName", "Password", "FullName", "LogicalId", "DealerCode" (optional),
    /// "IsSysAdmin" }]; a user without LogicalId gets one computed from the user name.
    /// </summary>
    static List<JsonObject> Users(DataStore store) =>
        store.List("users").OfType<JsonObject>().Select(u =>
        {
            var copy = (JsonObject)u.DeepClone();
            if (Json.G(copy, "LogicalId") is null) Json.Put(copy, "LogicalId", DataStore.StableGuid("user/" + Json.S(copy, "UserName")?.ToUpperInvariant()));
            return copy;
        }).ToList();

    static JsonObject Person(JsonObject user) => new()
    {
        ["LogicalId"] = Json.G(user, "LogicalId"),
        ["FullName"] = Json.S(user, "FullName") ?? Json.S(user, "UserName"),
        ["UserName"] = Json.S(user, "UserName"),
    };

    static JsonObject SessionDto(Session session, string? dealerCode) => new()
    {
        ["SessionId"] = session.Id,
        ["UserLogicalId"] = Json.G(session.User, "LogicalId"),
        ["UserName"] = Json.S(session.User, "UserName"),
        ["FullName"] = Json.S(session.User, "FullName") ?? Json.S(session.User, "UserName"),
        ["DealerCode"] = Json.S(session.User, "DealerCode") ?? dealerCode,
        ["IsSysAdmin"] = Json.B(session.User, "IsSysAdmin"),
        ["ExpirationTime"] = session.ExpirationTime,
    };

    /// <summary>The caller's session while it has not expired, else null.</summary>
    public static Session? Current(HttpContext context, DataStore store)
    {
        var id = context.Request.Cookies[CookieName];
        return id is not null && store.Sessions.TryGetValue(id, out var session) && session.ExpirationTime >= DateTime.UtcNow ? session : null;
    }

    /// <summary>The signed-in caller's LogicalId (Guid.Empty when the request carries no live session).</summary>
    public static Guid UserId(HttpContext context, DataStore store) =>
        Current(context, store) is { } s ? Json.G(s.User, "LogicalId") ?? Guid.Empty : Guid.Empty;
}
