/*
 * One book level: a price and the size available at it, both required decimals.
 */
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models;

public sealed record ClobLevel
{
    [JsonPropertyName("price")]
    public required decimal Price { get; init; }

    [JsonPropertyName("size")]
    public required decimal Size { get; init; }
}
