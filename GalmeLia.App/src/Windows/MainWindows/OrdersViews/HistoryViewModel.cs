using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Avalonia.Controls.Notifications;
using GalmeLia.App.Localization;
using CommunityToolkit.Mvvm.Input;
using NLog;
using System.Threading.Tasks;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.App.Notifications;
using GalmeLia.App.Windows.MainWindows.MarketsViews.Filters;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

/// <summary>
/// Orders → History: finished trades grouped into one card per event, with one row
/// per traded runner. Each row shows its back and lay sides, the money on the
/// win and lose outcomes, and a total that is either locked or a hedged price and
/// stake. The overall total is the plain sum of the markets' low outcomes.
/// </summary>
public partial class HistoryViewModel : ObservableObject
{
	private readonly IPortfolioService _portfolio;
	private readonly IMarketOpener _opener;
	private readonly ILogger _logger;
	private readonly INotificationShow? _view;

	/// <summary>Reads the market through the opener; failures are logged and yield null, so runner ids stand in for names.</summary>
	private async Task<StockMarket?> Fetch(string marketId)
	{
		try { return await _opener.FetchAsync(marketId); }
		catch (Exception ex)
		{
			_logger.Warn(ex, "[HVM][Fetch] market " + marketId + " not read");
			return null;
		}
	}

	/// <summary>
	/// One row per runner traded in the market, its trades oldest first, plus the market's low outcome.
	/// </summary>
	private (List<HistoryRunnerViewModel> Runners, decimal Low) BuildRunners(string marketId, StockMarket? market, List<StockTrade> trades)
	{
		// When the market was not read, zero is passed as the runner count.
		MarketOutcomes outcomes = new (trades, market?.Runners.Count ?? 0);
		List<HistoryRunnerViewModel> result = new ();
		foreach (var group in trades.GroupBy(t => t.RunnerId, StringComparer.Ordinal))
			result.Add(BuildRunner(marketId, market, group.Key, group.OrderBy(t => t.MatchedAt).ToList(), outcomes.Win(group.Key), outcomes.Lose(group.Key)));
		return (result, outcomes.Low);
	}

	/// <summary>
	/// One runner's row: its back and lay sides, the money on the win and lose outcomes,
	/// and the total — locked when both outcomes sit on the same side of zero,
	/// otherwise a price and a stake.
	/// </summary>
	private static HistoryRunnerViewModel BuildRunner(string marketId, StockMarket? market, string runnerId, List<StockTrade> trades, decimal win, decimal lose)
	{
		var back = trades.Where(t => t.Side == StockSide.Back).ToList();
		var lay = trades.Where(t => t.Side == StockSide.Lay).ToList();

		// Locked: both outcomes on the same side of zero.
		bool locked = win >= 0 && lose >= 0 || win <= 0 && lose <= 0;

		// A back total only when unlocked and the win outcome is positive, which means lose is
		// negative.
		bool beforeWin = !locked && win > 0;

		// Otherwise the stake is what the losing outcome costs and the price pays out what the other wins.
		(decimal low, decimal high) = beforeWin ? (-lose, win) : (lose, -win);
		// Worked example: win 10 and lose -5 give price 10/5+1 = 3 and stake $5. Win -4 and lose 6
		// give price 4/6+1 ≈ 1.67 and stake $6. When not locked, one outcome is strictly positive
		// and the other strictly negative, so low is never zero here.
		string opened = locked ? Loc.T("History_Locked") : (high / low + 1).ToString("0.##");
		string profit = locked ? Money(Math.Min(win, lose)) : "$" + low.ToString("0.##");

		HistoryRunnerViewModel row = new ()
		{
			MarketId = marketId,
			RunnerId = runnerId,
			RunnerTitle = market?.Runner(runnerId)?.Title ?? runnerId,
			// The market name is shown only when it differs from the event name.
			MarketTitle = market is not null && market.Name != market.Event.Name ? market.Name ?? string.Empty : string.Empty,
			CanOpen = market is not null,
			LastAt = trades.Max(t => t.MatchedAt),
			Trades = trades.Select(Row).ToList(),
			WinText = Money(win),
			WinUp = win >= 0,
			LoseText = Money(lose),
			LoseUp = lose >= 0,
			HasBack = back.Count > 0,
			BackPriceText = Average(back),
			BackSizeText = "$" + back.Sum(t => t.Size).ToString("0.##"),
			BackFeeText = FeeOf(back),
			HasLay = lay.Count > 0,
			LayPriceText = Average(lay),
			LaySizeText = "$" + lay.Sum(t => t.Size).ToString("0.##"),
			LayFeeText = FeeOf(lay),
			IsLocked = locked,
			IsTotalBack = beforeWin,
			TotalPriceText = opened,
			TotalSizeText = profit,
			// Hedged rows always show as up. Locked rows are up only when the smaller outcome is not
			// negative.
			TotalUp = !locked || Math.Min(win, lose) >= 0,
			TotalFeeText = FeeOf(trades),
		};
		return row;
	}

	/// <summary>The account's fill as the page reads it: times in Unix milliseconds, an unknown fee as null.</summary>
	internal static StockTrade Fill(GalmeLia.Stock.Account.StockTrade t) => new()
	{
		TradeId = t.TradeId, OrderId = t.OrderId ?? string.Empty, MarketId = t.MarketId, RunnerId = t.RunnerId ?? string.Empty,
		Side = t.Side, Price = t.Price, Size = t.Size, Fee = t.FeeKnown ? t.Fee : null, IsMaker = t.IsMaker,
		MatchedAt = t.MatchedAt?.ToUnixTimeMilliseconds() ?? 0,
	};

	/// <summary>One line of a runner's trade table.</summary>
	private static HistoryTradeViewModel Row(StockTrade t) => new()
	{
		IsBack = t.Side == StockSide.Back,
		IsMaker = t.IsMaker == true,
		HasRole = t.IsMaker.HasValue,
		HasFee = t.Fee is > 0,
		TimeText = DateTimeOffset.FromUnixTimeMilliseconds(t.MatchedAt).ToLocalTime().ToString("dd.MM HH:mm"),
		PriceText = t.Price.ToString("0.###"),
		SizeText = "$" + t.Size.ToString("0.##"),
		TypeText = t.Side == StockSide.Back ? "Back" : "Lay",
		FeeText = FeeOf([t]),
	};

	/// <summary>Average matched price of the side, stake-weighted.</summary>
	private static string Average(List<StockTrade> trades)
	{
		decimal size = trades.Sum(t => t.Size);
		// An empty side has size 0 and shows no price, which also avoids dividing by zero.
		return size <= 0 ? string.Empty : (trades.Sum(t => t.Price * t.Size) / size).ToString("0.###");
	}

	/// <summary>"—" when the venue reported no fee.</summary>
	private static string FeeOf(IEnumerable<StockTrade> trades)
	{
		// A trade with a null fee counts as zero.
		decimal fee = trades.Sum(t => t.Fee ?? 0);
		return fee > 0 ? "$" + fee.ToString("0.00") : "—";
	}

	/// <summary>Time span of a card in local time; dates are shown only when it crosses days.</summary>
	private static string Span(long first, long last)
	{
		DateTimeOffset a = DateTimeOffset.FromUnixTimeMilliseconds(first).ToLocalTime();
		DateTimeOffset b = DateTimeOffset.FromUnixTimeMilliseconds(last).ToLocalTime();
		if (a.Date != b.Date) return $"{a:dd.MM HH:mm}–{b:dd.MM HH:mm}";
		// Within one minute a single time is shown, for example "14:05" rather than "14:05–14:05".
		return a.ToString("HH:mm") == b.ToString("HH:mm") ? a.ToString("HH:mm") : $"{a:HH:mm}–{b:HH:mm}";
	}

	/// <summary>
	/// The sign goes before the dollar: -3.5 shows as "-$3.50" and 0 as "+$0.00".
	/// </summary>
	private static string Money(decimal value) => value >= 0
		? "+$" + value.ToString("0.00")
		: "-$" + Math.Abs(value).ToString("0.00");

	private void PickDepth(int depth) => _portfolio.TradeDepth = depth;

	/// <summary>Trade refreshes only: manual ones drive the loading flag and report errors, a finished load rebuilds the list.</summary>
	private void OnPortfolioChanged(object? sender, PortfolioChangedEventArgs e)
	{
		if (e.Part != PortfolioPart.Trades) return;
		// Only manual refreshes drive the spinner, so background reloads do not flash it.
		if (e.Manual) IsLoading = e.IsLoading;
		if (e.Error is { } error)
		{
			// A failed silent refresh keeps the visible list — nothing was lost.
			if (e.Manual)
			{
				_logger.Error(error, "[HVM][OnPortfolioChanged] Failed to load trade history");
				_view?.Show(NotificationType.Error, Loc.T("Orders_HistoryLoadFailed_Title"), error.Message);
			}
			return;
		}
		// Rebuild only once loading has finished, not on the start notification.
		if (!e.IsLoading) Apply();
	}

	public ObservableCollection<HistoryEventViewModel> Events { get; } = new ();

	public bool IsEmpty => !IsLoading && Events.Count == 0;

	public FilterItems DepthFilters { get; private set; }
	private static readonly int[] DepthSteps = { 100, 200, 300, 400, 500 };
	private static ObservableCollection<FilterItem> DepthItems(Action<int> apply)
	{
		ObservableCollection<FilterItem> items = new ();
		foreach (var d in DepthSteps) items.Add(new FilterItem(apply, () => {}, d, d.ToString(), "Layers", null));
		return items;
	}

	[ObservableProperty]
	public partial bool IsLoading { get; set; }
	[ObservableProperty]
	public partial string TotalPnl { get; set; } = string.Empty;
	[ObservableProperty]
	public partial bool TotalIsUp { get; set; }

	/// <summary>Hiding the search box clears the query.</summary>
	[ObservableProperty]
	public partial bool ShowSearch { get; set; }

	/// <summary>Filters cards by event title or runner title.</summary>
	[ObservableProperty]
	public partial string Search { get; set; } = string.Empty;

	/// <summary>Local day filter — null shows every day.</summary>
	[ObservableProperty]
	public partial DateTime? Day { get; set; }
	public string DayText => Day?.ToString("d MMM yyyy") ?? "All days";
	/// <summary>
	/// IsEmpty depends on IsLoading, so it is raised again here.
	/// </summary>
	partial void OnIsLoadingChanged(bool value) => OnPropertyChanged(nameof(IsEmpty));
	/// <summary>
	/// Clearing Search sets off OnSearchChanged, which rebuilds the list.
	/// </summary>
	partial void OnShowSearchChanged(bool value) { if (!value) Search = string.Empty; }
	partial void OnSearchChanged(string value) => Apply();
	partial void OnDayChanged(DateTime? value) { OnPropertyChanged(nameof(DayText)); Apply(); }

	/// <summary>Bumped by every Apply; an older run stops once its fetches are done.</summary>
	private int _generation;
	/// <summary>Rebuilds the cards from the loaded trades, keeping expanded rows expanded.</summary>
	private async Task Apply()
	{
		int generation = ++_generation;
		DateTime? day = Day?.Date;
		// Markets with at least one trade on the chosen day. All of their trades are kept below,
		// so a row can include trades from other days.
		List<StockTrade> fills = _portfolio.Trades.Select(Fill).ToList();
		HashSet<string> traded = fills
			.Where(t =>
			{
				if (!day.HasValue) return true;
				DateTime local = DateTimeOffset.FromUnixTimeMilliseconds(t.MatchedAt).ToLocalTime().Date;
				return day is { } d && local == d;
			}).Select(t => t.MarketId)
			.ToHashSet(StringComparer.Ordinal);
		List<IGrouping<string, StockTrade>> byMarket = fills
			.Where(t => traded.Contains(t.MarketId))
			.GroupBy(t => t.MarketId, StringComparer.Ordinal)
			.ToList();
		var markets = await Task.WhenAll(byMarket.Select(g => Fetch(g.Key)));
		// A newer Apply started while this one awaited its fetches; stop here so the older result
		// never overwrites the newer cards.
		if (generation != _generation) return;
		// Read the expanded keys before the cards are cleared, so rebuilt rows keep their
		// expansion.
		var expanded = Events.SelectMany(e => e.Runners).Where(r => r.IsExpanded).Select(r => r.Key).ToHashSet(StringComparer.Ordinal);
		string query = Search.Trim();
		Dictionary<string, (string Title, List<HistoryRunnerViewModel> Runners, List<long> Times)>
			map = new Dictionary<string, (string Title, List<HistoryRunnerViewModel> Runners, List<long> Times)>(StringComparer.Ordinal);
		decimal total = 0;
		for (int i = 0; i < byMarket.Count; i++)
		{
			List<StockTrade> trades = byMarket[i].ToList();
			StockMarket? market = markets[i];

			// If the market could not be read, it falls back to its own market id and gets a card
			// of its own.
			string key = market?.Event.Id ?? byMarket[i].Key;
			string title = market?.Event.Name ?? market?.Name ?? byMarket[i].Key;
			var built = BuildRunners(byMarket[i].Key, market, trades);
			List<HistoryRunnerViewModel> runners = built.Runners;

			// Search matches the card title or any runner title.
			if (query.Length > 0 && !title.Contains(query, StringComparison.OrdinalIgnoreCase) && !runners.Any(r => r.RunnerTitle.Contains(query, StringComparison.OrdinalIgnoreCase))) continue;

			// The total counts only markets that pass the search, so it matches the visible cards.
			total += built.Low;

			// Several markets of one event share one card.
			if (!map.TryGetValue(key, out var e)) { e = (title, new List<HistoryRunnerViewModel>(), new List<long>()); map[key] = e; }
			e.Runners.AddRange(runners);
			e.Times.AddRange(trades.Select(t => t.MatchedAt));
		}
		Events.Clear();
		// Newest activity first. Times is never empty because every market group holds at least
		// one trade.
		foreach (var ev in map.Values.OrderByDescending(e => e.Times.Max()))
		{
			var sorted = ev.Runners.OrderByDescending(r => r.LastAt).ToList();
			for (int j = 0; j < sorted.Count; j++) { sorted[j].IsFirst = j == 0; sorted[j].IsExpanded = expanded.Contains(sorted[j].Key); }
			Events.Add(new HistoryEventViewModel { Title = ev.Title, TimeText = Span(ev.Times.Min(), ev.Times.Max()), LastAt = ev.Times.Max(), Runners = sorted });
		}

		TotalIsUp = total >= 0;
		// With no cards, the total is blank rather than "+$0.00".
		TotalPnl = Events.Count > 0 ? Money(total) : string.Empty;
		OnPropertyChanged(nameof(IsEmpty));
	}

	public HistoryViewModel(IPortfolioService portfolio, IMarketOpener opener, ILogger logger, INotificationShow? view = null)
	{
		_portfolio = portfolio;
		_opener = opener;
		_logger = logger;
		_view = view;
		DepthFilters = new FilterItems(DepthItems(PickDepth), _portfolio.TradeDepth);
	}

	private void DepthLoop() => Avalonia.Threading.Dispatcher.UIThread.Invoke(() =>
	{
		// A depth outside DepthSteps gives -1, and (-1+1+5)%5 = 0 restarts at 100. 500 wraps back
		// to 100 in the same way.
		int i = Array.IndexOf(DepthSteps, _portfolio.TradeDepth);
		PickDepth(DepthSteps[(i + 1 + DepthSteps.Length) % DepthSteps.Length]);
	});

	/// <summary>
	/// Subscribes to portfolio changes and shows what is already loaded; trades are
	/// fetched only when none are loaded yet.
	/// </summary>
	/// <returns>The refresh task, or a completed task when trades are already loaded.</returns>
	public Task OnAttached()
	{
		// Removing the handler first keeps repeated attaches from subscribing twice.
		_portfolio.Changed -= OnPortfolioChanged;
		_portfolio.Changed += OnPortfolioChanged;
		Apply();
		// Trades that are already loaded are only redrawn. A refresh runs only on the first, empty
		// load.
		if (_portfolio.Trades.Count != 0) return Task.CompletedTask;
		return _portfolio.RefreshAsync(PortfolioPart.Trades, manual: true);
	}
	public void OnDetached() => _portfolio.Changed -= OnPortfolioChanged;

	[RelayCommand]
	private Task Reload() => _portfolio.RefreshAsync(PortfolioPart.Trades, manual: true);

	[RelayCommand]
	private void Toggle(HistoryRunnerViewModel? row) { if (row is not null) row.IsExpanded = !row.IsExpanded; }

	/// <summary>Opens the row's market as a ladder.</summary>
	[RelayCommand]
	private async Task OpenMarket(HistoryRunnerViewModel? row) { if (row is not null) await Open(row, ladder: true); }
	/// <summary>Opens the row's market through the shared opener.</summary>
	public Task Open(HistoryRunnerViewModel row, bool ladder) => _opener.OpenByIdAsync(row.MarketId, ladder, _view);
}
