using System.Linq;
using Avalonia.Controls.Templates;
using SyvoBex.Stock.Account;
using GalmeLia.Stock.Account;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexPositions;

/// <summary>
/// Everything that makes the shared position tree "BetDex positions": which rows go in
/// it, how those rows shape the position beyond the common chrome, and the DataTemplate
/// that renders them.
///
/// <para>
/// Nothing above the tree names a BetDex view model or a BetDex position: a generic
/// feature targets the platform-agnostic abstraction (the Stock account models), never a
/// vendor implementation.
/// </para>
/// </summary>
public static class BetDexPositionRows
{
	/// <summary>Null for any other platform's position.</summary>
	public static PositionRowViewModel? Create(StockPosition position)
	{
		// The new row carries the position's market and runner ids.
		return position is BetDexPosition ? new BetDexPositionRowViewModel {MarketId = position.MarketId, RunnerId = position.RunnerId} : null;
	}

	/// <summary>
	/// Shapes <paramref name="row"/> from its position: the per-outcome exposures plus the
	/// sport, which drives the position's sport tile and fallback icon.
	/// </summary>
	public static void Fill(PositionRowViewModel row, StockPosition position)
	{
		// Both the row and the position must be BetDex. Any other pairing leaves the row unchanged
		// without error.
		if (row is BetDexPositionRowViewModel dexRow && position is BetDexPosition dexPosition)
		{
			dexRow.SetExposures(dexPosition.Exposures);
			dexRow.SetSport(dexPosition.SportId, dexPosition.SportName);
		}
	}

	/// <summary>
	/// The tree's DataTemplate: the BetDex row view for a position, with no child items.
	/// </summary>
	public static ITreeDataTemplate Template { get; } = new FuncTreeDataTemplate<BetDexPositionRowViewModel>(
		(row, _) => new BetDexPositionRowView(),
		_ => Enumerable.Empty<object>());
}
