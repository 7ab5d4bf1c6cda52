// Stands in for Betfair's InPlayService (ips.betfair.com/inplayservice/v1/): scores for several events and one
// event's timeline, served from the scores in Betfair/seed.json.
using System.Text.Json.Nodes;

namespace StandIn.Betfair;

public sealed class BetfairScores(BetfairExchange x)
{
    public void Map(WebApplication app)
    {
        RouteGroupBuilder ips = app.MapGroup("/inplayservice/v1").RequireHost("ips.betfair.com");
        ips.MapGet("/scores", (string? eventIds) =>
        {
            HashSet<string> wanted = (eventIds ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToHashSet();
            return Results.Json(new JsonArray(x.Seed.Scores.Where(s => wanted.Contains(BetfairRest.Id(s))).Select(s =>
            {
                // The scores call carries no timeline; eventTimeline does.
                JsonObject state = (JsonObject)s.DeepClone();
                state.Remove("updateDetails");
                return (JsonNode)state;
            }).ToArray()));
        });
        ips.MapGet("/eventTimeline", (string? eventId) =>
            x.Seed.Scores.FirstOrDefault(s => BetfairRest.Id(s) == eventId) is { } score
                ? Results.Json(score.DeepClone())
                : Results.Json((object?)null));
    }
}
