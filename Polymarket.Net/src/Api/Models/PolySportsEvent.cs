using System;
using System.Text.Json.Serialization;
using Polymarket.Net.Api;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// WebSocket sports message
/// </summary>
public sealed record PolySportsMessage
{
    /// <summary>
    /// The game id
    /// </summary>
    [JsonPropertyName("gameId")]
    [JsonConverter(typeof(LooseStringConverter))]
    public string GameId { get; init; } = default!;

    /// <summary>
    /// League abbreviation
    /// </summary>
    [JsonPropertyName("leagueAbbreviation")]
    public string League { get; init; } = default!;

    /// <summary>
    /// Home team
    /// </summary>
    [JsonPropertyName("homeTeam")]
    public string HomeTeam { get; init; } = default!;

    /// <summary>
    /// Away team
    /// </summary>
    [JsonPropertyName("awayTeam")]
    public string AwayTeam { get; init; } = default!;

    /// <summary>
    /// Status
    /// </summary>
    [JsonPropertyName("status")]
    public string Status { get; init; } = default!;

    /// <summary>
    /// Whether the event is currently live
    /// </summary>
    [JsonPropertyName("live")]
    public bool? Live { get; init; }

    /// <summary>
    /// Whether the event has ended
    /// </summary>
    [JsonPropertyName("ended")]
    public bool? Ended { get; init; }

    /// <summary>
    /// Current score if available
    /// </summary>
    [JsonPropertyName("score")]
    public string? Score { get; init; }

    /// <summary>
    /// Game period
    /// </summary>
    [JsonPropertyName("period")]
    public string? Period { get; init; }

    /// <summary>
    /// Elapsed time in the period
    /// </summary>
    [JsonPropertyName("elapsed")]
    public string? Elapsed { get; init; }

    /// <summary>
    /// Finished at timestamp if available
    /// </summary>
    [JsonPropertyName("finishedAt")]
    public DateTimeOffset? FinishedAt { get; init; }

    /// <summary>
    /// Finished timestamp if available
    /// </summary>
    [JsonPropertyName("finishedTimestamp")]
    public DateTimeOffset? FinishedTimestamp { get; init; }

    /// <summary>
    /// Current turn
    /// </summary>
    [JsonPropertyName("turn")]
    public string? Turn { get; init; }

    /// <summary>
    /// Metadata game identifier
    /// </summary>
    [JsonPropertyName("metadataGameId")]
    public string? MetadataGameId { get; init; }

    /// <summary>
    /// Event state
    /// </summary>
    [JsonPropertyName("eventState")]
    public PolySportsState? EventState { get; init; }
}

/// <summary>
/// Sports event state
/// </summary>
public sealed record PolySportsState
{
    /// <summary>
    /// Event-state type
    /// </summary>
    [JsonPropertyName("type")]
    public string? Type { get; init; }

    /// <summary>
    /// Tournament name
    /// </summary>
    [JsonPropertyName("tournamentName")]
    public string? TournamentName { get; init; }

    /// <summary>
    /// Tennis round
    /// </summary>
    [JsonPropertyName("tennisRound")]
    public string? TennisRound { get; init; }
}
