using System.Collections.Generic;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.MarketWindows;

// A market pick row for the Market tool window's market picker: either a group
// row (Items non-null) with child rows, or one flat row.
public sealed class MarketOption
{
    /// <summary>
    /// Null makes the row unpickable whatever IsCurrent says.
    /// </summary>
    public StockMarket? Market { get; init; }
    public required string Title { get; init; }
    public bool IsCurrent { get; init; }
    // Children of a grouped row, otherwise null.
    public IReadOnlyList<MarketOption>? Items { get; init; }

    /// <summary>
    /// An empty, non-null Items list is not a group; such a row is selectable only if pickable.
    /// </summary>
    public bool IsGroup => Items is { Count: > 0 };

    // A flat row that is not the already-open market - what a click picks.
    public bool IsPickable => Market != null && !IsCurrent;

    // A group row is selectable too, as is any pickable row.
    public bool IsSelectable => IsGroup || IsPickable;
}
