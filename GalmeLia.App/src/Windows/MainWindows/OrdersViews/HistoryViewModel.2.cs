using Avalonia.Controls.Notifications;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Managers;
using GalmeLia.App.Windows.MainWindows.MarketsViews.Filters;
using GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexHistory;
using GalmeLia.App.Windows.MainWindows.OrdersViews.BetfairHistory;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Positions;
using System.Collections.ObjectModel;
using System.Linq;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

public partial class HistoryViewModel : ObservableObject
{
    private readonly IPortfolioService _portfolio;
    private readonly IMarketOpener _opener;
    private readonly IMarketCatalog _catalog;
    private readonly IIconCache _icons;
    private readonly ILogger _logger;
    private readonly INotificationShow? _view;

    // cheia pentru care arborele a fost construit; Changed vine per parte
    private string _shown = string.Empty;

    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private string _totalPnl = string.Empty;

    [ObservableProperty]
    private bool _totalIsUp;

    private readonly Dictionary<string, (string Title, string Subtitle)> _names = new(StringComparer.Ordinal);

    public ObservableCollection<HistoryNodeViewModel> Groups { get; } = [];

    public bool IsEmpty => !IsLoading && Groups.Count == 0;

    [ObservableProperty]
    private bool _showSearch;

    [ObservableProperty]
    private string _search = string.Empty;

    // nulă = toate zilele
    [ObservableProperty]
    private DateTime? _day;

    // filtrul de adâncime (RSTAR-450)
    public FilterItems DepthFilters { get; private set; } = [];

    private static readonly int[] DepthSteps = [100, 200, 300, 400, 500];

    private static ObservableCollection<FilterItem> DepthItems(Action<int> apply)
    {
        ObservableCollection<FilterItem> items = [];
        foreach (var n in DepthSteps)
        {
            items.Add(new FilterItem(apply, () => { }, n, n.ToString(), "Layers"));
        }

        return items;
    }

    public string DayText => Day?.ToString("d MMM yyyy") ?? "All days";

    partial void OnIsLoadingChanged(bool value)
    {
        OnPropertyChanged(nameof(IsEmpty));
    }

    partial void OnShowSearchChanged(bool value)
    {
        if (!value)
        {
            // Hiding the search clears it, which rebuilds the tree unfiltered through
            // OnSearchChanged.
            Search = string.Empty;
        }
    }

    partial void OnSearchChanged(string value)
    {
        Apply();
    }

    partial void OnDayChanged(DateTime? value)
    {
        OnPropertyChanged(nameof(DayText));
        Apply();
    }

    // Changed a sosit: arborele se reconstruiește doar dacă lista s-a
    // schimbat cu adevărat (RSTAR-215)
    private void OnPortfolioChanged(object? sender, PortfolioChangedEventArgs e)
    {
        if (e.Part != PortfolioPart.Trades)
        {
            return;
        }

        // Only manual refreshes drive the spinner and show errors. Failures from background
        // refreshes are dropped silently.
        if (e.Manual)
        {
            IsLoading = e.IsLoading;
        }

        var error = e.Error;
        if (error != null)
        {
            if (e.Manual)
            {
                _logger.Error(error, "Failed to load trade history");
                _view?.Show(NotificationType.Error, "Failed to load history", error.Message);
            }

            return;
        }

        // The tree is rebuilt only once loading has ended and the id list differs from the last
        // one built. The same ids in a different order also count as a change.
        if (!e.IsLoading && Reading() != _shown)
        {
            Apply();
        }
    }

    private string Reading() => string.Join('|', _portfolio.Trades.Select(t => t.TradeId));

    // Filtru: căutarea pe numele pieței și filtrarea pe zi
    // — tranzacțiile ies direct din Trades
    private void Apply()
    {
        // The reading is taken before filtering, so filter changes also update the key that
        // OnPortfolioChanged compares against.
        _shown = Reading();
        Groups.Clear();

        var needle = Search.Trim();
        var day = Day?.Date;

        var total = 0;
        // piețele cu tranzacție în ziua aleasă (RSTAR-107)
        var traded = _portfolio.Trades
            .Where(t => !day.HasValue
                        || (t.MatchedAt.HasValue
                            && t.MatchedAt.Value.ToLocalTime().Date == day))
            .Select(t => t.MarketId)
            .ToHashSet(StringComparer.Ordinal);

        // RSTAR-214: grupare pe piață
        var groups = _portfolio.Trades
            .Where(t => traded.Contains(t.MarketId))
            .GroupBy(t => t.MarketId, StringComparer.Ordinal);
        foreach (var grouping in groups)
        {
            var trades = grouping.ToList();
            var node = BuildGroup(grouping.Key, trades);

            // Cached names replace the trade's market name before the search test, so search
            // matches the hydrated short name.
            if (_names.TryGetValue(node.MarketId, out var cached))
            {
                node.Title = cached.Title;
                node.Subtitle = cached.Subtitle;
            }

            if (needle.Length > 0 && !node.Title.Contains(needle, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            Groups.Add(node);
            total += node.Items.Count;
        }

        // totalul piețelor afișate e suma Low
        var pnl = Groups.Sum(g => g.Low);
        TotalIsUp = pnl >= 0;
        TotalPnl = total == 0 ? string.Empty : Text(pnl);

        // hidratare doar pentru grupurile noi — lasă în pace ce e gata
        foreach (var group in Groups)
        {
            if (!_names.ContainsKey(group.MarketId))
            {
                // Not awaited, so the tree shows at once. Markets whose names are already cached
                // are not requested again.
                _ = Hydrate(group);
            }
        }

        _ = LoadIcons();
        OnPropertyChanged(nameof(IsEmpty));
    }

    private static string Text(decimal value)
    {
        // Examples: 12.5 becomes "+$12.50" and -3.456 becomes "-$3.46".
        return $"{(value >= 0 ? "+" : "-")}${Math.Abs(value):0.00}";
    }

    private void PickDepth(int depth)
    {
        _portfolio.TradeDepth = depth;
    }

    // Logo-urile vin în fundal; arborele e deja vizibil
    private async Task LoadIcons()
    {
        foreach (var group in Groups)
        {
            _catalog.LearnIcon(group.MarketId, group.IconUrl);

            var icon = group.IconUrl ?? _catalog.IconOf(group.MarketId);
            group.Icon = await _icons.GetAsync(icon);
        }
    }

    public Task OnAttached()
    {
        // Removing first keeps a repeated attach from subscribing twice.
        _portfolio.Changed -= OnPortfolioChanged;
        _portfolio.Changed += OnPortfolioChanged;

        // arborele construit din ce e deja citit
        Apply();

        // A fetch happens only when nothing has been read yet. Otherwise the tree comes from the
        // current list.
        if (_portfolio.Trades.Count == 0)
        {
            return _portfolio.RefreshAsync(PortfolioPart.Trades, true);
        }

        return Task.CompletedTask;
    }

    public void OnDetached()
    {
        _portfolio.Changed -= OnPortfolioChanged;
    }

    [RelayCommand]
    private Task Reload()
    {
        return _portfolio.RefreshAsync(PortfolioPart.Trades, true);
    }

    private HistoryNodeViewModel BuildGroup(string marketId, IReadOnlyList<StockTrade> trades)
    {
        // Nodul: grupurile BetDex și Betfair au tipurile lor (RSTAR-421)
        var group = NewGroup(marketId, trades);

        // Requires a non-empty list, which GroupBy always gives.
        group.Title = trades[0].MarketName ?? marketId;
        group.Subtitle = trades[0].EventName;
        group.Market = trades[0].MarketName ?? string.Empty;

        // primul logo din tranzacții
        group.IconUrl = trades
            .Select(t => t.IconUrl)
            .FirstOrDefault(u => u is { Length: > 0 });

        // 1. venitul net al tuturor tranzacțiilor
        var net = 0m;

        // prețul mediu = Σ(contract × cotă) / Σ contract — ponderea pe
        // volum, nu media aritmetică a cotelor (RSTAR-97)
        var usdSum = 0m;
        var shareSum = 0m;

        // copiii grupului, în ordinea de matchare — coada ajunge sus
        foreach (var trade in trades.OrderByDescending(t => t.MatchedAt ?? DateTimeOffset.MinValue))
        {
            // cumpărarea costă Size, vânzarea aduce Size; taxa se scade mereu
            var value = (trade.Side == StockSide.Buy ? -trade.Size : trade.Size) - trade.Fee;

            net += value;
            // Trades with a non-positive price or size still count toward net but are left out of
            // the average.
            if (trade.Price > 0 && trade.Size > 0)
            {
                usdSum += trade.Price * trade.Size;
                shareSum += trade.Size;
            }

            var row = NewTrade(marketId, trade);
            row.Title = trade.OutcomeTitle ?? string.Empty;
            row.Value = value;
            row.AvgPrice = trade.Price;
            row.At = trade.MatchedAt;
            group.Items.Add(row);
        }

        // 2. intervalul de PnL al pieței, refăcut din tranzacții (RSTAR-177)
        var (low, high) = Settle(marketId, trades, net);
        group.SetSettlement(low, high);

        // 3. prețul mediu al părintelui = Σ(preț × contract) / Σ contract;
        // zero fără volum
        group.AvgPrice = shareSum > 0 ? Math.Round(usdSum / shareSum, 2) : 0;
        // Max skips null times and yields null only when every trade lacks one.
        group.At = trades.Max(t => t.MatchedAt);

        // rândurile specifice BetDex și Betfair, refăcute din fills (RSTAR-323)
        BetDexHistoryRows.Fill(group, trades);
        BetfairHistoryRows.Fill(group, trades);

        return group;
    }

    private static HistoryNodeViewModel NewGroup(string marketId, IReadOnlyList<StockTrade> trades)
    {
        // Betfair is tested before BetDex, so a list matching both becomes a Betfair group.
        if (BetfairHistoryRows.IsBetfair(trades))
        {
            return new BetfairHistoryGroupViewModel { IsGroup = true, MarketId = marketId, Trades = trades };
        }

        // gruparea BetDex
        if (BetDexHistoryRows.IsBetDex(trades))
        {
            return new BetDexHistoryGroupViewModel { IsGroup = true, MarketId = marketId, Trades = trades };
        }

        return new HistoryNodeViewModel { IsGroup = true, MarketId = marketId, Trades = trades };
    }

    private static HistoryNodeViewModel NewTrade(string marketId, StockTrade trade)
    {
        if (BetfairHistoryRows.IsBetfair([trade]))
        {
            return new BetfairHistoryTradeViewModel
            {
                IsGroup = false, MarketId = marketId, Side = trade.Side,
                OutcomeTitle = trade.OutcomeTitle, Shares = trade.Size, Price = trade.Price,
            };
        }

        // tranzacțiile BetDex (RSTAR-421)
        if (BetDexHistoryRows.IsBetDex([trade]))
        {
            return new BetDexHistoryTradeViewModel
            {
                IsGroup = false, MarketId = marketId, Side = trade.Side,
                OutcomeTitle = trade.OutcomeTitle, Shares = trade.Size, Price = trade.Price,
            };
        }

        // restul — rânduri simple
        return new HistoryNodeViewModel { IsGroup = false, MarketId = marketId, Side = trade.Side,
            OutcomeTitle = trade.OutcomeTitle, Shares = trade.Size, Price = trade.Price };
    }

    // intervalul de PnL refăcut din tranzacții (RSTAR-177): fiecare runner
    // devine o carte de poziții; min/max pe scenariile de câștig
    private (decimal Low, decimal High) Settle(string marketId, IReadOnlyList<StockTrade> trades, decimal net)
    {
        Dictionary<string, List<StockPositionLeg>> runners = new(StringComparer.Ordinal);
        foreach (var trade in trades)
        {
            var runnerId = trade.RunnerId;
            if (string.IsNullOrEmpty(runnerId))
            {
                // fără runner nu se poate împărți pe scenarii — intervalul e doar net
                return (net, net);
            }

            if (!runners.TryGetValue(runnerId, out var legs))
            {
                runners[runnerId] = legs = new();
            }

            legs.Add(new()
            {
                Side = trade.Side,
                Price = trade.Price,
                // contracte = Shares / Price; altfel Size
                Size = trade.Shares > 0 && trade.Price > 0 ? trade.Shares / trade.Price : trade.Size,
                Fee = trade.Fee,
            });
        }

        // cartea de poziții per runner
        StockPositionBook round = new();
        Dictionary<string, StockPnl> held = new(runners.Count, StringComparer.Ordinal);
        foreach (var (runnerId, legs) in runners)
        {
            round.SetMatched(runnerId, legs);
            held[runnerId] = round.Held(runnerId);
        }

        // suma pierderilor tuturor runnerilor
        var junk = held.Values.Sum(p => p.IfLose);

        // scenariul "câștigă runnerul i": câștigul lui plus pierderile celorlalți
        List<decimal> values = new(held.Count + 1);
        foreach (var (_, p) in held)
        {
            // Scenario "runner i wins" pays its IfWin and every other runner's IfLose. With A (win
            // 8, lose -2) and B (win 5, lose -3), junk is -5, A wins gives 8 + (-3) = 5 and B wins
            // gives 5 + (-2) = 3, so the range is (3, 5).
            values.Add(p.IfWin + (junk - p.IfLose));
        }

        // scenariul "nu câștigă niciun runner ținut": doar la un singur runner
        // sau când piața are și alți runneri
        var atCoverage = _catalog?.Peek(marketId)?.Runners.Count;
        // If the catalog has no entry, atCoverage is null and the lifted comparison is false, so
        // with two or more runners the "none wins" scenario is left out.
        if (held.Count == 1 || atCoverage > held.Count)
        {
            values.Add(junk);
        }

        // min/max pe scenarii; fără scenarii rămâne net
        return values.Count > 0 ? (values.Min(), values.Max()) : (net, net);
    }

    // hidratare pentru grupurile fără nume în cache
    private async Task Hydrate(HistoryNodeViewModel group)
    {
        if (group.MarketId.Length == 0 || await _catalog.GetAsync(group.MarketId) is not { } market)
        {
            return;
        }

        // piața e acum în catalog — intervalul se recalculează cu runnerii ei (RSTAR-129)
        if (group.Trades.Count > 0)
        {
            // The range is recomputed now that Peek can see the market's runner count. The rows
            // are then refilled to match it.
            var (low, high) = Settle(group.MarketId, group.Trades, group.Low);
            group.SetSettlement(low, high);
            var pnl = Groups.Sum(g => g.Low);
            TotalIsUp = pnl >= 0;
            TotalPnl = Groups.Sum(g => g.Items.Count) == 0 ? string.Empty : Text(pnl);
            BetDexHistoryRows.Fill(group, group.Trades);
            BetfairHistoryRows.Fill(group, group.Trades);
        }

        var name = market.ShortName;
        // Storing the name here lets later rebuilds apply it without another catalog call.
        _names[group.MarketId] = (name, market.EventName);

        group.Title = name;
        group.Subtitle = market.EventName;
        group.Market = market.Name ?? name;

        // An icon taken from the trades is kept. The catalog is asked only when there is none.
        group.IconUrl ??= await _catalog.IconAsync(group.MarketId);
        group.Icon = await _icons.GetAsync(group.IconUrl);
    }

    public async Task Open(HistoryNodeViewModel node, bool ladder)
    {
        if (node.MarketId.Length > 0)
        {
            await _opener.OpenByIdAsync(node.MarketId, ladder, _view);
        }
    }
}
