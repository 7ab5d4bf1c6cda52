using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

public sealed class GammaEvent
{
    public string Id { get; init; } = "";
    public string Title { get; init; } = "";
    public string Slug { get; init; } = "";
    public DateTimeOffset? StartDate { get; init; }
    public DateTimeOffset? EndDate { get; init; }
    public decimal? Volume { get; init; }
    /// <summary>
    /// Stays the empty list when the markets field is absent, so callers can iterate it without a
    /// null check.
    /// </summary>
    public List<GammaMarket> Markets { get; init; } = [];

    /// <summary>
    /// Like GameId, this id may arrive as a number or a string and is kept as a string.
    /// </summary>
    [JsonConverter(typeof(LooseStringConverter))]
    public string? ParentEventId { get; init; }

    public List<GammaTag> Tags { get; init; } = [];

    /// <summary>Game event correlation id, sent as either a string or a number.</summary>
    [JsonConverter(typeof(LooseStringConverter))]
    public string? GameId { get; init; }

    /// <summary>Team or league logo URL.</summary>
    public string? Icon { get; init; }

    /// <summary>Whether the event is live.</summary>
    public bool? Live { get; init; }

    /// <summary>Game over flag on sports events.</summary>
    public bool? Ended { get; init; }

    /// <summary>Current score on live events (format varies by sport).</summary>
    public string? Score { get; init; }

    /// <summary>Game period/phase descriptor (sport-dependent).</summary>
    public string? Period { get; init; }

    public List<GammaTeam> Teams { get; init; } = [];

    public GammaEventMetadata? EventMetadata { get; init; }
}

/// <summary>Sports events' metadata; League prefixes the event and market titles.</summary>
public sealed class GammaEventMetadata
{
    public string? League { get; init; }
}
