using System.Collections.ObjectModel;
using System.Globalization;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews;

public partial class MarketNode : ObservableObject
{
    /// <summary>Scope id fragment that marks rows of the global sports feed.</summary>
    private const string SportsPath = "sports|";

    [ObservableProperty]
    private Bitmap? _logo;

    /// <summary>
    /// Logo arrives asynchronously after LogoUrl is fetched. ShowIcon and ShowGlobe both test Logo,
    /// so without these notifications the icon or globe would stay drawn beside the loaded logo.
    /// </summary>
    partial void OnLogoChanged(Bitmap? value)
    {
        OnPropertyChanged(nameof(ShowIcon));
        OnPropertyChanged(nameof(ShowGlobe));
    }

    /// <summary>
    /// The exchange's volume metric for a market, decimal for precision. Drives
    /// the right-hand volume column in the table.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(VolumeText))]
    private decimal _volume;

    /// <summary>
    /// Trailing status under a game name — scheduled start, remaining clock, or
    /// LIVE.
    /// </summary>
    [ObservableProperty]
    private string? _detail;

    /// <summary>
    /// Detail is the only input to HasTime and HasLiveTime that can change, because InPlay is
    /// init-only.
    /// </summary>
    partial void OnDetailChanged(string? value)
    {
        OnPropertyChanged(nameof(HasTime));
        OnPropertyChanged(nameof(HasLiveTime));
    }

    public ObservableCollection<MarketNode> Items { get; } = new ObservableCollection<MarketNode>();

    /// <summary>Scope id of this node.</summary>
    public string? ScopeId { get; init; }

    /// <summary>The node's kind.</summary>
    public required NodeKind Kind { get; init; }

    /// <summary>Short name shown in the table cell.</summary>
    public required string DisplayName { get; init; }

    /// <summary>Full item name, shown via a tooltip when the cell truncates it.</summary>
    public string? FullName { get; init; }

    /// <summary>Text for the name's tooltip — the full name when there is one, else the display name.</summary>
    public string Tip => FullName ?? DisplayName;

    public bool IsGroup => Kind == NodeKind.Group;

    public bool IsType => Kind == NodeKind.Type;

    /// <summary>Lucide icon for a feed type.</summary>
    public string? Icon { get; init; }

    /// <summary>Sport mask icon path for leagues and events; coloured by the accent tokens.</summary>
    public string? IconPath { get; init; }

    /// <summary>Team logo URL for game nodes; fetched async into Logo.</summary>
    public string? LogoUrl { get; init; }

    /// <summary>Mask art block — leagues and event tiles.</summary>
    public bool ShowArt => IconPath != null && FlagPath is null && LogoUrl is null;

    /// <summary>Lucide icon block for exchanges and type pills. Feed exchanges (Sports) keep globe.</summary>
    public bool ShowIcon => Icon != null && !ShowArt && FlagPath is null && Logo is null && !ShowGlobe;

    /// <summary>Folder for events without a country flag.</summary>
    public bool ShowFolder => Kind == NodeKind.Event && FlagPath is null;

    /// <summary>Global sports feed group rows with no other art.</summary>
    public bool ShowGlobe => Kind == NodeKind.Group && !ShowArt && FlagPath is null && Logo is null && LogoUrl is null && ScopeId?.Contains(SportsPath, StringComparison.Ordinal) == true;

    /// <summary>Lowercase ISO 3166-1 alpha-2 code for a league row's flag — drives the table cell's country flag. Null for non-league rows or when the stock didn't supply one.</summary>
    public string? Country { get; init; }

    /// <summary>Flag SVG resource URI for a league's <see cref="Country"/> — drawn by the cell's country flag card. Built from a lowercase ISO 3166-1 alpha-2 code.</summary>
    public string? FlagPath => Country is { Length: 2 } code ? $"avares://GalmeLia.App/Assets/Flags/{code.ToLowerInvariant()}.svg" : null;

    /// <summary>Set on a market node.</summary>
    public StockMarketState? State { get; init; }

    /// <summary>The exchange's volume metric, formatted for the column.</summary>
    public string? VolumeText => Volume switch
    {
        >= 1_000_000m => "$" + (Volume / 1_000_000m).ToString("0.#", CultureInfo.InvariantCulture) + "M",
        >= 1000m => "$" + Math.Round(Volume / 1000m).ToString(CultureInfo.InvariantCulture) + "K",
        > 0m => "$" + Math.Round(Volume).ToString(CultureInfo.InvariantCulture),
        _ => null,
    };

    /// <summary>Child count shown in a collapsed row.</summary>
    public int? ChildCount { get; init; }
    /// <summary>
    /// A null or zero count gives null, so no count is shown.
    /// </summary>
    public string? CountText => ChildCount is > 0 and var n ? n.ToString() : null;

    public bool InPlay { get; init; }

    /// <summary>The scheduled start, or null when there is none.</summary>
    public DateTimeOffset? StartAt { get; init; }

    /// <summary>
    /// Exactly one of HasTime and HasLiveTime is true when Detail is set.
    /// </summary>
    public bool HasTime => Detail != null && !InPlay;   // scheduled start

    public bool HasLiveTime => Detail != null && InPlay;  // live / clock / LIVE

    /// <summary>Scheduled start in local time (for tooltips).</summary>
    public string? StartText => StartAt is { } t ? t.ToLocalTime().ToString("ddd d MMM yyyy, HH:mm", CultureInfo.CurrentCulture) : null;

    /// <summary>The stock market a market-level node represents (e.g. "Match Odds").</summary>
    public StockMarket? Market { get; init; }

    /// <summary>
    /// Receives child-loader failures. When it is null, the failure is dropped, but a later expand
    /// still retries.
    /// </summary>
    public Action<Exception>? OnError { get; set; }

    /// <summary>
    /// Market is non-null whenever this is true, and IsGame relies on that.
    /// </summary>
    public bool IsMarket => Kind == NodeKind.Market && Market != null;

    /// <summary>True for a market whose event belongs to a game.</summary>
    public bool IsGame => IsMarket && Market!.Event.GameId is { Length: > 0 };

    public bool OffersTennis => false;

    /// <summary>Fired when the star is toggled; MarketsView owns persistence and ordering.</summary>
    public Action? OnToggleFavourite
    {
        get;
        set;
    }

    [ObservableProperty]
    private bool _isFavourite;

    /// <summary>
    /// Keeps the menu text in step with the star state.
    /// </summary>
    partial void OnIsFavouriteChanged(bool value)
    {
        OnPropertyChanged(nameof(FavouriteAction));
    }

    public string FavouriteAction => IsFavourite ? "Remove from favourites" : "Add to favourites";

    /// <summary>
    /// Generates ToggleFavouriteCommand. It only raises the callback and never flips IsFavourite
    /// itself.
    /// </summary>
    [RelayCommand]
    private void ToggleFavourite() => OnToggleFavourite?.Invoke();

    private static MarketNode Placeholder() => new MarketNode { Kind = NodeKind.Type, DisplayName = "…" };

    public void SetChildLoader(Func<Task<IReadOnlyList<MarketNode>>> loader)
    {
        _childLoader = loader;
        // A placeholder child lets the tree show an expander before any children are loaded.
        // Expanding replaces it.
        Items.Add(Placeholder());
    }

    private Func<Task<IReadOnlyList<MarketNode>>>? _childLoader;
    private bool _loaded;

    [ObservableProperty]
    private bool _isExpanded;

    partial void OnIsExpandedChanged(bool value)
    {
        // Only expanding starts a load. Collapsing keeps the loaded children. The task is not
        // awaited, so EnsureLoadedAsync catches its own exceptions.
        if (value) EnsureLoadedAsync();
    }

    private async Task EnsureLoadedAsync()
    {
        if (_loaded || _childLoader == null) return;
        // Set before the await so a second expand while the first load is still running returns
        // early instead of starting another load.
        _loaded = true;
        try
        {
            var children = await _childLoader();
            // Removes the "…" placeholder added by SetChildLoader before adding the real children.
            Items.Clear();
            foreach (var child in children) Items.Add(child);
        }
        catch (Exception ex)
        {
            // Cleared on failure so the next expand tries the loader again.
            _loaded = false;
            OnError?.Invoke(ex);
        }
    }
}
