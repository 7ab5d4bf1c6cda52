using System.Text.Json;
using Polymarket.Net.Api;

namespace Polymarket.Stock.Market;

/// <summary>
/// Gamma string fields that hold JSON arrays, parsed and paired into runners.
/// </summary>
internal static class PolyJson
{
    /// <summary>
    /// The runners of one binary market: `outcomes` lists the titles in token
    /// order ("["Over", "Under"]"), `clobTokenIds` the ids to trade them by.
    /// </summary>
    public static List<(string TokenId, string Outcome)> Tokens(string? outcomesJson, string? tokenIdsJson)
    {
        var names = StringArray(outcomesJson);
        var ids = StringArray(tokenIdsJson);

        var tokens = new List<(string TokenId, string Outcome)>();
        // Example: two ids with three names gives an empty list. Ids and names are paired strictly
        // by index.
        if (ids.Count == 0 || ids.Count != names.Count) return tokens; // uneven lists cannot be paired
        for (var i = 0; i < ids.Count; i++) tokens.Add((ids[i], names[i]));
        return tokens;
    }

    /// <summary>
    /// An empty list on blank input or a format drift - both leave the market
    /// without runners instead of throwing.
    /// </summary>
    public static List<string> StringArray(string? json)
    {
        // Blank input never reaches the deserializer.
        if (string.IsNullOrWhiteSpace(json)) return [];
        try
        {
            // The JSON literal null deserializes to null and becomes an empty list.
            return JsonSerializer.Deserialize(json, PolymarketJsonContext.Default.ListString) ?? [];
        }
        catch (JsonException)
        {
            // Only JsonException is caught. For example, ["a", 1] fails on the number and yields
            // an empty list.
            return [];
        }
    }
}
