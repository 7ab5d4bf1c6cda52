using System.Collections.ObjectModel;
using Microsoft.Extensions.DependencyInjection;
using Avalonia.Controls.Notifications;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Managers;
using GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexOrders;
using GalmeLia.Stock;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

/// <summary>One open order. Identity comes from the server; title, outcome and
/// icon are filled in afterwards from the market catalog.</summary>
public partial class OpenOrderRowViewModel : ObservableObject
{
    [ObservableProperty] private string _title = string.Empty;
    [ObservableProperty] private string? _subtitle;
    [ObservableProperty] private string? _outcomeTitle;
    [ObservableProperty] private string? _iconUrl;
    [ObservableProperty] private Bitmap? _icon;
    [ObservableProperty] private bool _isExpanded;

    public required string OrderId { get; init; }
    public required string MarketId { get; init; }
    public required StockSide Side { get; init; }
    public required decimal Price { get; init; }
    public required decimal Size { get; init; }
    public required decimal Matched { get; init; }
    public DateTimeOffset? PlacedAt { get; init; }

    /// <summary>Just the date and the time, in readable local form.</summary>
    public string DateText => PlacedAt?.ToLocalTime().ToString("d MMM") ?? string.Empty;
    public string TimeText => PlacedAt?.ToLocalTime().ToString("HH:mm") ?? string.Empty;

    /// <summary>False when there is no time, or it falls exactly on local midnight.</summary>
    public bool HasTime => PlacedAt is { } at && at.ToLocalTime().TimeOfDay != TimeSpan.Zero;

    public string SideText => Side == StockSide.Back ? "BACK" : "LAY";
    public bool IsBack => Side == StockSide.Back;

    /// <summary>
    /// A price of zero or below shows a dash.
    /// </summary>
    public string PriceText => Price > 0 ? Price.ToString("0.##") : "—";
    public string FillText => $"{Matched:0.##} / {Size:0.##} filled";
    /// <summary>
    /// A zero size gives 0 instead of dividing by zero; 2.5 matched of 10 gives 0.25.
    /// </summary>
    public double FillFraction => Size > 0 ? (double)(Matched / Size) : 0d;

    /// <summary>When the order was placed, in readable local form.</summary>
    public string PlacedText => PlacedAt?.ToLocalTime().ToString("dd MMM HH:mm") ?? string.Empty;

    /// <summary>The value of the order: how much of the stake it asks for.</summary>
    public string ValueText => $"${Size:0.##}";
}

public partial class OpenOrdersViewModel : ObservableObject
{
    private readonly IStockSession _session;
    private readonly IMarketOpener _opener;
    private readonly IMarketCatalog _catalog;
    private readonly IIconCache _icons;
    private readonly ILogger _logger;
    private readonly INotificationShow? _view;
    private readonly IPortfolioService _portfolio;

    public ObservableCollection<OpenOrderRowViewModel> Items { get; } = new();

    /// <summary>Every row of the stock, before search and grouping are applied.</summary>
    private readonly List<OpenOrderRowViewModel> _all = new();

    [ObservableProperty] private bool _isLoading;
    [ObservableProperty] private bool _showSearch;
    [ObservableProperty] private string _search = string.Empty;

    /// <summary>What the list currently shows, to spot when fresh data changes nothing.</summary>
    private string _shown = string.Empty;

    public OpenOrdersViewModel() { }

    public OpenOrdersViewModel(
        IStockSession session,
        IPortfolioService portfolio,
        IMarketOpener opener,
        IMarketCatalog catalog,
        IIconCache icons,
        ILogger logger,
        INotificationShow? view = null)
    {
        _session = session;
        _portfolio = portfolio;
        _opener = opener;
        _catalog = catalog;
        _icons = icons;
        _logger = logger;
        _view = view;
    }

    /// <summary>Paints the cached state and subscribes; fetches the open orders
    /// only when none are cached yet.</summary>
    public Task OnAttached()
    {
        // Removing before adding keeps one handler when the view is attached again without being
        // detached, so each change builds once.
        _portfolio.Changed -= OnPortfolioChanged;
        _portfolio.Changed += OnPortfolioChanged;

        Build();
        // Fetches only when the cache is empty, as a manual refresh so the spinner and any error
        // show.
        return _portfolio.OpenOrders.Count == 0
            ? _portfolio.RefreshAsync(PortfolioPart.OpenOrders, manual: true)
            : Task.CompletedTask;
    }

    public void OnDetached()
    {
        _portfolio.Changed -= OnPortfolioChanged;
    }

    private void OnPortfolioChanged(object? sender, PortfolioChangedEventArgs e)
    {
        if (e.Part != PortfolioPart.OpenOrders) return;
        // Only a manual refresh drives the spinner; a background refresh leaves IsLoading as it
        // is.
        if (e.Manual) IsLoading = e.IsLoading;

        // A failed refresh keeps the current rows. Only a manual one is logged and shown to the
        // user; a background failure passes silently.
        if (e.Error is { } err)
        {
            if (e.Manual)
            {
                _logger.Error(err, "Failed to load open orders");
                _view?.Show(NotificationType.Error, "Failed to load open orders", err.Message);
            }
            return;
        }
        // The list is rebuilt once loading ends, not on the starting event.
        if (!e.IsLoading) Build();
    }

    public bool IsEmpty => !IsLoading && Items.Count == 0;

    /// <summary>
    /// IsEmpty reads IsLoading, so it must be re-raised with it.
    /// </summary>
    partial void OnIsLoadingChanged(bool value) => OnPropertyChanged(nameof(IsEmpty));

    partial void OnShowSearchChanged(bool value)
    {
        // Clearing the text re-runs Apply through OnSearchChanged, so hiding search brings back
        // every row.
        if (!value) Search = string.Empty;
    }

    partial void OnSearchChanged(string value) => Apply();

    /// <summary>Remembers everything just built, then filters by search and groups the rest.</summary>
    private void Keep()
    {
        _all.Clear();
        _all.AddRange(Items);
        Apply();
    }

    /// <summary>Filters the stock by the search text and groups what matches by event.</summary>
    private void Apply()
    {
        Items.Clear();
        var query = Search.Trim();
        // An empty or blank query keeps every row; otherwise the title must contain it, ignoring
        // case.
        foreach (var row in BetDexOpenOrderRows.Group(_all.Where(row =>
                     query.Length == 0 ||
                     (row.Title ?? string.Empty).Contains(query, StringComparison.OrdinalIgnoreCase))))
            Items.Add(row);
        // Changing Items raises no notice for IsEmpty, so it is raised here.
        OnPropertyChanged(nameof(IsEmpty));
    }

    [RelayCommand]
    private Task Reload() => _portfolio.RefreshAsync(PortfolioPart.OpenOrders, manual: true);

    /// <summary>The fields of each order, joined: when nothing in them changed,
    /// the list is left as it is instead of being re-created.</summary>
    private string Reading() => string.Join('|', _portfolio.OpenOrders.Select(
        o => $"{o.BetId}:{o.Price}:{o.Size}:{o.SizeMatched}:{o.Status}"));

    private void Build()
    {
        var reading = Reading();
        // The joined fields stand in for the whole list: when they match what is shown, the rows,
        // their hydrated names and icons are kept. An empty list is always rebuilt, even on a
        // matching reading.
        if (reading == _shown && Items.Count > 0) return;
        _shown = reading;

        // Items first holds every unfiltered row; Keep copies them into _all and only then does
        // Apply filter and group them. Keep must stay after the loop.
        Items.Clear();
        foreach (var order in _portfolio.OpenOrders)
        {
            var row = CreateRow(order);
            row.Title = order.MarketName ?? order.MarketId ?? order.BetId;
            row.Subtitle = order.EventName;
            row.OutcomeTitle = order.OutcomeTitle;
            row.IconUrl = order.IconUrl;

            Items.Add(row);
            // Not awaited, so rows show at once with the server's names, and the catalog's names
            // and icon replace them when they arrive.
            _ = Hydrate(row);
        }
        Keep();
    }

    /// <summary>Picks the right row type: a BetDex order gets its own row,
    /// any other order a plain one.</summary>
    private static OpenOrderRowViewModel CreateRow(StockOrder order)
        => BetDexOpenOrderRows.Create(order) ?? new OpenOrderRowViewModel
        {
            OrderId = order.BetId,
            MarketId = order.MarketId ?? string.Empty,
            Side = order.Side,
            Price = order.Price,
            Size = order.Size,
            Matched = order.SizeMatched ?? 0,
            PlacedAt = order.PlacedAt,
        };

    /// <summary>Fills a row in from the market catalog, which knows the market and
    /// the chosen outcome: the event, the readable names and the icons.</summary>
    private async Task Hydrate(OpenOrderRowViewModel row)
    {
        // An order without a market id has nothing to look up.
        if (row.MarketId.Length == 0) return;

        var market = await _catalog.GetAsync(row.MarketId);
        if (market is null) return;

        row.Title = market.ShortName;
        row.Subtitle = market.EventName;
        // An icon URL from the server is kept; the catalog is asked only when there is none.
        row.IconUrl ??= await _catalog.IconAsync(row.MarketId);
        row.Icon = await _icons.GetAsync(row.IconUrl);
    }

    public async Task Open(OpenOrderRowViewModel row, bool ladder)
    {
        if (row.MarketId.Length > 0)
            await _opener.OpenByIdAsync(row.MarketId, ladder, _view);
    }

    [RelayCommand]
    private async Task Cancel(OpenOrderRowViewModel row)
    {
        var stock = _session.Current;
        if (row is null || stock is null) return;

        try
        {
            await stock.CancelOrderAsync(row.OrderId);
            // Reloads as a manual refresh, so the spinner shows and a failure is reported.
            await Reload();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to cancel order {0}", row.OrderId);
            _view?.Show(NotificationType.Error, "Cancel failed", ex.Message);
        }
    }
}
