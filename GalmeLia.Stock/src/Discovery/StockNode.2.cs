namespace GalmeLia.Stock.Discovery;

using GalmeLia.Stock.Markets;

/// <summary>
/// One node of the navigable Betfair stock tree: a type, or an event (race) nested under
/// its type. Ids are namespaced with <see cref="StockNodeId"/> so the flat API ids (a
/// type id and an event id can in principle share a value) never collide.
/// </summary>
public sealed class StockNode
{
    /// <summary>
    /// Namespaced as "{kind}:{value}" by StockNodeId.Make, for example "t:7" or "e:7", keeping a
    /// type and an event with the same API id apart.
    /// </summary>
    public required string Id { get; init; }

    public required string Name { get; init; }

    /// <summary>Depth in the tree: a type or an event.</summary>
    public StockNodeLevel Level { get; init; }

    /// <summary>Whether lazy expansion would reveal children.</summary>
    public bool HasChildren { get; init; }

    /// <summary>The parent's id (<see cref="StockNodeId"/>); null for a top-level type.</summary>
    public string? ParentId { get; init; }

    /// <summary>The number of children under a type; null when unknown.</summary>
    public int? ChildCount { get; init; }

    /// <summary>When the race or event starts; null for a type.</summary>
    public DateTimeOffset? StartAt { get; init; }

    /// <summary>Whether the event is currently in play.</summary>
    public bool InPlay { get; init; }

    /// <summary>The event country; null for a type.</summary>
    public string? Country { get; init; }

    /// <summary>The logo URL; null when there is none.</summary>
    public string? LogoUrl { get; init; }

    /// <summary>The event's market status; null when none is known.</summary>
    public StockMarketState? State { get; init; }

    /// <summary>The event's market; null when none is known.</summary>
    public StockMarket? Market { get; init; }
}

/// <summary>
/// Namespaced node ids. The API hands back a type or event known only by its flat id, so
/// <see cref="StockNode.ParentId"/> joins a child to its group within the merged tree.
/// </summary>
public static class StockNodeId
{
    /// <summary>
    /// Kind prefixes are single letters without ':' so Make output round-trips through TryParse.
    /// </summary>
    public const string Type = "t";

    public const string Event = "e";

    public const string Market = "m";

    /// <summary>Build the namespaced node id, "{kind}:{value}".</summary>
    public static string Make(string kind, string value) => $"{kind}:{value}";

    /// <summary>Split a namespaced node id back into its kind and value.</summary>
    public static bool TryParse(string id, out string kind, out string value)
    {
        // The out values are set before any return, so callers see empty strings rather than stale
        // data when parsing fails.
        kind = string.Empty;
        value = string.Empty;
        if (string.IsNullOrEmpty(id))
        {
            return false;
        }

        // The first colon splits, so the kind never contains ':' but the value may; "e:1:2" parses
        // as kind "e", value "1:2".
        var separator = id.IndexOf(':');
        // A missing colon, an empty kind (":5") or an empty value ("t:") is rejected so both parts
        // are always non-empty on success.
        if (separator <= 0 || separator == id.Length - 1)
        {
            return false;
        }

        kind = id[..separator];
        value = id[(separator + 1)..];
        return true;
    }
}
