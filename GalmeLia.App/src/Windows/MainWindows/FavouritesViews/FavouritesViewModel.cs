using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Favourites;
using GalmeLia.App.Icons;
using GalmeLia.App.Notifications;
using GalmeLia.App.Managers.Sessions;
using NLog;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Windows.MainWindows.FavouritesViews.BetDexFavourites;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews;

/// The favourites window model. Ordered favourite ids come from <see cref="IFavouriteStore" />;
/// each id becomes a row. The rows are added and hydrated one by one, in order, so the list
/// fills in top to bottom.
public partial class FavouritesViewModel : ObservableObject
{
    private readonly IFavouriteStore _favourites;
    private readonly IMarketOpener _opener;
    private readonly IMarketCatalog _catalog;
    private readonly IIconCache _icons;
    private readonly ILogger _logger;
    private readonly INotificationShow? _view;
    private readonly IStockSession _session;

    public ObservableCollection<FavouriteItemViewModel> Items { get; } = new();

    /// The full hydrated set, never narrowed — <see cref="Items" /> is a filtered projection of
    /// this. Kept separate so clearing the search restores rows without re-hydrating anything
    /// (re-fetching every market on each keystroke would be brutal on a large book).
    private readonly List<FavouriteItemViewModel> _all = new();

    /// <summary>
    /// False while loading, so the empty state only appears once loading has finished.
    /// </summary>
    public bool IsEmpty => !IsLoading && Items.Count == 0;

    [ObservableProperty]
    private bool _isLoading;

    /// Guards internal reloads triggered by our own favourite-store mutations (the stale cleanup) so
    /// the <see cref="IFavouriteStore.Changed"/> we raise as a side effect does not re-run the whole
    /// reload we are already inside.
    private bool _reloading;

    /// Whether the inline search box is visible.
    [ObservableProperty]
    private bool _showSearch;

    /// The live filter over the rows, matched against the card's title. Bound two-way to the
    /// search TextBox; closing the box clears it.
    [ObservableProperty]
    private string _search = string.Empty;

    public FavouritesViewModel()
    {
    }

    /// The model-level seam: owns the row collection, hydration and filtering.
    public FavouritesViewModel(IFavouriteStore favourites, IMarketOpener opener, IMarketCatalog catalog, IIconCache icons, IStockSession session, ILogger logger, INotificationShow? view = null)
    {
        _session = session;
        _favourites = favourites;
        _opener = opener;
        _catalog = catalog;
        _icons = icons;
        opener.OpeningChanged += (_, _) => OnPropertyChanged(nameof(IsBusy));
        _logger = logger;
        _view = view;
    }

    public bool IsBusy => IsLoading || (_opener?.IsOpening ?? false);

    /// Called when the view attaches: hydrate the persisted favourites. Further changes arrive
    /// through <see cref="IFavouriteStore.Changed"/>, so the page stays in sync while open.
    public async Task OnAttached()
    {
        // Unsubscribing first means a repeated attach still leaves exactly one handler, so one
        // store change triggers one reload.
        _favourites.Changed -= OnFavouritesChanged;
        _favourites.Changed += OnFavouritesChanged;
        await Reload();
    }

    public void Detach()
    {
        _favourites.Changed -= OnFavouritesChanged;
    }

    private void OnFavouritesChanged(object? sender, EventArgs e)
    {
        // While we are applying our own mutated snapshot, ignore the event — otherwise pruning a
        // stale row (which mutates the store) re-enters this and starts a nested, redundant reload.
        if (!_reloading)
            _ = Reload();
    }

    private void Clear()
    {
        _all.Clear();
        Items.Clear();
        OnPropertyChanged(nameof(IsEmpty));
    }

    private void Keep()
    {
        _all.Clear();
        _all.AddRange(Items);
        Apply();
    }

    private void Apply()
    {
        Items.Clear();
        var query = Search.Trim();
        foreach (var row in _all)
        {
            // The query is trimmed and matched case-insensitively, so " ars " matches "Arsenal".
            // An empty query keeps every row, and a null title never matches a non-empty query.
            if (query.Length != 0 && !(row.Title ?? string.Empty).Contains(query, StringComparison.OrdinalIgnoreCase))
                continue;
            Items.Add(row);
        }
        OnPropertyChanged(nameof(IsEmpty));
    }

    [RelayCommand]
    private async Task Reload()
    {
        // The id list is read before anything is cleared or flagged.
        var ids = _favourites.Ids;
        IsLoading = true;
        // Stays set until the finally block, so the Changed events raised by the settled-market
        // removals below are ignored.
        _reloading = true;
        Clear();
        try
        {
            Items.Clear();
            var settled = new List<string>();

            foreach (var id in ids)
            {
                // While loading, rows go straight into Items, unfiltered. Keep in the finally
                // block copies them into the full set and reapplies the search.
                var row = CreateRow(id);
                Items.Add(row);
                // Only a settled market returns false. Missing or failed rows stay in the list,
                // marked IsMissing.
                if (!await Hydrate(row))
                {
                    Items.Remove(row);
                    settled.Add(id);
                }
            }

            // Removal waits until the loop ends, so the store is not changed while its ids are
            // still being walked.
            foreach (var id in settled)
            {
                _logger.Info($"[FVM][Reload] Dropping settled favourite {id}");
                _favourites.Remove(id);
            }
        }
        finally
        {
            _reloading = false;
            IsLoading = false;
            // Runs even if the loop throws, so rows hydrated so far become the full set and the
            // filter is applied to them.
            Keep();
        }
    }

    private FavouriteItemViewModel CreateRow(string marketId)
        => BetDexFavouriteRows.Create(_session?.LoggedInTo, marketId)
            ?? new FavouriteItemViewModel { MarketId = marketId, Title = marketId };

    private async Task<bool> Hydrate(FavouriteItemViewModel row)
    {
        try
        {
            var market = await _opener.FetchAsync(row.MarketId);

            // An unknown market is kept as a missing row, not dropped from the favourites.
            if (market is null)
            {
                row.IsMissing = true;
                return true;
            }
            // A market without a state has settled: the caller drops it.
            if (market.State is StockMarketState.StockMarket_NONE)
                return false;
            row.Market = market;
            // The event's name; before the event resolves, the market's own name.
            row.Title = market.Event.Name is { Length: > 0 } name ? name : market.Name ?? market.Id;
            row.Subtitle = market.Event.Name;
            row.MarketName = market.Name;
            // StartAt is Unix milliseconds: 1000 becomes 1970-01-01 00:00:01 +00:00.
            row.At = market.Event.StartAt is { } startAt
                ? DateTimeOffset.FromUnixTimeMilliseconds(startAt)
                : null;
            row.State = market.State;

            // The compact key-market prices a BetDex match card shows.
            BetDexFavouriteRows.Fill(row, market);

            // The icon is fetched last. If it throws, the prices stay filled but the row is marked
            // missing.
            row.Icon = await _icons.GetAsync(_catalog.IconOf(row.MarketId));
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, $"[FVM][Hydrate] Failed to hydrate favourite {row.MarketId}");
            row.IsMissing = true;
        }

        // A failed fetch still returns true, so an error never removes a favourite.
        return true;
    }

    /// Opens a favourite — `ladder` opens the runner ladder (Ctrl+click), otherwise the market.
    /// Uses the resolved <see cref="StockMarket"/>, or resolves it by id when not hydrated.
    public async Task Open(FavouriteItemViewModel row, bool ladder)
    {
        if (row.Market is { } market)
        {
            await _opener.OpenAsync(market, ladder, _view);
            return;
        }

        await _opener.OpenByIdAsync(row.MarketId, ladder, _view);
    }

    [RelayCommand]
    private void RemoveFavourite(FavouriteItemViewModel? row)
    {
        // Only the store is changed. Its Changed event rebuilds the list while the view is
        // attached.
        if (row != null)
            _favourites.Remove(row.MarketId);
    }

    partial void OnIsLoadingChanged(bool value)
    {
        OnPropertyChanged(nameof(IsEmpty));
        OnPropertyChanged(nameof(IsBusy));
    }

    partial void OnShowSearchChanged(bool value)
    {
        // Clearing the text reruns Apply, which restores every row.
        if (!value)
            Search = string.Empty;
    }

    partial void OnSearchChanged(string value)
    {
        // While loading, Items holds the rows so far; Keep applies the search once loading ends.
        if (!IsLoading)
            Apply();
    }
}
