using System.Text.Json;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Models;

namespace Polymarket.Stock.Stream;

/// <summary>Outbound subscribe frame for the market channel; it carries no credentials.</summary>
public sealed class PolyMarketSubscribeFrame
{
    /// <summary>Defaults to <c>subscribe</c>.</summary>
    [JsonPropertyName("operation")]
    public string Operation { get; set; } = "subscribe";

    /// <summary>CLOB token ids to subscribe to.</summary>
    [JsonPropertyName("assets_ids")]
    public IReadOnlyList<string> AssetsIds { get; set; } = [];
}

/// <summary>Credentials carried inside the user channel's subscribe frame.</summary>
public sealed class PolyUserAuthBody
{
    /// <summary>API key.</summary>
    [JsonPropertyName("apiKey")]
    public string ApiKey { get; set; } = string.Empty;

    /// <summary>API secret.</summary>
    [JsonPropertyName("secret")]
    public string Secret { get; set; } = string.Empty;

    /// <summary>API passphrase.</summary>
    [JsonPropertyName("passphrase")]
    public string Passphrase { get; set; } = string.Empty;
}

/// <summary>
/// Outbound subscribe frame for the user channel.
/// </summary>
public sealed class PolyUserSubscribeFrame
{
    /// <summary>Condition ids to scope delivery; left out of the frame when null.</summary>
    [JsonPropertyName("markets")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public IReadOnlyList<string>? Markets { get; set; }

    /// <summary>Auth credentials.</summary>
    [JsonPropertyName("auth")]
    public PolyUserAuthBody Auth { get; set; } = new();

    /// <summary>Defaults to <c>user</c>.</summary>
    [JsonPropertyName("type")]
    public string Type { get; set; } = "user";
}

/// <summary>Book reset helper.</summary>
internal static class SortedBookExtensions
{
    /// <summary>Replaces the side contents with one fresh snapshot; levels with a non-positive size are dropped.</summary>
    public static void Replace(this SortedDictionary<decimal, decimal> book, List<ClobLevel>? levels)
    {
        // Clearing first makes this a full snapshot replace, so a price missing from the new list
        // cannot survive from the old book.
        book.Clear();
        // A null list leaves the side empty rather than unchanged.
        if (levels is null) return;
        foreach (var level in levels)
        {
            // Zero or negative sizes are never stored, so every key left in the map is a live
            // level.
            if (level.Size <= 0m) continue;
            // Indexer assignment keeps the last size when a price repeats, where Add would throw.
            book[level.Price] = level.Size;
        }
    }
}
