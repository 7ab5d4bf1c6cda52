using Polymarket.Net.Api.Enums;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Data;

/// <summary>
/// Data trade
/// </summary>
public sealed record PolyDataTrade
{
    /// <summary>
    /// The proxy wallet address associated with the trade
    /// </summary>
    [JsonPropertyName("proxy_wallet")]
    public required string ProxyWallet { get; init; }
    /// <summary>
    /// The side of the trade
    /// </summary>
    [JsonPropertyName("side")]
    [JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
    public required PolySide Side { get; init; }
    /// <summary>
    /// Token id (aka asset in websocket messages and subgraphs)
    /// </summary>
    [JsonPropertyName("token_id")]
    public required string TokenId { get; init; }
    /// <summary>
    /// The condition id associated with the trade
    /// </summary>
    [JsonPropertyName("condition_id")]
    public required string ConditionId { get; init; }
    /// <summary>
    /// The size of the trade
    /// </summary>
    [JsonPropertyName("size")]
    public required decimal Size { get; init; }
    /// <summary>
    /// The price of the trade
    /// </summary>
    [JsonPropertyName("price")]
    public required decimal Price { get; init; }
    /// <summary>
    /// The timestamp of the trade (in seconds)
    /// </summary>
    [JsonPropertyName("timestamp")]
    public required long Timestamp { get; init; }
    /// <summary>
    /// The title of the trade
    /// </summary>
    [JsonPropertyName("title")]
    public required string Title { get; init; }
    /// <summary>
    /// The slug of the trade
    /// </summary>
    [JsonPropertyName("slug")]
    public required string Slug { get; init; }
    /// <summary>
    /// The icon associated with the trade
    /// </summary>
    [JsonPropertyName("icon")]
    public required string Icon { get; init; }
    /// <summary>
    /// The slug of the event
    /// </summary>
    [JsonPropertyName("event_slug")]
    public required string EventSlug { get; init; }
    /// <summary>
    /// The outcome of the trade
    /// </summary>
    [JsonPropertyName("outcome")]
    public required string Outcome { get; init; }
    /// <summary>
    /// The index of the outcome
    /// </summary>
    [JsonPropertyName("outcome_index")]
    public required int OutcomeIndex { get; init; }
    /// <summary>
    /// Name
    /// </summary>
    [JsonPropertyName("name")]
    public required string Name { get; init; }
    /// <summary>
    /// Pseudonym
    /// </summary>
    [JsonPropertyName("pseudonym")]
    public required string Pseudonym { get; init; }
    /// <summary>
    /// Bio
    /// </summary>
    [JsonPropertyName("bio")]
    public required string Bio { get; init; }
    /// <summary>
    /// Profile image url
    /// </summary>
    [JsonPropertyName("profile_image")]
    public required string ProfileImage { get; init; }
    /// <summary>
    /// Profile image url (optimized)
    /// </summary>
    [JsonPropertyName("profile_image_optimized")]
    public required string ProfileImageOptimized { get; init; }
    /// <summary>
    /// Transaction hash
    /// </summary>
    [JsonPropertyName("transaction_hash")]
    public required string TransactionHash { get; init; }
}
