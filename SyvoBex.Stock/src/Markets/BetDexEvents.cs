using System.Text.Json.Serialization;
using SyvoBex.Net.Api;
using SyvoBex.Net.Api.Enums;
using SyvoBex.Stock.Games;
using SyvoBex.Stock.Stream;

namespace SyvoBex.Stock.Markets;

/// <summary>
/// Building the BetDex event from whatever the paths hand us: a search
/// result from the SDK, or plain strings and a start.
/// </summary>
internal static class BetDexEvents
{
    /// <summary>An event from plain strings and a start, sport when known.</summary>
    public static BetDexEvent Of(string id, string? name, DateTimeOffset? start, string? sportId, string? sportName = null) => new()
    {
        Id = id,
        Name = name,
        SportId = sportId,
        SportName = sportName,
        StartAt = start?.ToUnixTimeMilliseconds(),
        GameId = id,
    };

    /// <summary>An event from an API result, its sport read through its group.</summary>
    public static BetDexEvent Of(EventSummary e, IReadOnlyList<EventGroupSummary>? groups,
        IReadOnlyList<SubcategorySummary>? subcategories)
    {
        var sport = BetDexSports.Of(e, groups, subcategories);
        // The sport is null when its group or subcategory cannot be resolved, and the event is
        // still built. GameId is the event id, the same id BetDexGames uses for GameId.
        return Of(e.Id, e.Name, e.ExpectedStartTime, sport?.Id, sport?.Name);
    }
}
