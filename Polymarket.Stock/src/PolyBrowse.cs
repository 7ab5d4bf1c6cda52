namespace Polymarket.Stock;

/// <summary>
/// How deep a multi-page browse pages the Polymarket discover list: <see cref="DefaultPages"/> (= 3)
/// by default, up to <see cref="MaxPages"/> (= 5). The scope and date filters ride along.
/// </summary>
public sealed record PolyBrowse
{
    /// <summary>
    /// Unset by an initializer, Sort, Scope and Dates hold their types' defaults.
    /// </summary>
    public PolySort Sort { get; init; }
    public PolyScope Scope { get; init; }
    public PolyDates Dates { get; init; }

    /// <summary>Pages fetched per browse by default.</summary>
    public const int DefaultPages = 3;

    /// <summary>The deepest a browse pages.</summary>
    public const int MaxPages = 5;
    /// <summary>
    /// Starts at DefaultPages unless an initializer sets it.
    /// </summary>
    public int Pages { get; init; } = DefaultPages;
}
