using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Cancel order body
/// </summary>
public sealed record PolyCancelOrderBody
{
    /// <summary>
    /// Id of the order to cancel
    /// </summary>
    [JsonPropertyName("orderID")]
    public required string OrderId { get; init; }
}
