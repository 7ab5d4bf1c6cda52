using System.Collections.ObjectModel;
using Avalonia.Controls.Notifications;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Notifications;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexPositions;
using GalmeLia.App.Windows.MainWindows.OrdersViews.BetfairPositions;
using Betfair.Stock.Account;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

/// <summary>
/// Orders → Positions: the held runners, one card per event, each row with what it pays if it
/// wins and if it loses. A row can be levelled (green-up) with one order at the best price, or
/// opened as its market.
/// </summary>
public partial class PositionsViewModel : ObservableObject
{
    private readonly IPortfolioService _portfolio;
    private readonly IStockSession _session;
    private readonly SmartManager _smartManager;
    private readonly IMarketOpener _opener;
    private readonly ILogger _logger;
    private readonly INotificationShow? _view;

    public ObservableCollection<PositionEventViewModel> Events { get; } = new();

    [ObservableProperty] private bool _isLoading;
    [ObservableProperty] private bool _showSearch;
    [ObservableProperty] private string _searchText = string.Empty;

    public bool IsEmpty => !IsLoading && Events.Count == 0;

    public PositionsViewModel(IPortfolioService portfolio, IStockSession session, SmartManager smartManager,
        IMarketOpener opener, ILogger logger, INotificationShow? view = null)
    {
        _portfolio = portfolio;
        _session = session;
        _smartManager = smartManager;
        _opener = opener;
        _logger = logger;
        _view = view;
    }

    partial void OnIsLoadingChanged(bool value) => OnPropertyChanged(nameof(IsEmpty));
    partial void OnShowSearchChanged(bool value) { if (!value) SearchText = string.Empty; }
    partial void OnSearchTextChanged(string value) => Build();

    public Task OnAttached()
    {
        // Removing first keeps a repeated attach to one handler.
        _portfolio.Changed -= OnPortfolioChanged;
        _portfolio.Changed += OnPortfolioChanged;
        Build();
        return _portfolio.Positions.Count == 0 ? _portfolio.RefreshAsync(PortfolioPart.Positions, manual: true) : Task.CompletedTask;
    }

    public void OnDetached() => _portfolio.Changed -= OnPortfolioChanged;

    private void OnPortfolioChanged(object? sender, PortfolioChangedEventArgs e)
    {
        // Trades feed the win and lose figures, so a trade refresh rebuilds the rows too.
        if (e.Part == PortfolioPart.OpenOrders) return;
        if (e.Part == PortfolioPart.Positions && e.Manual) IsLoading = e.IsLoading;
        if (e.Error is { } error)
        {
            if (e.Manual && e.Part == PortfolioPart.Positions)
            {
                _logger.Error(error, "[PVM][OnPortfolioChanged] Failed to load positions");
                _view?.Show(NotificationType.Error, Loc.T("Orders_LoadFailed_Title"), error.Message);
            }
            return;
        }
        if (!e.IsLoading) Build();
    }

    /// <summary>Cards from the held, unsettled positions, newest event first, filtered by the search.</summary>
    private void Build()
    {
        var query = SearchText.Trim();
        Events.Clear();
        var held = _portfolio.Positions.Where(p => !p.IsSettled)
            .Where(p => query.Length == 0
                        || (p.EventName ?? p.MarketName ?? string.Empty).Contains(query, StringComparison.OrdinalIgnoreCase)
                        || (p.OutcomeTitle ?? string.Empty).Contains(query, StringComparison.OrdinalIgnoreCase));
        foreach (var card in held.GroupBy(p => p.EventName ?? p.MarketName ?? p.MarketId).OrderByDescending(g => g.Max(p => p.EndAt ?? 0)))
        {
            var rows = card.Select(Row).ToList();
            for (var i = 0; i < rows.Count; i++) rows[i].IsFirst = i == 0;
            var end = card.Max(p => p.EndAt);
            Events.Add(new PositionEventViewModel
            {
                Title = card.Key,
                Stamp = end is { } at ? DateTimeOffset.FromUnixTimeMilliseconds(at).ToLocalTime().ToString("dd.MM HH:mm") : string.Empty,
                Rows = rows,
            });
        }
        OnPropertyChanged(nameof(IsEmpty));
    }

    /// <summary>
    /// A venue whose position carries each outcome's figure gets its own row, filled from it. Otherwise
    /// the win and lose figures come from the account's trades on the market when they are loaded;
    /// otherwise from the position's own cost at its average price.
    /// </summary>
    private PositionRowViewModel Row(StockPosition position)
    {
        var row = BetDexPositionRows.Create(position)
                  ?? (position is BetfairPosition
                      ? new BetfairPositionRowViewModel { MarketId = position.MarketId, RunnerId = position.RunnerId }
                      : new PositionRowViewModel { MarketId = position.MarketId, RunnerId = position.RunnerId });
        row.RunnerName = position.OutcomeTitle ?? position.RunnerId;
        row.MarketName = position.MarketName != position.EventName ? position.MarketName : null;
        if (row is BetDexPositionRowViewModel)
        {
            BetDexPositionRows.Fill(row, position);
            return row;
        }
        if (row is BetfairPositionRowViewModel betfairRow && position is BetfairPosition betfair)
        {
            // One market: its best and worst selection stand as the win and lose figures.
            betfairRow.SetSport(betfair.SportId, betfair.SportName);
            betfairRow.SetExposures(betfair.Exposures);
            (row.Win, row.Lose) = (betfairRow.Best, betfairRow.Worst);
            return row;
        }
        var trades = _portfolio.Trades.Where(t => t.MarketId == position.MarketId).ToList();
        if (trades.Any(t => t.RunnerId == position.RunnerId))
        {
            var outcomes = new MarketOutcomes(trades.Select(HistoryViewModel.Fill), 0);
            row.Win = outcomes.Win(position.RunnerId);
            row.Lose = outcomes.Lose(position.RunnerId);
        }
        else
        {
            // A holding bought for Cost at decimal odds AvgPrice pays Cost * (AvgPrice - 1) when it wins.
            row.Win = position.AvgPrice > 1m ? position.Cost * (position.AvgPrice - 1m) : position.Pnl;
            row.Lose = -position.Cost;
        }
        return row;
    }

    [RelayCommand]
    private Task Reload() => _portfolio.RefreshAsync(PortfolioPart.Positions, manual: true);

    [RelayCommand]
    private Task Open(PositionRowViewModel? row) => row is null ? Task.CompletedTask : Open(row, follow: true);

    /// <summary>Opens the row's market; follow opens it as a ladder.</summary>
    public Task Open(PositionRowViewModel row, bool follow) => _opener.OpenByIdAsync(row.MarketId, follow, _view);

    /// <summary>
    /// Levels the runner: one order on the hedging side at the best price the book offers there,
    /// sized so that winning and losing pay the same.
    /// </summary>
    [RelayCommand]
    private async Task GreenUp(PositionRowViewModel? row)
    {
        if (row is null || _session.Current is not { } stock || _session.Markets is not { } markets)
            return;
        row.IsBusy = true;
        try
        {
            var market = await markets.GetMarketAsync(row.MarketId);
            var runner = market?.Runner(row.RunnerId);
            if (market is null || runner is null)
                throw new InvalidOperationException(Loc.T("Main_MarketGone"));
            if (await stock.GetBookAsync(market.Id) is { } book)
                markets.PriceUpdate(book);
            // A lay is matched by the resting backs and a back by the resting lays.
            var side = runner.Hedge(2m).Side;
            var price = side == StockSide.Lay ? runner.Book.BestBack : runner.Book.BestLay;
            if (price is not { } at)
                throw new InvalidOperationException("The book offers no price to level at.");
            var (hedge, size) = runner.Hedge(at);
            _logger.Info($"[PVM][GreenUp] {row.MarketId}/{row.RunnerId}: {hedge} {size:0.##} @ {at}");
            var result = await _smartManager.PlaceAsync(runner, new StockOrderRequest { Side = hedge, Price = at, Size = Math.Round(size, 2) });
            if (result.Reason is { } reason)
                throw new InvalidOperationException($"{reason} {result.Code}");
            await _portfolio.RefreshAllAsync();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"[PVM][GreenUp] Failed to level {row.MarketId}/{row.RunnerId}");
            _view?.Show(NotificationType.Error, "Green-up failed", ex.Message);
        }
        finally
        {
            row.IsBusy = false;
        }
    }
}
