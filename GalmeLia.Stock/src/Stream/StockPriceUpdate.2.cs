/*
 * Bundles one market message from the stream: price levels, traded volumes, the last trade and a
 * ladder change, plus optional state, in-play flag and bet delay, with IsSnapshot marking a
 * snapshot.
 */
using GalmeLia.Stock;

using GalmeLia.Stock.Markets;

using System.Collections.Generic;
using System;

namespace GalmeLia.Stock.Stream;

public sealed class StockPriceUpdate
{
	public required string MarketId { get; init; }
	public DateTimeOffset? Time { get; init; }
	public bool IsSnapshot { get; init; }
	/// <summary>
	/// Both lists default to empty arrays when the sender leaves them unset.
	/// </summary>
	public IReadOnlyList<StockPriceLevel> Levels { get; init; } = System.Array.Empty<StockPriceLevel>();
	public IReadOnlyList<StockTradedLevel> Traded { get; init; } = System.Array.Empty<StockTradedLevel>();
	public StockLastTrade? LastTrade { get; init; }
	public StockTickChange? TickChange { get; init; }
	public StockMarketState? State { get; init; }
	public bool? InPlay { get; init; }
	public int? BetDelaySeconds { get; init; }
}
