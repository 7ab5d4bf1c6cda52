using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Public profile
/// </summary>
public sealed record PolyPublicProfile
{
    /// <summary>
    /// Proxy wallet
    /// </summary>
    [JsonPropertyName("proxyWallet")]
    public string ProxyWallet { get; init; } = default!;

    /// <summary>
    /// Username
    /// </summary>
    [JsonPropertyName("name")]
    public string Name { get; init; } = default!;

    /// <summary>
    /// Creation date
    /// </summary>
    [JsonPropertyName("createdAt")]
    public string CreatedAt { get; init; } = default!;
}
