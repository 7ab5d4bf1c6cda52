/*
 * Holds one tennis order as a bindable row: identity fields fixed at creation, observable trading
 * values, and formatted text built from them for display. Each change hook on an observable value
 * raises PropertyChanged for the text or flag built from it, so bound views refresh. Child trade
 * rows live in Trades, and IsOpen is flipped by the generated Toggle command.
 */
namespace GalmeLia.App.Windows.TennisWindows.Models;

using System.Collections.ObjectModel;
using System.Globalization;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

public sealed partial class TennisOrderRow : ObservableObject
{
	public required string OrderId { get; init; }
	public required string RunnerId { get; init; }
	public required string Runner { get; init; }
	public required DateTimeOffset Time { get; init; }
	public required bool IsBack { get; init; }

	/// <summary>
	/// A plain property, so setting BetId raises no change notification.
	/// </summary>
	public string? BetId { get; set; }

	[ObservableProperty] private bool _isOpen;
	[ObservableProperty] private decimal _price;
	[ObservableProperty] private decimal _size;
	[ObservableProperty] private decimal _matched;
	[ObservableProperty] private decimal? _averagePrice;
	[ObservableProperty] private string _status = string.Empty;

	[ObservableProperty] private decimal? _profit;

	/// <summary>
	/// Converts to the machine's local time zone before formatting.
	/// </summary>
	public string TimeText => this.Time.ToLocalTime().ToString("HH:mm:ss", CultureInfo.InvariantCulture);

	public string SideText => this.IsBack ? "Back" : "Lay";

	public string PriceText => this.Price.ToString("0.00", CultureInfo.InvariantCulture);
	public string SizeText => this.Size.ToString("$0.00", CultureInfo.InvariantCulture);
	/// <summary>
	/// A value of zero or less shows a dash; 12.5 shows "$12.50".
	/// </summary>
	public string MatchedText => this.Matched <= 0 ? "—" : this.Matched.ToString("$0.00", CultureInfo.InvariantCulture);
	public string AverageText => this.AveragePrice?.ToString("0.00", CultureInfo.InvariantCulture) ?? "—";
	/// <summary>
	/// Uses separate positive, negative and zero formats: 3.2 gives "+$3.20", -3.2 gives "-$3.20",
	/// 0 gives "$0.00", and null gives a dash.
	/// </summary>
	public string ProfitText => this.Profit?.ToString("+$0.00;-$0.00;$0.00", CultureInfo.InvariantCulture) ?? "—";

	/// <summary>
	/// A null Profit makes both comparisons false, so neither IsProfit nor IsLoss is set.
	/// </summary>
	public bool IsProfit => this.Profit > 0;
	public bool IsLoss => this.Profit < 0;

	public ObservableCollection<TennisTradeRow> Trades { get; } = new();

	public bool HasTrades => this.Trades.Count > 0;

	[RelayCommand]
	private void Toggle() => this.IsOpen = !this.IsOpen;

	/// <summary>
	/// Changing Trades does not raise HasTrades on its own, so call this after adding or removing
	/// trades.
	/// </summary>
	public void NotifyTrades() => this.OnPropertyChanged(nameof(this.HasTrades));

	partial void OnPriceChanged(decimal value) => this.OnPropertyChanged(nameof(this.PriceText));

	partial void OnSizeChanged(decimal value) => this.OnPropertyChanged(nameof(this.SizeText));

	partial void OnMatchedChanged(decimal value) => this.OnPropertyChanged(nameof(this.MatchedText));

	partial void OnAveragePriceChanged(decimal? value) => this.OnPropertyChanged(nameof(this.AverageText));

	partial void OnProfitChanged(decimal? value)
	{
		this.OnPropertyChanged(nameof(this.ProfitText));
		this.OnPropertyChanged(nameof(this.IsProfit));
		this.OnPropertyChanged(nameof(this.IsLoss));
	}
}
