using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Localization;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.MainWindows.MarketsViews.BetfairMarkets;

/// <summary>
/// One row of the Betfair markets tree: the sport at its root, a country or competition, an event
/// or race, a market, or the placeholder of a level still loading. Country and market rows show a
/// <see cref="BetfairNodeTitle"/>; event, race and loading rows are drawn by the view's event row
/// (<see cref="BetfairMarketsView.EventRowTemplate"/>) from the node itself.
/// </summary>
public partial class BetfairNode : ObservableObject
{
    private BetfairNodeTitle? _title;
    private Func<Task<IReadOnlyList<BetfairNode>>>? _childLoader;
    private bool _loaded;

    public required BetfairNodeKind Kind { get; init; }

    public required string Name { get; init; }

    public ObservableCollection<BetfairNode> Nodes { get; } = new ObservableCollection<BetfairNode>();

    /// <summary>What the row draws: the title of a country or market row, else the node itself.</summary>
    public object Title => Kind is BetfairNodeKind.Country or BetfairNodeKind.Market ? _title ??= new BetfairNodeTitle { Name = Name } : this;

    public bool IsVisible { get; init; } = true;

    [ObservableProperty]
    private bool _isExpanded;

    /// <summary>Set on a market row: the market the opener opens.</summary>
    public StockMarket? Market { get; init; }

    public bool IsMarket => Kind == BetfairNodeKind.Market && Market != null;

    /// <summary>Receives a failed child load; the next expand tries again.</summary>
    public Action<Exception>? OnError { get; set; }

    #region Event row

    /// <summary>The sport's picture, when the assets hold one.</summary>
    public string? SvgIcon { get; init; }

    public bool HasSvgIcon => SvgIcon != null;

    /// <summary>The sport's Lucide icon, for a sport without a picture.</summary>
    public string? IconKind { get; init; }

    public bool HasIconKind => IconKind != null;

    /// <summary>Two-letter country code of the event.</summary>
    public string? Country { get; init; }

    public string? FlagPath => Country is { Length: 2 } code ? $"avares://GalmeLia.App/Assets/Flags/{code.ToLowerInvariant()}.svg" : null;

    public bool ShowInPlayDot => Kind is BetfairNodeKind.Event or BetfairNodeKind.Race;

    public bool IsInPlay { get; init; }

    public bool IsLoading => Kind == BetfairNodeKind.Loading;

    /// <summary>The match time of a game in play, from its score.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasClock))]
    private string? _clockText;

    public bool HasClock => ClockText != null;

    /// <summary>The game is not being played right now (before the start, at a break, or over).</summary>
    [ObservableProperty]
    private bool _isClockStopped;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasScore))]
    private string? _scoreText;

    public bool HasScore => ScoreText != null;

    public DateTimeOffset? StartAt { get; init; }

    /// <summary>Today's starts show the time only, later ones the day and month too.</summary>
    public string? StartTimeText => StartAt?.ToLocalTime() is not { } local ? null
        : local.ToString(local.Date == DateTime.Today ? "HH:mm" : "dd.MM HH:mm", CultureInfo.InvariantCulture);

    public bool ShowStartTime => StartTimeText != null;

    /// <summary>What was matched on the event's main market.</summary>
    public decimal Matched { get; init; }

    public string? MatchedText => Matched switch
    {
        >= 1_000_000m => (Matched / 1_000_000m).ToString("0.#", CultureInfo.InvariantCulture) + "M",
        >= 1000m => Math.Round(Matched / 1000m).ToString(CultureInfo.InvariantCulture) + "K",
        > 0m => Math.Round(Matched).ToString(CultureInfo.InvariantCulture),
        _ => null,
    };

    #endregion

    /// <summary>Children read on the first expand; a loading row shows until then.</summary>
    public void SetChildLoader(Func<Task<IReadOnlyList<BetfairNode>>> loader)
    {
        _childLoader = loader;
        Nodes.Add(new BetfairNode { Kind = BetfairNodeKind.Loading, Name = Loc.T(L.Common_Loading) });
    }

    partial void OnIsExpandedChanged(bool value)
    {
        if (value) _ = EnsureLoadedAsync();
    }

    private async Task EnsureLoadedAsync()
    {
        if (_loaded || _childLoader == null) return;
        // Set before the await, so a second expand during the read starts no second read.
        _loaded = true;
        try
        {
            var children = await _childLoader();
            Nodes.Clear();
            foreach (var child in children) Nodes.Add(child);
        }
        catch (Exception ex)
        {
            _loaded = false;
            OnError?.Invoke(ex);
        }
    }
}
