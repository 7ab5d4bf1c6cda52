using System;
using System.Collections.Generic;
using System.Linq;
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// The tokens of a CLOB market, as the operator reads them. In a Yes/No
/// market only the Yes token is a listed runner and deals on the No token
/// are booked on the Yes line; every other market lists all its tokens.
/// </summary>
public sealed class PolymarketLegs
{
    private readonly List<(string Id, string Title)> _tokens;
    private readonly bool _hidden;

    private PolymarketLegs(List<(string, string)> tokens, bool hidden)
    {
        _tokens = tokens;
        _hidden = hidden;
    }

    /// <summary>
    /// Tokens without an id are dropped; a Yes/No pair hides the No token,
    /// every other naming keeps all tokens listed.
    /// </summary>
    public static PolymarketLegs Of(IEnumerable<(string Id, string Title)> tokens)
    {
        // Order is kept, since IsYesNo and the hidden lookups read positions 0 and 1.
        List<(string Id, string Title)> listed = tokens.Where(t => !string.IsNullOrEmpty(t.Id)).ToList();
        return new PolymarketLegs(listed, IsYesNo(listed.Select(t => t.Title)));
    }

    public static bool IsYesNo(IEnumerable<string> names)
    {
        List<string> n = names.ToList();
        // This is order-sensitive: a "No", "Yes" pair is not treated as Yes/No and keeps both
        // tokens listed.
        return n.Count == 2 && string.Equals(n[0], "Yes", StringComparison.OrdinalIgnoreCase) && string.Equals(n[1], "No", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Whether the token is a listed runner; in a Yes/No market only the Yes token is.</summary>
    public bool IsRunner(string tokenId) { return !string.IsNullOrEmpty(tokenId) && (_hidden ? string.Equals(_tokens[0].Id, tokenId, StringComparison.Ordinal) : _tokens.Any(t => string.Equals(t.Id, tokenId, StringComparison.Ordinal))); }

    /// <summary>A deal naming either token resolves to the listed runner on the line being traded.</summary>
    public PolymarketLeg OnRunner(string tokenId, string title, StockSide side, decimal prob)
    {
        // An empty id passes through with the caller's title.
        if (string.IsNullOrEmpty(tokenId)) return new PolymarketLeg(string.Empty, title, side, prob);
        // Only the No token of a hidden pair with prob strictly between 0 and 1 is remapped.
        // Everything else keeps its id, falling back to the given title when the id is unknown.
        if (!_hidden || IsRunner(tokenId) || prob <= 0m || prob >= 1m || !string.Equals(_tokens[1].Id, tokenId, StringComparison.Ordinal)) return new PolymarketLeg(tokenId, TitleOf(tokenId) ?? title, side, prob);
        var (Id, Title) = _tokens[0];   // the trade of the No token books on the Yes line at the complement of its prob
        // Example: Back No at 0.30 becomes Lay Yes at 0.70.
        return new PolymarketLeg(Id, Title, side == StockSide.Lay ? StockSide.Back : StockSide.Lay, 1m - prob);
    }

    /// <summary>
    /// An unknown id yields a default tuple, so Title is null.
    /// </summary>
    private string TitleOf(string id) { return _tokens.FirstOrDefault(t => string.Equals(t.Id, id, StringComparison.Ordinal)).Title; }
}
