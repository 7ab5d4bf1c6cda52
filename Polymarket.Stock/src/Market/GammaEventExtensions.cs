using Polymarket.Net.Api.Models;

namespace Polymarket.Stock.Market;

/// <summary>Gamma event to stock event, live and finished distinctions.</summary>
internal static class GammaEventExtensions
{
    /// <summary>Started and not finished.</summary>
    public static bool IsLive(this GammaEvent e) => e.Ended != true && e.Live == true;

    /// <summary>
    /// The flag can be late while the markets already closed, so an event
    /// whose markets are all finished or resolved counts as finished too.
    /// </summary>
    public static bool IsFinished(this GammaEvent e)
    {
        // The explicit flag wins. If it is not set, the markets decide.
        if (e.Ended == true) return true;
        // An event with no markets is never finished by this rule, because All would be true on an
        // empty list.
        var markets = e.Markets ?? [];
        return markets.Count > 0 && markets.All(m => m.IsFinished() || m.HasResult());
    }

    /// <summary>
    /// A slate mixes markets in different states; the earliest start wins.
    /// </summary>
    public static DateTimeOffset? EventStart(this GammaEvent e) => (e.Markets ?? [])
        .Select(m => PolyTimes.Parse(m.GameStartTime))
        .Where(t => t.HasValue)
        .Select(t => t!.Value)
        .ToList() is { Count: > 0 } starts
            ? starts.Min()
            : null;

    public static string? WithoutLeague(string? text, string? league)
    {
        // A null or empty league leaves the text unchanged.
        if (text is null || league is not { Length: > 0 }) return text;
        var prefix = league + ": ";
        // Ordinal and case-sensitive. Example: league "NBA" turns "NBA: Lakers vs Celtics" into
        // "Lakers vs Celtics", but "nba: ..." is kept whole.
        return text.StartsWith(prefix, StringComparison.Ordinal) ? text[prefix.Length..] : text;
    }

    /// <summary>
    /// Throws when the event has no id.
    /// </summary>
    public static PolymarketEvent ToStockEvent(this GammaEvent e)
    {
        // The earliest market start, in Unix milliseconds.
        long? startAt = null;
        foreach (var m in e.Markets ?? [])
        {
            // StartTime falls back to eventStartTime. EventStart reads only gameStartTime, so the
            // two can disagree on the same event.
            var start = m.StartTime();
            if (start is null) continue;
            var unix = start.Value.ToUnixTimeMilliseconds();
            // Keeps the minimum. Markets without any start are skipped, and StartAt stays null if
            // none has one.
            if (startAt is null || unix < startAt.Value) startAt = unix;
        }

        // The same league later strips market titles through stockEvent.League, so both titles
        // lose the same prefix.
        var eventLeague = e.EventMetadata?.League;
        return new PolymarketEvent
        {
            Id = e.Id ?? throw new InvalidDataException("Gamma event came without id"),
            Name = WithoutLeague(e.Title, eventLeague),
            League = eventLeague,
            StartAt = startAt,
            GameId = e.GameId
        };
    }
}
