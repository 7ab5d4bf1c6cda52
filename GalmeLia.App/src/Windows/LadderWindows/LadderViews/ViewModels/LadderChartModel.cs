using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Services.Tennis;
using GalmeLia.App.Windows.MarketWindows;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Themes.Charts;
using System.Collections.Generic;
namespace GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
/// <summary>
/// The ladder's live chart: one chart per ladder, for one chosen runner. It reads the same
/// <see cref="MarketChartFeed"/> the market chart uses - the chosen runner's midpoint over time
/// (the line), trades (the circles) and our own fills and working orders (the squares) - but
/// for that one runner.
///
/// Runners are picked from a dropdown (<see cref="Runner"/> and <see cref="PickRunnerCommand"/>).
/// An untraded runner simply draws no line until it prices.
/// </summary>
public sealed partial class LadderChartModel : ObservableObject, IDisposable
{
	// One refresh a second, and only when the feed has something new.
	private static readonly TimeSpan ChartEvery = TimeSpan.FromSeconds(1);

	private readonly MarketChartFeed _feed;
	private readonly DispatcherTimer _timer;

	/// <summary>The market the ladder trades in.</summary>
	public string MarketId
	{
		get;
	}

	/// <summary>
	/// The chosen runner - the dropdown's value, and the line the chart draws. Starts at the
	/// market's first runner; changing it rebuilds the chart.
	/// </summary>
	[ObservableProperty]
	private StockRunner? _runner;

	/// <summary>The market's runners - what the dropdown picks from.</summary>
	public IReadOnlyList<StockRunner> Runners
	{
		get;
	}

	/// <summary>The chart the view draws - null until it is first built.</summary>
	[ObservableProperty]
	private TennisChartData? _chart;

	public LadderChartModel(StockMarket market, IStockSession session, ITennisScoreManager cloud, ILogger logger)
	{
		MarketId = market.Id;
		Runners = market.Runners;
		// Sets the field, not Runner, so OnRunnerChanged does not fire and Build does not run
		// before _feed is assigned below.
		if (Runners.Count > 0) _runner = Runners[0];

		_feed = new MarketChartFeed(market, session, cloud, logger);
		// A DispatcherTimer ticks on the UI thread, so Build and the Chart change it raises run
		// there too.
		_timer = new DispatcherTimer{Interval = ChartEvery};
		_timer.Tick += OnTick;
		_feed.Start();
	}

	/// <summary>
	/// The ladder is shown - build its chart now and start the timer that keeps it fresh.
	/// </summary>
	public void Show()
	{
		// Builds at once because the timer's first tick only comes one interval after Start.
		Build();
		_timer.Start();
	}

	/// <summary>The ladder is hidden - stop rebuilding a chart nobody is looking at.</summary>
	public void Hide()
	{
		_timer.Stop();
	}

	/// <summary>Dropdown pick - point the chart at that runner.</summary>
	[RelayCommand]
	private void PickRunner(StockRunner runner) => Runner = runner;

	/// <summary>
	/// A pick rebuilds straight away, even while the ladder is hidden and the timer is stopped.
	/// </summary>
	partial void OnRunnerChanged(StockRunner? value) => Build();

	private void OnTick(object? sender, EventArgs e)
	{
		// Rebuild only when the feed has changed since the last tick.
		if (!_feed.TakeChanged()) return;
		Build();
	}

	private void Build()
	{
		var ticks = new List<TennisTick>();
		var trades = new List<TennisChartTrade>();
		var fills = new List<TennisChartFill>();
		var orders = new List<TennisChartOrder>();

		// No runner (the market has none) - the chart is built empty.
		var runner = Runner;
		if (runner is not null)
		{
			_feed.Fill(runner.Id, ticks, trades);
			foreach (var order in runner.Orders)
			{
				var isBack = order.Side == StockSide.Back;

				// Every fill of this order - the squares the line runs through.
				foreach (var trade in order.Trades)
					fills.Add(new TennisChartFill(trade.MatchedAt, (double)trade.Price, (double)trade.Size,
						isBack, trade.IsMaker, trade.Fee is { } fee ? (double)fee : null));

				// What is still working - a square out past the line. Whatever has already filled is
				// not repeated here: it is already drawn as fills.
				var working = order.Size - order.Matched;
				// Orders that are fully matched, or no longer live, draw no working square.
				if (order.Status.IsLive() && working > 0m)
					orders.Add(new TennisChartOrder((double)order.Price, (double)working, isBack));
			}
		}

		var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		var opened = _feed.Opened;

		// The x-axis starts at the earlier of the market's opening and the first tick, and always
		// spans at least a millisecond, so a runner that has never priced still gets an empty plot.
		if (ticks.Count > 0) opened = Math.Min(opened, ticks[0].Time);

		// Now is clamped past Opened. For example, Opened 5000 and a clock reading 4990 give Now
		// 5001, so the span is never zero or negative.
		Chart = new TennisChartData(
			ticks, trades, [],
			Kickoff: null, From: opened, To: Math.Max(now, opened + 1),
			Favourite: Runner?.Title, null, null, [],
			Fills: fills, Orders: orders);
	}

	public void Dispose()
	{
		// Stopped and unhooked before the feed is disposed, so no later tick reads a disposed
		// feed.
		_timer.Stop();
		_timer.Tick -= OnTick;
		_feed.Dispose();
	}
}
