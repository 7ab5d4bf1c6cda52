// Stands in for the GalmeLia cloud service's tennis calls (api.cloud-service.example/v1/tennis/...): the live Betfair
// tennis matches with their scores, and a market's history. Every call needs the app key (X-GalmeLia-Key). One match
// is always in play, one point every pointSeconds: the seeded live match plays on from its seeded number of points,
// and when it ends the next match of the seed starts from its own, and so on round the seed.
using System.Text.Json;

namespace StandIn.App;

public sealed class CloudTennis : IStandIn
{
    static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    /// <summary>The points a whole match lasts: every match follows the same point pattern, so each lasts as long.</summary>
    static readonly int Length;

    static CloudTennis() => Score(int.MaxValue, 0, out Length);

    sealed record Match(string EventId, string Home, string Away, string Competition, bool Live, int PointsPlayed);

    readonly List<Match> _matches;
    readonly double _pointSeconds;
    readonly DateTimeOffset _started = DateTimeOffset.UtcNow;

    public CloudTennis()
    {
        var tennis = Seed.Load()["tennis"]!;
        _pointSeconds = (double)tennis["pointSeconds"]!;
        _matches = tennis["matches"]!.AsArray().Select(m => new Match((string)m!["eventId"]!, (string)m["home"]!,
            (string)m["away"]!, (string)m["competition"]!, (bool)m["live"]!, (int)m["pointsPlayed"]!)).ToList();
    }

    public void Map(WebApplication app)
    {
        var cloud = app.MapGroup("/v1/tennis").RequireHost("api.cloud-service.example");
        cloud.AddEndpointFilter(async (context, next) =>
            context.HttpContext.Request.Headers["X-GalmeLia-Key"].ToString().Length == 0
                ? Results.Json(new { error = "This build carries no cloud app key." }, Json, statusCode: 401)
                : await next(context));

        cloud.MapPost("/betfair/matches", (LiveRequest? request) => Live(request));
        cloud.MapPost("/betfair/scores", (LiveRequest? request) => Live(request));
        cloud.MapPost("/history", (HistoryRequest request) =>
        {
            var match = _matches.FirstOrDefault(m => m.EventId == request.BetfairEventId);
            var scores = match is null ? [] : History(match);
            var (favourite, ticks, trades) = MarketHistory.Of(request.Stock, request.MarketId);
            return Results.Json(new
            {
                favourite,
                ticks,
                trades,
                scores = Array.Empty<object>(),
                betfairScores = scores,
            }, Json);
        });
    }

    public sealed record LiveRequest(List<string>? EventIds);

    public sealed record HistoryRequest(string Stock, string MarketId, string? BetfairEventId);

    IResult Live(LiveRequest? request)
    {
        var now = DateTimeOffset.UtcNow;
        var matches = _matches
            .Where(m => request?.EventIds is not { Count: > 0 } ids || ids.Contains(m.EventId))
            .Select(m => new
            {
                eventId = m.EventId, home = m.Home, away = m.Away, competition = m.Competition,
                score = Score(Turn(m, now)?.Points, now.ToUnixTimeMilliseconds(), out _),
            });
        return Results.Json(new { matches, ms = now.ToUnixTimeMilliseconds() }, Json);
    }

    /// <summary>
    /// The points a match has played and when its turn began; null before its first turn. The seed's first live
    /// match plays first, from its seeded points to the end; then the next match of the seed plays from its seeded
    /// points, and after the last one the first again. A match waiting for its next turn stays finished.
    /// </summary>
    (int Points, DateTimeOffset From)? Turn(Match m, DateTimeOffset at)
    {
        var first = _matches.FindIndex(x => x.Live);
        if (first < 0)
            return null;
        int count = _matches.Count, place = (_matches.IndexOf(m) - first + count) % count;
        var turns = Enumerable.Range(0, count).Select(i => Length - _matches[(first + i) % count].PointsPlayed).ToList();
        long round = turns.Sum(), start = turns.Take(place).Sum();
        long since = (long)((at - _started).TotalSeconds / _pointSeconds) - start;
        if (since < 0)
            return null;
        return (m.PointsPlayed + (int)Math.Min(since % round, turns[place]),
            _started.AddSeconds((start + since / round * round) * _pointSeconds));
    }

    /// <summary>Every score of the match's current (or last) turn, one per point.</summary>
    List<object> History(Match m)
    {
        var now = DateTimeOffset.UtcNow;
        if (Turn(m, now) is not { } turn)
            return [Score(null, now.ToUnixTimeMilliseconds(), out _)];
        var (to, from) = turn;
        var scores = new List<object>();
        for (int n = m.PointsPlayed; n <= to; n++)
            scores.Add(Score(n, from.AddSeconds((n - m.PointsPlayed) * _pointSeconds).ToUnixTimeMilliseconds(), out _));
        return scores;
    }

    /// <summary>
    /// The score after a number of points, and the points played, fewer when the match ends first: best of three
    /// sets, a tiebreak at six games all. No points is a match not started yet. Who wins a point follows a fixed
    /// pattern that favours the server, so every caller sees the same match.
    /// </summary>
    static object Score(int? points, long ms, out int played)
    {
        played = 0;
        if (points is null)
            return new { ms, phase = "NotStarted", set = (int?)null, homeSets = 0, awaySets = 0, homeGames = 0, awayGames = 0,
                homePoints = "0", awayPoints = "0", serve = (string?)null, home = Side([], 0), away = Side([], 0) };

        int[] sets = new int[2], games = new int[2], pts = new int[2];
        var setGames = new List<int>[] { [], [] };
        int server = 0, breaks0 = 0, breaks1 = 0;
        bool finished = false;
        for (; played < points && !finished; played++)
        {
            bool tiebreak = games[0] == 6 && games[1] == 6;
            int winner = (int)((uint)(played * 2654435761u) >> 7) % 100 < 62 ? server : 1 - server;
            pts[winner]++;
            bool gameOver = tiebreak
                ? pts[winner] >= 7 && pts[winner] - pts[1 - winner] >= 2
                : pts[winner] >= 4 && pts[winner] - pts[1 - winner] >= 2;
            if (!gameOver) continue;

            if (!tiebreak && winner != server) { if (winner == 0) breaks0++; else breaks1++; }
            games[winner]++;
            pts[0] = pts[1] = 0;
            server = 1 - server;
            bool setOver = games[winner] == 7 || (games[winner] == 6 && games[1 - winner] <= 4);
            if (!setOver) continue;

            sets[winner]++;
            setGames[0].Add(games[0]);
            setGames[1].Add(games[1]);
            games[0] = games[1] = 0;
            finished = sets[winner] == 2;
        }

        bool tb = games[0] == 6 && games[1] == 6;
        return new
        {
            ms,
            phase = finished ? "Finished" : "InPlay",
            set = sets[0] + sets[1] + (finished ? 0 : 1),
            homeSets = sets[0], awaySets = sets[1], homeGames = games[0], awayGames = games[1],
            homePoints = Points(pts[0], pts[1], tb), awayPoints = Points(pts[1], pts[0], tb),
            serve = finished ? null : server == 0 ? "h" : "a",
            home = Side(setGames[0], breaks0),
            away = Side(setGames[1], breaks1),
        };
    }

    static string Points(int mine, int theirs, bool tiebreak)
    {
        if (tiebreak) return mine.ToString();
        if (mine >= 3 && theirs >= 3) return mine > theirs ? "AD" : "40";
        return mine switch { 0 => "0", 1 => "15", 2 => "30", _ => "40" };
    }

    static object Side(List<int> setGames, int breaks) => new { setGames, aces = (int?)null, doubleFaults = (int?)null, breaks };
}
