/*
 * Holds one fill of an order, fixed at creation, with text forms for display formatted in the
 * invariant culture.
 */
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.Engine.Executors;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Windows.TennisWindows.Models;

/// <summary>
/// One fill of an order in the tennis trading window's orders table.
/// </summary>
public sealed class TennisTradeRow
{
    public required string TradeId { get; init; }
    public DateTimeOffset Time { get; init; }
    public bool IsBack { get; init; }
    public decimal Price { get; init; }
    public decimal Stake { get; init; }
    public decimal Fee { get; init; }
    /// <summary>
    /// Shown in the machine's local time.
    /// </summary>
    public string TimeText => Time.ToLocalTime().ToString("HH:mm:ss", CultureInfo.InvariantCulture);
    public string SideText => IsBack ? "Back" : "Lay";
    public string PriceText => Price.ToString("0.00", CultureInfo.InvariantCulture);
    /// <summary>
    /// Stake times price: a 10 stake at 2.50 gives "25".
    /// </summary>
    public string SharesText => (Stake * Price).ToString("0.##", CultureInfo.InvariantCulture);
    public string StakeText => Stake.ToString("$0.00", CultureInfo.InvariantCulture);
}
