/*
 * Describes one node of a tree of market choices: either a group holding child Items, or a leaf
 * that names a market.
 */
using System.Collections.Generic;

namespace GalmeLia.App.Windows.MarketWindows
{
    public sealed class MarketOption
    {
        public GalmeLia.Stock.Markets.StockMarket? Market { get; init; }
        public required string Title { get; init; }
        public bool IsCurrent { get; init; }
        public IReadOnlyList<MarketOption>? Items { get; init; }
        public bool IsGroup => Items is { Count: > 0 };
        /// <summary>
        /// A leaf for the current market is excluded, so only other markets can be picked.
        /// </summary>
        public bool IsPickable => Market != null && !IsCurrent;
        public bool IsSelectable => IsGroup || IsPickable;
    }
}
