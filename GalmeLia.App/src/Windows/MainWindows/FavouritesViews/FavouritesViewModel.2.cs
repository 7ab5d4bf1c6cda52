using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Managers;
using GalmeLia.Stock.Markets;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews;

/// <summary>
/// The main window's list of favourite markets.
/// </summary>
/// <remarks>
/// Only ids are stored, so every row has to be looked up again. A market that has settled is
/// dropped from the store; one that cannot be found stays, marked missing. Rows carry the whole
/// market, so opening one does not look it up a second time.
/// </remarks>
public partial class FavouritesViewModel : ObservableObject
{
    private readonly IFavouriteStore _favourites;

    private readonly IMarketOpener _opener;

    private readonly IMarketCatalog _catalog;

    private readonly IIconCache _icons;

    private readonly NLog.ILogger _logger;

    private readonly INotificationShow _view;

    private readonly IStockSession _session;

    /// <summary>
    /// Whether the rows are being looked up.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsEmpty))]
    [NotifyPropertyChangedFor(nameof(IsBusy))]
    private bool _isLoading;

    /// <summary>
    /// Whether a reload is in progress, so changes it makes to the store are not reloaded again.
    /// </summary>
    private bool _reloading;

    /// <summary>
    /// Whether the search box is shown; hiding it clears the search.
    /// </summary>
    [ObservableProperty]
    private bool _showSearch;

    /// <summary>
    /// The rows, refined by the search box.
    /// </summary>
    public ObservableCollection<FavouriteItemViewModel> Items
    {
        get;
    } = [];

    /// <summary>
    /// Every row, as loaded, so searching does not have to look them up again.
    /// </summary>
    private readonly List<FavouriteItemViewModel> _all = [];

    /// <summary>
    /// The refinement, an empty string showing every row.
    /// </summary>
    [ObservableProperty]
    private string _search = string.Empty;

    /// <summary>
    /// Constructor, used by the designer.
    /// </summary>
    public FavouritesViewModel()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="favourites">Where the stored ids live.</param>
    /// <param name="opener">Opens a row's market.</param>
    /// <param name="catalog">Looks a market's logo up for a row that has none of its own.</param>
    /// <param name="icons">Fetches and caches a row's logo.</param>
    /// <param name="session">The signed in session.</param>
    /// <param name="logger">The application log.</param>
    /// <param name="view">The owner for opened markets, or <c>null</c>.</param>
    public FavouritesViewModel(IFavouriteStore favourites, IMarketOpener opener, IMarketCatalog catalog, IIconCache icons, IStockSession session, NLog.ILogger logger, INotificationShow view = null)
    {
        _session = session;
        _favourites = favourites;
        _opener = opener;
        _catalog = catalog;
        _icons = icons;

        // The open's enabled state depends on `IsBusy`, so the notification has to be passed on.
        opener.OpeningChanged += (_, _) => OnPropertyChanged(nameof(IsBusy));

        _logger = logger;
        _view = view;
    }

    /// <summary>
    /// Whether there is anything to show once loading has finished.
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            return !IsLoading && Items.Count == 0;
        }
    }

    /// <summary>
    /// Whether loading or an open is in flight.
    /// </summary>
    public bool IsBusy
    {
        get
        {
            // The designer constructor leaves the opener null, so there only loading counts as
            // busy.
            return IsLoading || (_opener?.IsOpening ?? false);
        }
    }

    partial void OnShowSearchChanged(bool value)
    {
        if (!value)
        {
            // Setting the search runs the refinement again, so hiding the box brings every row
            // back.
            Search = string.Empty;
        }
    }

    partial void OnSearchChanged(string value)
    {
        Apply();
    }

    /// <summary>
    /// Wires the store and loads the rows, for the window's <c>Model</c>.
    /// </summary>
    /// <remarks>
    /// Unsubscribing first keeps a second attach from subscribing twice, and the load is awaited so
    /// the caller knows the rows are there.
    /// </remarks>
    public async Task OnAttached()
    {
        _favourites.Changed -= OnFavouritesChanged;
        _favourites.Changed += OnFavouritesChanged;

        await Reload();
    }

    /// <summary>
    /// Unsubscribes from the store, for the window's <c>OnDetached</c>, which is synchronous.
    /// </summary>
    public void Detach()
    {
        _favourites.Changed -= OnFavouritesChanged;
    }

    private void OnFavouritesChanged(object sender, EventArgs e)
    {
        // A reload's own pruning raises the change, which would only reload again.
        if (!_reloading)
        {
            // The handler is synchronous, so the reload's task is discarded rather than awaited.
            _ = Reload();
        }
    }

    /// <summary>
    /// Drops every row, the list being about to be replaced.
    /// </summary>
    private void Clear()
    {
        _all.Clear();
        Items.Clear();

        OnPropertyChanged(nameof(IsEmpty));
    }

    /// <summary>
    /// Makes the shown rows the baseline a search refines.
    /// </summary>
    /// <remarks>
    /// A search only drops rows, it never looks one up again, so this has to be what is actually
    /// there by the time the load has finished.
    /// </remarks>
    private void Keep()
    {
        _all.Clear();
        _all.AddRange(Items);

        Apply();
    }

    /// <summary>
    /// Refines the rows by the search box.
    /// </summary>
    /// <remarks>
    /// An empty search shows every row.
    /// </remarks>
    private void Apply()
    {
        // A load fills the rows in itself, and refines them once it has finished.
        if (IsLoading)
        {
            return;
        }

        Items.Clear();

        // Trimming makes a search of only spaces show every row.
        var term = Search.Trim();

        foreach (var item in _all)
        {
            if (term.Length > 0)
            {
                var title = item.Title ?? string.Empty;

                // This is a case-insensitive substring match on the title alone, so "ars" matches
                // "Arsenal v Chelsea".
                if (!title.Contains(term, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
            }

            Items.Add(item);
        }

        OnPropertyChanged(nameof(IsEmpty));
    }

    /// <summary>
    /// Looks every stored id up again and fills the rows in.
    /// </summary>
    [RelayCommand]
    private async Task Reload()
    {
        var ids = _favourites.Ids;

        IsLoading = true;

        // Pruning settled markets changes the store, which would otherwise ask to reload again.
        _reloading = true;

        Clear();

        try
        {
            Items.Clear();

            // Settled ids are removed from the store only after the loop, so the store does not
            // change while its ids are still being walked.
            var settled = new List<string>();

            // Each row is shown before it is looked up, so it fills in as its lookup returns.
            foreach (var id in ids)
            {
                var item = CreateRow(id);

                Items.Add(item);

                // Only a settled market gives false. Missing markets and failed lookups keep their
                // row.
                if (await Hydrate(item) is false)
                {
                    Items.Remove(item);
                    settled.Add(id);
                }
            }

            // The market has settled, so it can never trade again and is pruned.
            foreach (var id in settled)
            {
                _logger.Info("Dropping settled favourite {0}", id);

                _favourites.Remove(id);
            }
        }
        finally
        {
            // This is reset in the finally block, so a throw during the loop or pruning cannot
            // leave later store changes ignored.
            _reloading = false;

            IsLoading = false;

            // This runs after loading is cleared, so the emptiness it raises is worked out with
            // loading already false.
            Keep();
        }
    }

    /// <summary>
    /// Makes a placeholder row for an id before its market has been looked up.
    /// </summary>
    private FavouriteItemViewModel CreateRow(string marketId)
    {
        // A null session is passed through as null. When this returns null, the plain row below is
        // used instead.
        var bedex = BetDexFavourites.BetDexFavouriteRows.Create(_session?.LoggedInTo, marketId);

        if (bedex is not null)
        {
            return bedex;
        }

        return new FavouriteItemViewModel
        {
            MarketId = marketId,
            Title = marketId,
        };
    }

    /// <summary>
    /// Looks a row's market up and fills its display fields in.
    /// </summary>
    /// <returns><c>false</c> when the market has settled and should be pruned, otherwise <c>true</c>.</returns>
    private async Task<bool> Hydrate(FavouriteItemViewModel row)
    {
        try
        {
            var market = await _opener.FetchAsync(row.MarketId);

            // A market that is not found keeps its row, flagged, with the id as its title.
            if (market is null)
            {
                row.IsMissing = true;

                return true;
            }

            // This returns before any field is filled, so a settled market's details never reach
            // the row.
            if (market.State is StockMarketState.Complete)
            {
                return false;
            }

            row.Market = market;

            // An event name that is null or empty gives way to the short name.
            row.Title = (market.EventName is { Length: > 0 }) ? market.EventName : market.ShortName;
            row.Subtitle = market.EventName;
            row.MarketName = market.Name;
            row.At = market.StartAt;
            row.State = market.State;

            // This runs after the fields above, so anything it sets replaces them.
            BetDexFavourites.BetDexFavouriteRows.Fill(row, market);

            // The catalog is asked only when the market has no logo address of its own. If
            // fetching the logo throws, the row is flagged missing even though its other fields
            // are already filled.
            row.Icon = await _icons.GetAsync(market.IconUrl ?? await _catalog.IconAsync(row.MarketId));
        }
        catch (Exception ex)
        {
            // A failed lookup keeps the row and flags it, so it is never pruned.
            _logger.Warn(ex, "Failed to hydrate favourite {0}", row.MarketId);

            row.IsMissing = true;
        }

        // The title falls back to the id, which is worth keeping visible.
        return true;
    }

    /// <summary>
    /// Opens a favourite's market.
    /// </summary>
    /// <param name="row">The favourite to open.</param>
    /// <param name="ladder">Whether to open the market's ladder.</param>
    public async Task Open(FavouriteItemViewModel row, bool ladder)
    {
        // Only a row that was looked up successfully carries its market, so missing rows are
        // opened by id.
        if (row.Market is { } market)
        {
            await _opener.OpenAsync(market, ladder, _view);

            return;
        }

        await _opener.OpenByIdAsync(row.MarketId, ladder, _view);
    }

    [RelayCommand]
    private void RemoveFavourite(FavouriteItemViewModel row)
    {
        // The row is not removed from the list here. The list follows the store through its change
        // event.
        if (row is not null)
        {
            _favourites.Remove(row.MarketId);
        }
    }
}
