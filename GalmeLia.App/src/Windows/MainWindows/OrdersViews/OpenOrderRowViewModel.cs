using System;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

/// <summary>
/// One row of the open-orders DataGrid - a resting limit order on a book. A property per
/// field keeps the XAML a single `{Binding}` per column, and the Back/Lay highlight keys off
/// one reliable `IsBack` property.
/// </summary>
public partial class OpenOrderRowViewModel : ObservableObject
{
    /// <summary>Exchange's provider-prefixed id - the key for refresh diffing + retried cancel.</summary>
    public required string OrderId { get; init; }

    /// <summary>The order's book. Fetch key.</summary>
    public required string MarketId { get; init; }

    /// <summary>
    /// The runner/outcome this order is on, or null for a whole-market order (one resting
    /// order covers all outcomes, so there's no runner to show).
    /// </summary>
    public string? RunnerId { get; init; }

    /// <summary>Back / Lay.</summary>
    public required StockSide Side { get; init; }

    /// <summary>Decimal odds the order rests at.</summary>
    public required decimal Price { get; init; }

    /// <summary>Stake, in the provider's currency.</summary>
    public required decimal Size { get; init; }

    /// <summary>When the order rested; null when unknown.</summary>
    public DateTimeOffset? PlacedAt { get; init; }

    /// <summary>Back / Lay as a plain bool for the row's Type cell + Back/Lay switch trigger.</summary>
    public bool IsBack => Side == StockSide.Back;

    /// <summary>The Price cell's text: the odds, or a dash when there is no positive price.</summary>
    public string PriceText => Price > 0m ? Price.ToString("0.##") : "—";

    /// <summary>The Size cell's text.</summary>
    public string SizeText => Size.ToString("0.##");

    /// <summary>The Time cell's text: local placement time, blank when unknown.</summary>
    public string StampText => PlacedAt?.ToLocalTime().ToString("dd.MM HH:mm") ?? string.Empty;

    /// <summary>
    /// The Outcome cell's text: the runner's human name when the venue's description has one
    /// (the team / "Draw" for moneylines), blank while unknown (or for a whole-market order).
    /// Observable so it repaints when the title lookup resolves, without re-diffing the grid.
    /// </summary>
    [ObservableProperty] private string _outcomeTitle;

    /// <summary>
    /// The DataGrid's Title column binding: the dispatch name the bot recognises, e.g.
    /// `moneyline-home`, `over-point5-back`, `handicap-plus-point5-home-lay`. Empty default so
    /// a row built without one (a test, a preview) still renders.
    /// </summary>
    [ObservableProperty] private string _title = string.Empty;

    /// <summary>
    /// Event title of the order's market (e.g. "Manila Simba vs Phuket F.C."); empty while
    /// the title lookup hasn't resolved or no description is available.
    /// </summary>
    [ObservableProperty] private string _marketTitle = string.Empty;
}
