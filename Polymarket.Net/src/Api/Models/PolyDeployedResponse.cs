using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>
/// Deployment check of proxy wallet
/// </summary>
public sealed record PolyDeployedResponse
{
    /// <summary>
    /// Is the proxy wallet deployed
    /// </summary>
    [JsonPropertyName("deployed")]
    public bool? Deployed { get; init; }
}
