namespace GalmeLia.Stock.Discovery;

/// Fully-qualified string ids for the rows the orchestrator hands around:
/// <c>t:&lt;nav&gt;</c>, <c>e:&lt;eventId&gt;</c>, <c>m:&lt;marketId&gt;</c>. Vendor ids stay opaque;
/// the prefix only says what kind of row it is — and stops a nav id and an event id
/// ever sharing the same string.
public static class StockNodeId
{
    public const string Type = "t";
    public const string Event = "e";
    public const string Market = "m";

    public static string Make(string kind, string value) => $"{kind}:{value}";

    /// <summary>Split a "&lt;kind&gt;:&lt;value&gt;" id. False on anything without both parts.</summary>
    public static bool TryParse(string id, out string kind, out string value)
    {
        kind = string.Empty;
        value = string.Empty;
        if (string.IsNullOrEmpty(id))
            return false;
        // Splits at the first colon, so a value may carry colons of its own: "m:a:b" yields kind
        // "m", value "a:b".
        var p = id.IndexOf(':');
        // -1 (no colon) and 0 (empty kind) fail here, as does a trailing colon with nothing after
        // it.
        if (p <= 0 || p == id.Length - 1)
            return false;
        kind = id[..p];
        value = id[(p + 1)..];
        return true;
    }
}
