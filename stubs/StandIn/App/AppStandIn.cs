// Stands in for GalmeLia's own servers that GalmeLia.App calls: the terms (terms.example/api/v1/terms), the telemetry
// (telemetry.example/api/v1/telemetry) and the update feed with its packages (updates.example/api/v1/update,
// /download/...). Stand-in controls, for tests only, live under /standin/ on the same hosts.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace StandIn.App;

public sealed class AppStandIn : IStandIn
{
    static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    readonly object _gate = new();
    readonly string _revision;
    readonly string _text;
    string _latest;
    string _minimum;
    HashSet<string> _disabled;
    // Telemetry batches received, newest last, and the time until which posts are refused.
    readonly List<JsonObject> _batches = [];
    DateTimeOffset _outageUntil = DateTimeOffset.MinValue;

    public AppStandIn()
    {
        var seed = Seed.Load();
        _revision = (string)seed["terms"]!["revision"]!;
        _text = (string)seed["terms"]!["text"]!;
        var update = seed["update"]!;
        _latest = (string)update["latest"]!;
        _minimum = (string)update["minimum"]!;
        _disabled = update["disabled"]!.AsArray().Select(v => (string)v!).ToHashSet();
    }

    public void Map(WebApplication app)
    {
        var terms = app.MapGroup("").RequireHost("terms.example");
        terms.MapGet("/api/v1/terms", () => Results.Json(new { revision = _revision, text = _text }, Json));

        var telemetry = app.MapGroup("").RequireHost("telemetry.example");
        telemetry.MapPost("/api/v1/telemetry", async (HttpContext ctx) =>
        {
            JsonObject? body;
            try { body = await JsonSerializer.DeserializeAsync<JsonObject>(ctx.Request.Body); }
            catch (JsonException) { return Results.BadRequest(new { error = "body is not JSON" }); }
            if (body?["install"] is null || body["events"] is not JsonArray)
                return Results.BadRequest(new { error = "not a telemetry batch" });
            lock (_gate)
            {
                if (DateTimeOffset.UtcNow < _outageUntil)
                    return Results.StatusCode(503);
                body["platform"] = ctx.Request.Query["platform"].ToString();
                body["version"] = ctx.Request.Query["version"].ToString();
                _batches.Add(body);
            }
            return Results.Json(new { accepted = true }, Json);
        });
        // Tests read what arrived for an install, and make the server refuse posts for a while.
        telemetry.MapGet("/standin/received", (string install) =>
        {
            lock (_gate)
                return Results.Json(_batches.Where(b => (string?)b["install"] == install).ToList(), Json);
        });
        telemetry.MapPost("/standin/outage", (double seconds) =>
        {
            lock (_gate) _outageUntil = DateTimeOffset.UtcNow.AddSeconds(seconds);
            return Results.Ok();
        });

        var updates = app.MapGroup("").RequireHost("updates.example");
        updates.MapGet("/api/v1/update", (HttpContext ctx) =>
        {
            string platform = ctx.Request.Query["platform"].ToString();
            string version = ctx.Request.Query["version"].ToString();
            lock (_gate)
            {
                bool supported = !Version.TryParse(version, out var running) || running >= Version.Parse(_minimum);
                var package = Package(_latest);
                return Results.Json(new
                {
                    version = _latest,
                    supported,
                    disabled = _disabled.Contains(version),
                    url = $"https://updates.example/download/GalmeLia-{_latest}-{(platform.Length > 0 ? platform : "any")}",
                    sha256 = Convert.ToHexString(SHA256.HashData(package)),
                }, Json);
            }
        });
        updates.MapGet("/download/GalmeLia-{version}-{platform}", (string version, string platform) =>
            Results.File(Package(version), "application/octet-stream"));
        // Tests set what the feed offers: the newest version, the oldest supported one and the switched-off ones.
        updates.MapPost("/standin/feed", (string latest, string? minimum, string? disabled) =>
        {
            lock (_gate)
            {
                _latest = latest;
                _minimum = minimum ?? "0.0.0";
                _disabled = (disabled ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToHashSet();
            }
            return Results.Ok();
        });
    }

    /// <summary>The package of a version: a few bytes naming it, so its hash is stable.</summary>
    static byte[] Package(string version) => Encoding.UTF8.GetBytes($"GalmeLia {version} stand-in package\n");
}

/// <summary>The App folder's seed file.</summary>
static class Seed
{
    public static JsonNode Load() =>
        JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "App", "seed.json")))!;
}
