/*
 * Shows one market of the connected venue in a ladder window and handles its orders there, in the
 * same way for every venue. Price, order and game events come in off the UI thread, are filtered
 * to this market and posted to the dispatcher. There `Market.Apply` merges books, orders and
 * trades, and the order cards, trade rows and outcome redraws are built from what it returns.
 * Three timers drive the clock, the activity lamp and a batched redraw of outcomes marked stale.
 * `OnAttached` sets the venue that every send, move and cancel needs, and `Close` unhooks the
 * favourites, settings and venue events and stops the shared timers.
 */
using System.Collections.ObjectModel;
using Avalonia.Controls.Notifications;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Audio;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers;
using GalmeLia.App.Settings;
using GalmeLia.Api;
using GalmeLia.App.Views.GameViews;
using GalmeLia.App.Views.OwnOrderViews;
using GalmeLia.App.Views.TradeViews;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Positions;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using AppSound = GalmeLia.App.Audio.AppSound;
using ISoundService = GalmeLia.App.Audio.ISoundService;

namespace GalmeLia.App.Windows.MarketWindows;

/// <summary>
/// Presentation data shared by the per-venue ladder windows.
///
/// The ladder, order book, current and unaccepted orders, matched trades, order
/// ticket and live subscription all work the same way regardless of venue, so they
/// live here once. A subclass supplies only what differs by implementing the
/// abstract and virtual members.
/// </summary>
public abstract partial class MarketWindowViewModel : ObservableObject
{
    /// <summary>
    /// The venue's market, the single source of truth for the header, the selections
    /// and the books.
    /// </summary>
    protected readonly StockMarket Market;

    /// <summary>
    /// Persisted defaults - the wager, whether it is a stake or a liability, the
    /// order panel and the spread pin. Null when none were supplied.
    /// </summary>
    protected readonly ISettingManager? SettingManager;

    /// <summary>The price ladder, or null until it is read.</summary>
    protected StockLadder? Ladder;

    /// <summary>
    /// Supplies the venue in two ways: `Current` is taken as the venue in `OnAttached`, and
    /// `LoggedInTo` picks which venue's stake settings the ticket uses.
    /// </summary>
    private readonly IStockSession _session;
    private readonly IBalanceService? _balances;
    private readonly IOwnStateService? _ownState;
    private readonly ISoundService? _sounds;
    private readonly IFavouriteStore? _favourites;
    private readonly IIconCache? _iconCache;
    private readonly IMarketCatalog? _catalog;
    /// <summary>
    /// Protected so subclasses write to the same log. It is null only in the parameterless
    /// constructor.
    /// </summary>
    protected readonly NLog.ILogger _logger;
    /// <summary>
    /// Null when there is nowhere to show notifications, so every warning and error goes through
    /// `?.Show` and is silently dropped then.
    /// </summary>
    private readonly INotificationShow? _view;

    /// <summary>
    /// When this market most recently went in play. Kept rather than the
    /// elapsed time, so the clock can be worked out on every tick.
    /// </summary>
    private DateTimeOffset? _inPlaySince;

    /// <summary>The venue the book is currently followed on.</summary>
    private IStock? _stock;

    /// <summary>True while a replace is cancelling the old order, so it cannot be run twice.</summary>
    private bool _moving;

    /// <summary>True while the market is in play rather than merely open.</summary>
    [ObservableProperty] private bool _isInPlay;

    /// <summary>The market's state.</summary>
    [ObservableProperty] private StockMarketState _state;

    /// <summary>
    /// Backing field of `LastStake`. `OnSettingsChanged` writes it directly, so that a stake read
    /// back from settings does not go through the setter and save the settings again.
    /// </summary>
    private decimal _lastStake;

    /// <summary>Whether orders are kept when the market turns in play.</summary>
    [ObservableProperty] private bool _keepInPlay;

    /// <summary>Whether whatever is left unmatched is cancelled rather than rested.</summary>
    [ObservableProperty] private bool _cancelUnmatched;

    /// <summary>
    /// Whether one click places an order at once rather than only filling the
    /// ticket for confirmation. Remembered in settings.
    /// </summary>
    [ObservableProperty] private bool _oneClick;

    /// <summary>Whether the stake is the liability. Remembered in settings.</summary>
    [ObservableProperty] private bool _stakeIsLiability;

    /// <summary>True once the book is being followed.</summary>
    [ObservableProperty] private bool _isConnected;

    /// <summary>
    /// Time to the start of the event, counting down, or the time in play,
    /// counting up.
    /// </summary>
    [ObservableProperty] private string? _countdown;

    /// <summary>True when <see cref="Countdown"/> counts up rather than down.</summary>
    [ObservableProperty] private bool _isCountingUp;

    /// <summary>True for a moment after any activity on the book.</summary>
    [ObservableProperty] private bool _lamp;

    /// <summary>
    /// Uses the store's `Toggle` result as the new state, and keeps the current value when there is
    /// no store. The toolkit generates `ToggleFavouriteCommand` from this.
    /// </summary>
    [RelayCommand]
    private void ToggleFavourite() => IsFavourite = _favourites?.Toggle(MarketId) ?? IsFavourite;

    /// <summary>True when the match is starred.</summary>
    [ObservableProperty] private bool _isFavourite;

    /// <summary>Refreshes the star after some OTHER window changed it.</summary>
    private void OnFavouritesChanged(object? sender, EventArgs e)
    {
        // Copied to a local so the null check carries into the posted lambda.
        var store = _favourites;
        if (store == null)
        {
            return;
        }

        // Posted so `IsFavourite` is set on the UI thread, whatever thread raised `Changed`.
        Dispatcher.UIThread.Post(() => IsFavourite = store.Contains(MarketId));
    }

    /// <summary>The outcome the order ticket is for.</summary>
    [ObservableProperty] private OutcomeOption? _selectedOutcome;

    /// <summary>The order ticket's side.</summary>
    [ObservableProperty] private StockSide _ticketSide;

    /// <summary>The order ticket's price.</summary>
    [ObservableProperty] private decimal _ticketPrice;

    /// <summary>The order ticket's stake.</summary>
    [ObservableProperty] private decimal _ticketStake;

    /// <summary>True while the ticket's order is being placed.</summary>
    [ObservableProperty] private bool _isPlacing;

    /// <summary>A ladder read before the window was attached, or null.</summary>
    private StockLadder? _preloaded;

    /// <summary>
    /// Redraws one outcome's rows. It is called for each outcome marked stale on the redraw tick,
    /// and for every outcome when settings change.
    /// </summary>
    protected abstract void RebuildOutcome(string runnerId);

    /// <summary>
    /// Null when the runner id is not one of this market's runners.
    /// </summary>
    protected StockBook? Book(string runnerId) => Market.Runner(runnerId)?.Book;

    protected IEnumerable<string> RunnerIds => Market.Runners.Select(r => r.Id);

    /// <summary>
    /// Exposes the market's own position book directly, so it reflects every order and trade
    /// applied to `Market`.
    /// </summary>
    public StockPositionBook Positions => Market.Positions;

    /// <summary>The last status and remaining size a sound was decided on, by order id.</summary>
    private readonly Dictionary<string, (StockOrderStatus Status, decimal Remaining)> _announced = new();

    /// <summary>Own orders by key, for the edit form and cancel.</summary>
    protected readonly Dictionary<string, OwnOrderViewModel> OwnOrders = new();

    /// <summary>
    /// Ids of trades already listed, shared by priming, live updates and seeding. A trade reported
    /// by more than one of these is listed only once.
    /// </summary>
    private readonly HashSet<string> _seenTrades = new();

    /// <summary>
    /// Ticks once a second to move the countdown, the game minute and the age of each trade row.
    /// </summary>
    private readonly DispatcherTimer _ageTimer = new() { Interval = TimeSpan.FromSeconds(1) };
    /// <summary>
    /// Turns the activity lamp off 140 ms after the last `Blink`.
    /// </summary>
    private readonly DispatcherTimer _lampTimer = new() { Interval = TimeSpan.FromMilliseconds(140) };
    /// <summary>
    /// Every 200 ms, redraws the outcomes marked stale since the last tick, so a burst of price
    /// deltas costs one rebuild per outcome.
    /// </summary>
    private readonly DispatcherTimer _redrawTimer = new() { Interval = TimeSpan.FromMilliseconds(200) };

    /// <summary>Outcomes whose rows need redrawing on the next redraw tick.</summary>
    private readonly HashSet<string> _staleOutcomes = new(StringComparer.Ordinal);

    /// <summary>True while the initial own state is loaded, so it makes no sounds.</summary>
    private bool _priming = true;

    /// <summary>
    /// The market's name, or its id when it has no name. Set once in the constructor.
    /// </summary>
    public string Title { get; } = string.Empty;

    public ObservableCollection<OutcomeOption> Outcomes { get; } = new();

    public ObservableCollection<OwnOrderViewModel> CurrentOrders { get; } = new();

    public ObservableCollection<OwnOrderViewModel> UnacceptedOrders { get; } = new();

    public ObservableCollection<TradeViewModel> Trades { get; } = new();

    /// <summary>
    /// Held draft orders, newest first, because `AddDraft` inserts at the top.
    /// </summary>
    public ObservableCollection<DraftOrderViewModel> Drafts { get; } = new();

    /// <summary>Whether the stake presets are shown. Remembered in settings.</summary>
    [ObservableProperty] private bool _showPresets = true;

    /// <summary>Whether the spread is pinned. Remembered in settings.</summary>
    [ObservableProperty] private bool _pinSpread = true;

    /// <summary>Whether the order cards are shown. Remembered in settings.</summary>
    [ObservableProperty] private bool _showOrderPanel = true;

    /// <summary>
    /// Every market of the same event, for the Markets gallery.
    ///
    /// Empty until that loads.
    /// </summary>
    public ObservableCollection<MarketOption> EventMarkets { get; } = new();

    /// <summary>The working hedge order of each outcome, by outcome id.</summary>
    private readonly Dictionary<string, string> _hedges = new(StringComparer.Ordinal);

    /// <summary>The match's score board.</summary>
    public GameBoardModel Board { get; } = new();

    /// <summary>
    /// Leaves `Market`, the session and the logger null. Only members that tolerate a null
    /// `Market`, such as `MarketId`, `TabTitle` and `EventTime`, are usable on an instance built
    /// this way, and `OnAttached` would fail on the session.
    /// </summary>
    protected MarketWindowViewModel()
    {
        Market = null!;
        _session = null!;
        _logger = null!;
    }

    /// <summary>
    /// Wires the services and copies the remembered settings and the market's initial state.
    /// Nothing is subscribed on the venue until `OnAttached`.
    /// </summary>
    protected MarketWindowViewModel(
        IStockSession session,
        StockMarket market,
        ISettingManager? settingManager,
        IBalanceService? balances,
        ISoundService? sounds,
        IOwnStateService? ownState,
        IFavouriteStore? favourites,
        IIconCache? icons,
        IMarketCatalog? catalog,
        NLog.ILogger logger,
        INotificationShow? view)
    {
        _catalog = catalog;
        // The catalog learns this market before anything else reads it.
        catalog?.Learn(market);
        _favourites = favourites;
        _iconCache = icons;
        _ownState = ownState;
        _session = session;
        Market = market;
        SettingManager = settingManager;
        _balances = balances;
        _sounds = sounds;
        _logger = logger;
        _view = view;

        // Backing fields are assigned rather than properties, so the `On…Changed` hooks do not
        // write the settings back during construction. Without a setting manager, one-click is off
        // and the other toggles are on.
        _oneClick = settingManager?.Settings.OneClick ?? false;
        _pinSpread = settingManager?.Settings.PinSpread ?? true;
        _showOrderPanel = settingManager?.Settings.ShowOrderPanel ?? true;
        _stakeIsLiability = settingManager?.Settings.StakeAsLiability ?? true;
        _showPresets = settingManager?.Settings.ShowStakePresets ?? true;

        // For example, a market with no name but id "1.23" shows "1.23" as its title.
        Title = market.Name ?? market.Id;
        Subtitle = market.EventName;
        _isInPlay = market.InPlay;
        _state = market.State;
        // Favourite state is read once here and afterwards kept current by `OnFavouritesChanged`.
        _isFavourite = favourites?.Contains(market.Id) ?? false;

        if (favourites != null)
        {
            // Unhooked again in `Close`, so the store does not keep a closed window alive through
            // this handler.
            favourites.Changed += OnFavouritesChanged;
        }

        if (settingManager != null)
        {
            settingManager.Changed += OnSettingsChanged;
        }

        // One ticket option per runner, in the market's runner order. The title falls back to the
        // runner id.
        foreach (var runner in market.Runners)
        {
            Outcomes.Add(new OutcomeOption { Id = runner.Id, Title = runner.Title ?? runner.Id });
        }

        // Selects the first outcome without raising a change, or null when the market has no
        // runners.
        _selectedOutcome = Outcomes.FirstOrDefault();
    }

    public string? Subtitle { get; }

    /// <summary>
    /// Hides a subtitle that is empty or only repeats the title. For example, a subtitle of "final"
    /// beside a title of "Final" is hidden.
    /// </summary>
    public bool ShowSubtitle =>
        !string.IsNullOrEmpty(Subtitle) && !string.Equals(Subtitle, Title, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Empty rather than null when there is no market, so bindings never see null.
    /// </summary>
    public string MarketId => Market?.Id ?? string.Empty;

    /// <summary>
    /// The market's short name, or empty when there is none.
    /// </summary>
    public string TabTitle => Market?.ShortName ?? string.Empty;

    /// <summary>The match's score, or null when it has none.</summary>
    [ObservableProperty] private string? _scoreText;

    /// <summary>The match's minute, or null when it has none.</summary>
    [ObservableProperty] private string? _gameMinute;

    /// <summary>True once the venue has sent a score board to draw.</summary>
    [ObservableProperty] private bool _hasBoard;

    /// <summary>
    /// The minute the venue last sent, or null when it sends none and the raw
    /// <see cref="_gameClock"/> is shown instead.
    /// </summary>
    private int? _minuteBase;

    /// <summary>When <see cref="_minuteBase"/> was sent.</summary>
    private DateTimeOffset _minuteAt;

    /// <summary>Raw clock, for venues that send no minute.</summary>
    private string? _gameClock;

    /// <summary>The current period.</summary>
    private string? _gamePeriod;

    /// <summary>True once the event is over.</summary>
    private bool _gameEnded;

    /// <summary>Whether there is a score to show.</summary>
    public bool HasScore => ScoreText != null;

    /// <summary>Whether there is a minute to show.</summary>
    public bool HasGameMinute => GameMinute != null;

    /// <summary>Applies a score update for this market's game.</summary>
    private void OnGameUpdated(StockGameUpdate game)
    {
        // Game updates are shared across windows, so only the one for this market's game is taken.
        // A market with no game id ignores them all.
        var id = Market.GameId;
        if (string.IsNullOrEmpty(id) || !string.Equals(game.GameId, id, StringComparison.Ordinal))
        {
            return;
        }

        _logger.Debug("ACT Game {0} {1}:{2} period={3} elapsed={4} live={5} ended={6}",
            game.GameId, game.HomeScore, game.AwayScore, game.Period, game.Elapsed, game.IsLive, game.HasEnded);

        // The rest touches bound properties, so it runs on the UI thread.
        Dispatcher.UIThread.Post(() =>
        {
            // The board is drawn only when the venue declares that it streams boards. Once one has
            // been drawn, `HasBoard` stays true.
            if (game.Board != null && _stock?.Supports(StockCapability.StreamGameBoard) == true)
            {
                Board.Apply(game);
                HasBoard = true;
            }

            // Two numeric scores give "2 – 1". Otherwise the venue's own score text is used, and
            // when that is null `HasScore` turns false.
            ScoreText = game.HomeScore is { } home && game.AwayScore is { } away ? $"{home} – {away}" : game.Score;

            _gamePeriod = game.Period;
            _gameEnded = game.HasEnded;

            // An ended game forces the market out of play and a live one into play. An update that
            // is neither leaves `IsInPlay` as it is.
            if (game.HasEnded)
            {
                IsInPlay = false;
            }
            else if (game.IsLive)
            {
                IsInPlay = true;
            }

            // The venue sends the minute, so the clock runs on from it.
            if (game.Elapsed is { Length: > 0 } minuteText && int.TryParse(minuteText, out var minute))
            {
                // A numeric minute becomes the base the clock runs on. For example, "37" received
                // now reads 37' now and 39' two and a half minutes later.
                _minuteBase = minute;
                _minuteAt = DateTimeOffset.Now;
                _gameClock = null;
            }
            else
            {
                // Text that is not a whole number, such as "45+2", or no text at all, clears the
                // base, so `ShowMinute` shows the raw text instead of running a stale minute on.
                _minuteBase = null;
                _gameClock = game.Elapsed;
            }

            // Redrawn at once rather than waiting up to a second for the next tick.
            ShowMinute();
        });
    }

    /// <summary>Shows the clock - the venue's running minute, its raw clock, the period, or nothing.</summary>
    private void ShowMinute()
    {
        // The checks run in priority order: ended, then a running minute, then the raw clock, then
        // the period.
        if (_gameEnded)
        {
            // An ended game shows its period text when there is one, and "FT" otherwise.
            GameMinute = _gamePeriod is { Length: > 0 } ended ? ended : "FT";
            return;
        }

        if (_minuteBase is { } minute)
        {
            // Whole minutes since the base arrived are added, with the fraction truncated. For
            // example, base 37 received 2 minutes 50 seconds ago gives 39'.
            var now = minute + (int)(DateTimeOffset.Now - _minuteAt).TotalMinutes;
            GameMinute = now + "'";
            return;
        }

        if (_gameClock is { Length: > 0 } clock)
        {
            GameMinute = clock;
            return;
        }

        // With nothing else to show, the period stands in for the clock. With no period either,
        // `GameMinute` becomes null and `HasGameMinute` turns false.
        GameMinute = _gamePeriod is { Length: > 0 } period ? period : null;
    }

    /// <summary>Moves the countdown and the game clock.</summary>
    private void Tick()
    {
        // Called by the age timer every second, and straight away on any change of `IsInPlay` or
        // `State`.
        ShowMinute();

        // A closed market shows "closed", whatever its start time.
        if (State == StockMarketState.Closed)
        {
            Countdown = "closed";
            IsCountingUp = false;
            return;
        }

        // With no start time there is nothing to count, so the countdown is blanked.
        if (Market?.StartAt is not { } start)
        {
            Countdown = null;
            IsCountingUp = false;
            return;
        }

        var now = DateTimeOffset.Now;
        if (IsInPlay)
        {
            IsCountingUp = true;
            // Counts up from the moment `OnIsInPlayChanged` saw play begin, falling back to the
            // scheduled start. The constructor sets the backing field directly, so a window opened
            // on a market already in play counts from the start time.
            Countdown = Elapsed(now - (_inPlaySince ?? start));
        }
        else
        {
            IsCountingUp = false;
            var countdown = start - now;
            // A start that has passed while the market is not yet in play shows as negative. For
            // example, a start 90 seconds ago with no in-play flag reads "-00:01:30".
            Countdown = countdown > TimeSpan.Zero ? Elapsed(countdown) : "-" + Elapsed(-countdown);
        }
    }

    /// <summary>Formats a span as hours, minutes and seconds, with days in front once there is one.</summary>
    private static string Elapsed(TimeSpan span) =>
        span.TotalDays >= 1
            ? $"{(int)span.TotalDays}d {span.Hours:00}:{span.Minutes:00}:{span.Seconds:00}"
            : $"{(int)span.TotalHours:00}:{span.Minutes:00}:{span.Seconds:00}";

    /// <summary>True when the market is open.</summary>
    public bool IsTrading => State == StockMarketState.Open;

    /// <summary>True while the market is open AND in play.</summary>
    public bool IsLive => IsTrading && IsInPlay;

    /// <summary>True while the market is open but the event has not started yet.</summary>
    public bool IsPreOff => IsTrading && !IsInPlay;

    /// <summary>The market's state, written out.</summary>
    public string StateText => State switch
    {
        StockMarketState.Open => IsInPlay ? "IN-PLAY" : "OPEN",
        StockMarketState.Suspended => "SUSPENDED",
        _ => "CLOSED",
    };

    /// <summary>
    /// The stake of the last order placed here, for the next ticket to start
    /// from. Zero until the customer has placed one - the fallback being the
    /// venue's default wager.
    /// </summary>
    public decimal LastStake
    {
        // Zero until a positive stake has been set here or taken from the settings.
        get => _lastStake;
        set
        {
            // Non-positive and unchanged values are ignored, so nothing is notified or saved for
            // them.
            if (value <= 0 || value == _lastStake)
            {
                return;
            }

            _lastStake = value;
            OnPropertyChanged();

            // Stored as the venue's default, so later tickets start from it too.
            if (SettingManager is { } settings && Stakes is { } stakes)
            {
                // Stored as the logged-in venue's default and saved at once. With no settings or
                // no logged-in venue, only the field and its notification change.
                stakes.DefaultStake = value;
                settings.Save();
            }
        }
    }

    /// <summary>
    /// This venue's wager settings, or null when there are none.
    ///
    /// None is not failure - the ticket is simply prefilled with nothing.
    /// </summary>
    private StockStakeSettings? Stakes =>
        SettingManager is { } settings && _session?.LoggedInTo is { } stock
            ? settings.Settings.StakesFor(stock)
            : null;

    /// <summary>
    /// The stake a new ticket starts with: the last one placed, else the
    /// venue's configured default.
    /// </summary>
    public virtual decimal DefaultStake =>
        LastStake > 0 ? LastStake : Stakes?.DefaultStake ?? 0;

    /// <summary>The stakes offered as quick buttons on the order panel.</summary>
    public IReadOnlyList<decimal> StakePresets =>
        Stakes?.StakePresets ?? new List<decimal>();

    /// <summary>The weighting depth from settings.</summary>
    public int WeightDepth => SettingManager?.Settings.WeightDepth ?? 0;

    /// <summary>Whether the traded-volume panel is shown - the setting, and the venue traded at all.</summary>
    public bool ShowTraded => (SettingManager?.Settings.ShowTraded ?? true)
                              && Supports(StockCapability.TradedVolume);

    /// <summary>Whether the venue can keep orders when the market turns in play.</summary>
    public bool CanKeepInPlay => Supports(StockCapability.KeepInPlay);

    /// <summary>Whether the venue can cancel what does not match.</summary>
    public bool CanCancelUnmatched => Supports(StockCapability.CancelUnmatched);

    /// <summary>Whether the venue supports a capability; false while there is no venue.</summary>
    private bool Supports(StockCapability capability) =>
        (_stock ?? _session?.Current)?.Supports(capability) ?? false;

    /// <summary>
    /// Whether a column exists here.
    ///
    /// While there is no venue, it is shown.
    /// </summary>
    private bool Supports(StockOrderCapability capability) =>
        (_stock ?? _session?.Current)?.Supports(capability) ?? true;

    /// <summary>The event's start date, in local time.</summary>
    public string? EventTime => Market?.StartAt?.ToLocalTime().ToString("dd.MM.yyyy");

    /// <summary>Whether there is a date to show, so the caption can be left out once there is not.</summary>
    public bool HasEventTime => EventTime != null;

    /// <summary>
    /// Stopping and restarting the timer resets its interval, so during a burst the lamp stays lit
    /// until 140 ms after the last activity.
    /// </summary>
    private void Blink()
    {
        Lamp = true;
        _lampTimer.Stop();
        _lampTimer.Start();
    }

    /// <summary>
    /// Hook run after the pin setting has been saved, so a subclass can re-centre its ladder.
    /// </summary>
    protected virtual void OnPinSpreadToggled()
    {
    }

    /// <summary>
    /// Goes through the property, so the panel choice is also saved by `OnShowOrderPanelChanged`.
    /// </summary>
    public void RevealOrders()
    {
        ShowOrderPanel = true;
    }

    /// <summary>
    /// For example, "Event / Market" when a distinct subtitle exists, and the title alone
    /// otherwise.
    /// </summary>
    public string WindowTitle => ShowSubtitle ? Subtitle + " / " + Title : Title;

    /// <summary>
    /// Two-way radio binding. Setting false is ignored, because unchecking one radio must not
    /// change the side: only the radio being checked sets `TicketSide`, and `OnTicketSideChanged`
    /// refreshes both flags.
    /// </summary>
    public bool IsBack
    {
        get => TicketSide == StockSide.Back;
        set
        {
            if (value)
            {
                TicketSide = StockSide.Back;
            }
        }
    }

    public bool IsLay
    {
        get => TicketSide == StockSide.Lay;
        set
        {
            if (value)
            {
                TicketSide = StockSide.Lay;
            }
        }
    }

    /// <summary>
    /// An unknown runner id leaves the current selection in place. The price is stored as given and
    /// snapped to the venue's tick only when `Place` sends it, and the stake is left alone.
    /// </summary>
    public void FillTicket(string runnerId, StockSide side, decimal price)
    {
        SelectedOutcome = Outcomes.FirstOrDefault(o => o.Id == runnerId) ?? SelectedOutcome;
        TicketSide = side;
        TicketPrice = price;
    }

    /// <summary>
    /// Newest drafts go first. The stake is `DefaultStake` as it is at the moment the draft is
    /// added.
    /// </summary>
    public void AddDraft(string runnerId, StockSide side, decimal price)
    {
        var title = Outcomes.FirstOrDefault(o => o.Id == runnerId)?.Title ?? runnerId;
        Drafts.Insert(0, new DraftOrderViewModel(runnerId, title, side, price, DefaultStake));
    }

    /// <summary>
    /// A draft is removed unless the send was rejected, so an unconfirmed draft disappears too and
    /// its fate is left to the reloaded own state. `IsBusy` is cleared in the finally block either
    /// way.
    /// </summary>
    [RelayCommand]
    private async Task SendDraft(DraftOrderViewModel? draft)
    {
        if (draft == null)
        {
            return;
        }

        draft.IsBusy = true;
        try
        {
            var outcome = await SendOrderAsync(draft.RunnerId, draft.OutcomeTitle, draft.Side, draft.Price, draft.Stake, draft.KeepInPlay);
            if (outcome != SendOutcome.Rejected)
            {
                Drafts.Remove(draft);
            }
        }
        finally
        {
            draft.IsBusy = false;
        }
    }

    /// <summary>The last order sent here, or null when none has been placed here yet.</summary>
    public string? LastPlacedOrderId { get; private set; }

    /// <summary>
    /// Sends one order and reports whether it was placed, rejected or left unconfirmed.
    /// `HedgeAsync` and `ReplaceOrderAsync` read `LastPlacedOrderId` after it returns.
    /// </summary>
    public async Task<SendOutcome> SendOrderAsync(string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size, bool keepInPlay)
    {
        // Cleared first, so a failed send never leaves the previous order's id behind for a hedge
        // or move to pick up.
        LastPlacedOrderId = null;
        // Before `OnAttached` has set a venue, or when no venue was attached, the order is refused
        // without any notice.
        if (_stock is not { } stock)
        {
            return SendOutcome.Rejected;
        }

        if (price <= 0 || size <= 0)
        {
            _view?.Show(NotificationType.Warning, Loc.T("Order_BadOrder_Title"), Loc.T("Order_BadOrder_Body"));
            return SendOutcome.Rejected;
        }

        // The waiting card shows the tick-snapped price the request will carry. It is null when
        // the market has no bet delay.
        var waiting = StartWaiting(runnerId, outcomeTitle, side, SnapToStockTick(price, side), size);
        try
        {
            var order = await stock.PlaceOrderAsync(new StockOrderRequest
            {
                MarketId = Market.Id,
                RunnerId = runnerId,
                Side = side,
                Price = SnapToStockTick(price, side),
                Size = size,
                KeepInPlay = keepInPlay && stock.Supports(StockCapability.KeepInPlay),
                CancelUnmatched = CancelUnmatched && stock.Supports(StockCapability.CancelUnmatched),
            }, CancellationToken.None);

            // Checked before the general rejection test, because an unknown outcome also carries a
            // reject code but may in fact have been placed.
            if (order.RejectCode == "UNKNOWN")
            {
                return await UnconfirmedAsync(order.Error);
            }

            if (order.Status == StockOrderStatus.Rejected || order.RejectCode != null)
            {
                _sounds?.Play(AppSound.OrderFailed);
                _view?.Show(NotificationType.Error, Loc.T("Order_Rejected_Title"), order.Error ?? order.RejectCode ?? Loc.T("Order_Rejected_Body"));
                return SendOutcome.Rejected;
            }

            // The venue may answer for a different runner than the one asked for. Its id then
            // wins, and the title is looked up for it.
            var placedRunner = order.RunnerId is { Length: > 0 } returned ? returned : runnerId;
            // A missing remaining size is stored as 0.
            Upsert(order.BetId, placedRunner,
                placedRunner == runnerId ? outcomeTitle : TitleFor(placedRunner, order.OutcomeTitle),
                order.Side, order.Price, order.Size, order.SizeRemaining.GetValueOrDefault(), order.Status);
            LastPlacedOrderId = order.BetId;
            // Marks the own state stale, so its next snapshot is read fresh rather than from what
            // was cached.
            _ownState?.Invalidate();
            await RefreshBalance();
            return SendOutcome.Placed;
        }
        catch (Exception ex)
        {
            // Any failure while sending counts as unconfirmed, not rejected. `UnconfirmedAsync`
            // reloads the own state to find out whether the order landed.
            _logger.Error(ex, "Failed to send order on {0}", Market.Id);
            return await UnconfirmedAsync(ex.Message);
        }
        finally
        {
            // The waiting card is removed whatever the outcome, including after an exception.
            StopWaiting(waiting);
        }
    }

    /// <summary>
    /// Shows a waiting card counting down the market's bet delay, or does nothing
    /// when the market has none.
    /// </summary>
    private (OwnOrderViewModel Card, DispatcherTimer Timer)? StartWaiting(string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size)
    {
        // Returns null when the delay is missing, zero or negative, so `StopWaiting` does nothing.
        if (Market.BetDelaySeconds is not { } delay || delay <= 0)
        {
            return null;
        }

        // The "waiting:" key with a fresh GUID cannot clash with a venue order id. The card is
        // never put into `OwnOrders`, so cancel and edit cannot find it.
        var card = new OwnOrderViewModel("waiting:" + Guid.NewGuid().ToString("N"), runnerId, outcomeTitle, side)
        {
            IsWaiting = true,
            Price = price,
            Size = size,
            SizeRemaining = size,
            Status = StockOrderStatus.Pending,
            DelayLeft = delay,
        };

        // Each card has its own one-second timer that counts `DelayLeft` down to 0 and stops
        // there. `StopWaiting` stops the timer.
        var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        timer.Tick += (_, _) =>
        {
            if (card.DelayLeft > 0)
            {
                card.DelayLeft--;
            }
        };
        timer.Start();

        // Listed directly rather than through `Reclassify`, so the card makes no sound and never
        // becomes a current order. Subclasses are still told about it.
        SetMembership(UnacceptedOrders, card, true);
        OnOrderClassified(card, true);
        return (card, timer);
    }

    private void StopWaiting((OwnOrderViewModel Card, DispatcherTimer Timer)? waiting)
    {
        if (waiting is not { } pair)
        {
            return;
        }

        // The card's timer is stopped and the card is unlisted, and subclasses are told it has
        // left the lists.
        pair.Timer.Stop();
        SetMembership(UnacceptedOrders, pair.Card, false);
        OnOrderClassified(pair.Card, false);
    }

    /// <summary>Warns that an order's outcome is unknown, then reloads the own state to find out.</summary>
    private async Task<SendOutcome> UnconfirmedAsync(string? detail)
    {
        // Plays the failure sound and shows a warning that carries the venue's detail when there
        // is one.
        _logger.Warn("Order outcome unknown on {0}: {1}", Market.Id, detail ?? "no detail");
        _sounds?.Play(AppSound.OrderFailed);
        _view?.Show(NotificationType.Warning, Loc.T("Order_Unconfirmed_Title"),
            detail is { Length: > 0 } ? Loc.T("Order_Unconfirmed_Detail", detail) : Loc.T("Order_Unconfirmed_Body"));

        // A reconcile failure is only logged. The caller still gets `Unconfirmed`, because the
        // order's fate remains unknown.
        try
        {
            _ownState?.Invalidate();
            await LoadOwnStateAsync();
            await RefreshBalance();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to reconcile after an unconfirmed order on {0}", Market.Id);
        }

        return SendOutcome.Unconfirmed;
    }

    /// <summary>
    /// Keeps the order's side and its remaining size. Only the price changes.
    /// </summary>
    public Task<bool> MoveOrderAsync(string orderId, decimal newPrice) =>
        ReplaceOrderAsync(orderId, newPrice, null, null);

    /// <summary>
    /// Lets outside callers write to this window's debug log.
    /// </summary>
    public void Trace(string message)
    {
        _logger.Debug(message);
    }

    /// <summary>
    /// Places a hedge on an outcome, moving the outcome's working hedge rather
    /// than adding a second one when there is one.
    /// </summary>
    public async Task<bool> HedgeAsync(string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size)
    {
        // The working hedge of this outcome on the given side, if there is one, is moved instead
        // of a second order being stacked on top of it.
        var existing = FindHedge(runnerId, side);
        _logger.Debug("ACT Hedge outcome={0} side={1} price={2} size={3} existing={4}",
            runnerId, side, price, size, existing ?? "-");

        if (existing != null)
        {
            var moved = await ReplaceOrderAsync(existing, price, side, size);
            _logger.Debug("ACT Hedge replace old={0} moved={1} new={2}", existing, moved, LastPlacedOrderId ?? "-");
            // `ReplaceOrderAsync` ends in `SendOrderAsync`, which set `LastPlacedOrderId` to the
            // replacement's id. That id becomes the remembered hedge.
            if (moved && LastPlacedOrderId is { } replaced)
            {
                _hedges[runnerId] = replaced;
            }

            return moved;
        }

        // Hedges are always sent without keep-in-play.
        var outcome = await SendOrderAsync(runnerId, outcomeTitle, side, price, size, false);
        _logger.Debug("ACT Hedge send outcome={0} result={1} id={2}", runnerId, outcome, LastPlacedOrderId ?? "-");
        // Only a confirmed placement is remembered. A rejected or unconfirmed hedge leaves the map
        // as it was.
        if (outcome == SendOutcome.Placed && LastPlacedOrderId is { } placed)
        {
            _hedges[runnerId] = placed;
            return true;
        }

        return false;
    }

    private string? FindHedge(string runnerId, StockSide side)
    {
        // The remembered hedge is returned whenever it is still working, whatever its side. After
        // a failed move the old id is no longer working, so the scan below takes over.
        if (_hedges.TryGetValue(runnerId, out var hedge) && IsWorkingOrder(hedge))
        {
            return hedge;
        }

        // Otherwise the first working order in the dictionary with remaining size on this outcome
        // and side is taken.
        foreach (var order in OwnOrders.Values)
        {
            if (string.Equals(order.RunnerId, runnerId, StringComparison.Ordinal)
                && order.Side == side
                && order.IsWorking
                && order.SizeRemaining > 0)
            {
                return order.OrderId;
            }
        }

        return null;
    }

    /// <summary>
    /// False for unknown ids, finished orders and orders with nothing left unmatched.
    /// </summary>
    public bool IsWorkingOrder(string orderId) =>
        OwnOrders.TryGetValue(orderId, out var order) && order.IsWorking && order.SizeRemaining > 0;

    /// <summary>Cancels a working order and sends it again with a new price, and optionally side and size.</summary>
    public async Task<bool> ReplaceOrderAsync(string orderId, decimal newPrice, StockSide? newSide, decimal? newSize)
    {
        // Refused without a venue, or while another replace is still cancelling.
        if (_stock is not { } stock || _moving)
        {
            return false;
        }

        if (!OwnOrders.TryGetValue(orderId, out var order) || !order.IsWorking || order.SizeRemaining <= 0)
        {
            // When the id is unknown, `order` is null and the logged working flag shows as empty.
            _logger.Debug("ACT Replace {0} skipped: known={1} working={2}", orderId, OwnOrders.ContainsKey(orderId), order?.IsWorking);
            return false;
        }

        var side = newSide ?? order.Side;
        // The new size defaults to what is still unmatched. For example, an order of 100 with 40
        // matched is resent for 60.
        var size = newSize ?? order.SizeRemaining;
        var price = SnapToStockTick(newPrice, side);
        // A snapped price of 1 or below is refused, and so is a move that changes nothing. For
        // example, the same price, side and remaining size is a no-op.
        if (price <= 1 || (price == order.Price && side == order.Side && size == order.SizeRemaining))
        {
            _logger.Debug("ACT Replace {0} skipped: price={1} side={2} size={3} unchanged or bad", orderId, price, side, size);
            return false;
        }

        _logger.Debug("ACT Replace {0} {1}@{2} size={3} -> {4}@{5} size={6}",
            orderId, order.Side, order.Price, order.SizeRemaining, side, price, size);

        // Taken before cancelling, because the card's fields are overwritten by the cancel result.
        var runnerId = order.RunnerId;
        var title = order.OutcomeTitle;
        _moving = true;
        try
        {
            // Cancels by the card's `CancelId`, which may differ from the key it is stored under.
            var cancelled = await stock.CancelOrderAsync(order.CancelId, CancellationToken.None);
            _logger.Debug("ACT Replace {0} cancel -> {1} remaining={2}", orderId, cancelled.Status, cancelled.SizeRemaining);
            _ownState?.Invalidate();
            // The card takes the venue's answer and is reclassified, so it leaves the current list
            // before the resend adds its replacement.
            order.Status = cancelled.Status;
            order.SizeRemaining = cancelled.SizeRemaining ?? order.SizeRemaining;
            Reclassify(order);
            RecomputeOutcome(runnerId);

            // Any status other than cancelled, for example an order that matched in the meantime,
            // ends the move without resending.
            if (cancelled.Status != StockOrderStatus.Cancelled)
            {
                _view?.Show(NotificationType.Warning, Loc.T("Order_MoveFailed_Title"), Loc.T("Order_MoveFailed_Body"));
                return false;
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to cancel order {0} while moving it", orderId);
            _view?.Show(NotificationType.Error, "Move failed", ex.Message);
            return false;
        }
        finally
        {
            // The guard covers only the cancel step. It is cleared before the resend below.
            _moving = false;
        }

        // Resent as a fresh order without keep-in-play. A failure here leaves the old order
        // cancelled and nothing in its place.
        var outcome = await SendOrderAsync(runnerId, title, side, price, size, false);
        _logger.Debug("ACT Replace {0} resend -> {1} id={2}", orderId, outcome, LastPlacedOrderId ?? "-");
        if (outcome == SendOutcome.Placed)
        {
            return true;
        }

        // An unconfirmed resend has already been warned about by `UnconfirmedAsync`, so only a
        // rejection needs this extra notice.
        if (outcome == SendOutcome.Rejected)
        {
            _view?.Show(NotificationType.Warning, Loc.T("Order_NotMoved_Title"), Loc.T("Order_NotMoved_Body"));
        }

        return false;
    }

    [RelayCommand]
    private void OpenMarket(MarketOption? option)
    {
        // Only pickable options that carry a market open a ladder window. Group headers hold no
        // market of their own.
        if (option is { IsPickable: true, Market: { } market })
        {
            App.OpenLadderWindow(market, null);
        }
    }

    [RelayCommand]
    private void RemoveDraft(DraftOrderViewModel? draft)
    {
        // Removes the draft without sending it.
        if (draft != null)
        {
            Drafts.Remove(draft);
        }
    }

    public void Preload(StockLadder ladder)
    {
        // Kept until `OnAttached`, which uses it only when it has rungs.
        _preloaded = ladder;
    }

    /// <summary>
    /// Starts the timers, follows the market on the connected venue and reads the
    /// ladder, own state, balance, the event's markets and traded volume.
    /// </summary>
    public async Task OnAttached()
    {
        // Run once here so the countdown is filled before the first timer tick.
        Tick();

        _lampTimer.Tick += (_, _) =>
        {
            _lampTimer.Stop();
            Lamp = false;
        };

        _ageTimer.Tick += (_, _) =>
        {
            Tick();
            foreach (var trade in Trades)
            {
                trade.TickAge();
            }
        };
        _ageTimer.Start();

        // Redraws are batched: `ApplyPrice` only marks outcomes stale, and this tick rebuilds
        // them.
        _redrawTimer.Tick += (_, _) => RedrawStale();
        _redrawTimer.Start();

        if (DesignSeed.Enabled)
        {
            // When `DesignSeed` is enabled, the window is filled from it and never touches a
            // venue. `_stock` stays null, so sends, moves and cancels all do nothing.
            SeedFromDesign();
            return;
        }

        // Attaching without a connected venue throws.
        var stock = _session.Current ?? throw new InvalidOperationException("No venue is connected.");
        _stock = stock;
        // The handlers are hooked before subscribing, so updates that the subscription triggers
        // straight away are not missed.
        stock.PriceUpdated += OnPriceUpdated;
        stock.OrderUpdated += OnOrderUpdated;
        stock.GameUpdated += OnGameUpdated;

        // A preloaded ladder with rungs saves a fetch. An empty one is ignored, and the ladder is
        // read below instead.
        if (_preloaded is { Count: > 0 } preloaded)
        {
            Ladder = preloaded;
            OnLadderLoaded();
        }

        try
        {
            // A failed subscription is reported but does not stop the rest of the load.
            // `IsConnected` then stays false.
            await stock.SubscribeMarketsAsync([Market.Id], CancellationToken.None);
            IsConnected = true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to subscribe market {0}", Market.Id);
            _view?.Show(NotificationType.Error, "Subscription failed", ex.Message);
        }

        var gameId = Market.GameId;
        // Games are followed only when the market has a game id and the venue streams games.
        // Failing to follow one only logs a warning.
        if (!string.IsNullOrEmpty(gameId) && stock.Supports(StockCapability.StreamGames))
        {
            try
            {
                await stock.SubscribeGamesAsync([gameId], CancellationToken.None);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Failed to follow game {0}", gameId);
            }
        }

        if (Ladder == null)
        {
            try
            {
                Ladder = await stock.GetLadderAsync(Market.Id, CancellationToken.None);
                // `OnLadderLoaded` runs even for an empty or null ladder, so subclasses can draw
                // their empty state.
                OnLadderLoaded();
                if (Ladder is not { Count: > 0 })
                {
                    _view?.Show(NotificationType.Warning, Loc.T("Order_NoLadder_Title"), Loc.T("Order_NoLadder_Body"));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to read ladder for {0}", Market.Id);
                _view?.Show(NotificationType.Error, "No price ladder", ex.Message);
            }
        }

        // Loads in sequence: own state first, then balance, then the event's markets, then traded
        // volume.
        await LoadOwnStateAsync();
        await RefreshBalance();
        await LoadEventMarkets();

        // Traded volume is read only from venues that report it. Failing to read it only logs a
        // warning.
        if (stock.Supports(StockCapability.TradedVolume))
        {
            try
            {
                var levels = await stock.GetTradedAsync(Market.Id, CancellationToken.None);
                OnTradedLoaded(levels);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Failed to read traded volume for {0}", Market.Id);
            }
        }
    }

    /// <summary>
    /// Hook run once the ladder is known, whether preloaded, fetched or seeded, and again by
    /// default when it changes.
    /// </summary>
    protected virtual void OnLadderLoaded()
    {
    }

    protected virtual void OnTradedLoaded(IReadOnlyList<StockTradedLevel> levels)
    {
    }

    public StockLadder? OrderLadder => Ladder;

    public IIconCache? Icons => _iconCache;

    /// <summary>
    /// Without a ladder the price is returned unchanged. With one, the snap depends on the side.
    /// </summary>
    protected decimal SnapToStockTick(decimal price, StockSide side) =>
        Ladder is { } ladder ? ladder.Snap(price, side) : price;

    private void SeedFromDesign()
    {
        // Ladder, price snapshot, one open order and two trades all come from `DesignSeed`, and
        // are pushed through the same `Upsert` and trade paths as venue data.
        Ladder = DesignSeed.Ladder();
        OnLadderLoaded();
        ApplyPrice(DesignSeed.Snapshot());

        const string runnerId = "350977769852917329387037893294763093471844346281449484439085576212613048126";
        Upsert("design-1", runnerId, "Yes", StockSide.Back, 12.5m, 500m, 500m, StockOrderStatus.Open);
        SeedTrade("design-t1", runnerId, "Yes", StockSide.Back, 11.111111m, 200m);
        SeedTrade("design-t2", runnerId, "Yes", StockSide.Back, 10m, 100m);
        RecomputeOutcome(runnerId);
        IsConnected = true;
    }

    /// <summary>
    /// Reads the snapshot of own orders and trades and adopts those on this market's runners.
    /// Priming ends afterwards, so only later changes make sounds.
    /// </summary>
    private async Task LoadOwnStateAsync()
    {
        if (_ownState == null)
        {
            // Without the service there is nothing to prime, so sounds are allowed at once.
            _priming = false;
            return;
        }

        var state = await _ownState.SnapshotAsync(CancellationToken.None);

        foreach (var order in state.Orders)
        {
            if (order.RunnerId is { Length: > 0 } runnerId && BelongsHere(runnerId))
            {
                // A missing remaining size counts here as the whole order. The send paths count it
                // as 0.
                Upsert(order.BetId, runnerId, TitleFor(runnerId, order.OutcomeTitle), order.Side, order.Price,
                    order.Size, order.SizeRemaining ?? order.Size, order.Status);
            }
        }

        foreach (var trade in state.Trades)
        {
            // `_seenTrades.Add` doubles as the duplicate check. A trade already listed is skipped
            // and not recomputed.
            if (trade.RunnerId is { Length: > 0 } runnerId && BelongsHere(runnerId) && _seenTrades.Add(trade.TradeId))
            {
                _logger.Debug("PRIME trade {0} price={1} size={2} fee={3} maker={4} at={5}",
                    trade.TradeId, trade.Price, trade.Size, trade.Fee, trade.IsMaker, trade.MatchedAt);
                AddTrade(new TradeViewModel
                {
                    TradeId = trade.TradeId,
                    RunnerId = runnerId,
                    OutcomeTitle = TitleFor(runnerId, trade.OutcomeTitle),
                    Side = trade.Side,
                    Price = trade.Price,
                    Size = trade.Size,
                    Fee = trade.Fee,
                    FeeKnown = trade.FeeKnown,
                    IsMaker = trade.IsMaker,
                    MatchedAt = trade.MatchedAt,
                });
                RecomputeOutcome(runnerId);
            }
        }

        // Cleared only after every primed order has been recorded in `_announced`. The first live
        // change is compared against that state and can sound.
        _priming = false;
    }

    /// <summary>The own order on an outcome at a price, else the outcome's first one, else null.</summary>
    private OwnOrderViewModel? MatchOwn(string? runnerId, decimal price)
    {
        // Used to attach a trade to a card when its order id is unknown. Without a runner id
        // nothing is matched.
        if (string.IsNullOrEmpty(runnerId))
        {
            return null;
        }

        OwnOrderViewModel? first = null;
        foreach (var order in OwnOrders.Values)
        {
            if (order.RunnerId != runnerId)
            {
                continue;
            }

            if (order.Price == price)
            {
                return order;
            }

            // Remembers the first card on the outcome as the fallback when no card has the trade's
            // price.
            first ??= order;
        }

        return first;
    }

    /// <summary>
    /// A runner id belongs here only when it is one of this market's runners. Null and empty ids
    /// never do.
    /// </summary>
    private bool BelongsHere(string? runnerId) =>
        !string.IsNullOrEmpty(runnerId) && Market.Runner(runnerId) != null;

    /// <summary>
    /// Prefers the market's own title, then the given fallback, then the id itself.
    /// </summary>
    private string TitleFor(string runnerId, string? fallback) =>
        Outcomes.FirstOrDefault(o => o.Id == runnerId)?.Title ?? fallback ?? runnerId;

    private void SeedTrade(string tradeId, string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size)
    {
        // The same duplicate check the live paths use, so seeded ids are never listed twice.
        if (!_seenTrades.Add(tradeId))
        {
            return;
        }

        AddTrade(new TradeViewModel
        {
            TradeId = tradeId,
            RunnerId = runnerId,
            OutcomeTitle = outcomeTitle,
            Side = side,
            Price = price,
            Size = size,
            MatchedAt = DateTimeOffset.Now,
        });
    }

    /// <summary>
    /// Does nothing when there is no balance service.
    /// </summary>
    private Task RefreshBalance() => _balances?.RefreshAsync() ?? Task.CompletedTask;

    /// <summary>Lists the other markets of the same event for the Markets gallery.</summary>
    private async Task LoadEventMarkets()
    {
        // Needs both a venue and an event id. Without either, the gallery stays empty.
        if (_stock is not { } stock || Market.EventId is not { } eventId)
        {
            return;
        }

        try
        {
            var sections = await stock.GetSectionsAsync(eventId, CancellationToken.None);
            List<MarketOption> options;
            // The venue's own sections are preferred. Without them, the event's flat market list
            // is grouped by kind.
            if (sections.Count > 0)
            {
                // The catalog learns every market found, not only the ones shown.
                _catalog?.Learn(sections.SelectMany(s => s.Rows).Select(r => r.Market));
                options = FromSections(sections);
            }
            else
            {
                var markets = (await stock.GetMarketsAsync(new StockMarketFilter { EventId = eventId }, CancellationToken.None)).Markets;
                _catalog?.Learn(markets);
                options = GroupMarkets(markets);
            }

            foreach (var option in options)
            {
                EventMarkets.Add(option);
            }
        }
        catch (Exception ex)
        {
            // A failure only logs a warning and leaves the gallery as it was.
            _logger.Warn(ex, "Failed to list markets of event {0}", eventId);
        }
    }

    /// <summary>Single-market sections first, then the sections with several markets as groups.</summary>
    private List<MarketOption> FromSections(IReadOnlyList<StockMarketSection> sections)
    {
        var singles = new List<MarketOption>();
        var groups = new List<MarketOption>();
        foreach (var section in sections)
        {
            // Sections without rows are skipped.
            if (section.Rows.Count == 0)
            {
                continue;
            }

            if (section.Rows.Count == 1)
            {
                var row = section.Rows[0];
                // A lone row keeps its own title, and falls back to the section title when it has
                // none.
                singles.Add(Option(row.Title is { Length: > 0 } rowTitle ? rowTitle : section.Title, row.Market));
            }
            else
            {
                groups.Add(new MarketOption
                {
                    Title = section.Title,
                    Items = section.Rows.Select(r => Option(r.Title, r.Market)).ToList(),
                });
            }
        }

        // For example, sections A(1 row), B(3 rows), C(1 row) become [A, C, group B].
        return [.. singles, .. groups];
    }

    /// <summary>
    /// `IsCurrent` marks the entry for the market this window shows.
    /// </summary>
    private MarketOption Option(string title, StockMarket market) =>
        new() { Market = market, Title = title, IsCurrent = market.Id == Market.Id };

    /// <summary>Groups markets by kind: lone kinds first, then the kinds with several markets as groups.</summary>
    private List<MarketOption> GroupMarkets(IReadOnlyList<StockMarket> markets)
    {
        var byKind = new Dictionary<StockMarketKind, List<MarketOption>>();
        // Kinds are kept in first-seen order in a separate list, because the dictionary does not
        // guarantee enumeration order.
        var order = new List<StockMarketKind>();
        foreach (var market in markets)
        {
            var kind = market.Kind;
            if (!byKind.TryGetValue(kind, out var list))
            {
                list = new List<MarketOption>();
                byKind[kind] = list;
                order.Add(kind);
            }

            list.Add(new MarketOption { Market = market, Title = market.ShortName, IsCurrent = market.Id == Market.Id });
        }

        var singles = new List<MarketOption>();
        var groups = new List<MarketOption>();
        foreach (var kind in order)
        {
            var list = byKind[kind];
            if (list.Count == 1)
            {
                singles.Add(list[0]);
            }
            else
            {
                // For example, kinds seen as A, B, A give [B] followed by a group titled with A's
                // kind name holding two entries.
                groups.Add(new MarketOption { Title = StockMarketKinds.Title(kind), Items = list });
            }
        }

        return [.. singles, .. groups];
    }

    /// <summary>
    /// Hook run first in `Close`, before timers stop and events are unhooked.
    /// </summary>
    protected virtual void OnClosed()
    {
    }

    private void OnSettingsChanged()
    {
        // Settings can change from any window, so the refresh runs on the UI thread.
        Dispatcher.UIThread.Post(() =>
        {
            // Takes a positive stake saved elsewhere into the field directly. Going through the
            // setter would save the settings again.
            if (Stakes?.DefaultStake is { } stake && stake > 0 && stake != _lastStake)
            {
                _lastStake = stake;
                OnPropertyChanged(nameof(LastStake));
            }

            OnPropertyChanged(nameof(ShowTraded));
            OnPropertyChanged(nameof(StakePresets));
            OnPropertyChanged(nameof(WeightDepth));

            // Every outcome is rebuilt, since weighting depth and traded-volume display feed the
            // rows.
            foreach (var runnerId in RunnerIds)
            {
                RebuildOutcome(runnerId);
            }
        });
    }

    public void Close()
    {
        OnClosed();
        // Stopping the shared timers ends the clock, lamp and redraw ticks. The waiting cards' own
        // timers are stopped by `StopWaiting`.
        _ageTimer.Stop();
        _lampTimer.Stop();
        _redrawTimer.Stop();

        if (_favourites != null)
        {
            _favourites.Changed -= OnFavouritesChanged;
        }

        if (SettingManager != null)
        {
            SettingManager.Changed -= OnSettingsChanged;
        }

        if (_stock != null)
        {
            // Unhooked, because the venue outlives the window and would otherwise keep calling
            // into it.
            _stock.PriceUpdated -= OnPriceUpdated;
            _stock.OrderUpdated -= OnOrderUpdated;
            _stock.GameUpdated -= OnGameUpdated;
        }
    }

    private void OnPriceUpdated(StockPriceUpdate update)
    {
        // An update counts when it is tagged with this market, or when any level, last trade,
        // traded entry or tick change names one of its runners, even under another market id.
        var relevant = string.Equals(update.MarketId, Market.Id, StringComparison.Ordinal)
                       || update.Levels.Any(l => Market.Runner(l.RunnerId) != null)
                       || (update.LastTrade is { } last && Market.Runner(last.RunnerId) != null)
                       || update.Traded.Any(t => Market.Runner(t.RunnerId) != null)
                       || (update.TickChange is { } change && Market.Runner(change.RunnerId) != null);
        if (!relevant)
        {
            return;
        }

        // Posted because the market and the bound properties are changed only on the UI thread.
        Dispatcher.UIThread.Post(() => ApplyPrice(update));
    }

    private void ApplyPrice(StockPriceUpdate update)
    {
        // The market merges the update first, and the window then reads its state back from it.
        Market.Apply(update);
        // The state and in-play flag are copied only when they change, and those setters start the
        // clock and state-text updates.
        if (Market.State != State || Market.InPlay != IsInPlay)
        {
            _logger.Info("STATUS window market={0}: {1}/{2} -> {3}/{4}",
                Market.Id, State, IsInPlay ? "in-play" : "pre-play", Market.State, Market.InPlay ? "in-play" : "pre-play");
            State = Market.State;
            IsInPlay = Market.InPlay;
        }

        // A snapshot marks every outcome stale. A delta marks only the runners whose levels it
        // carries.
        var stale = update.IsSnapshot
            ? RunnerIds
            : update.Levels.Select(l => l.RunnerId).Distinct();
        foreach (var runnerId in stale)
        {
            _staleOutcomes.Add(runnerId);
        }

        if (update.Traded.Count > 0)
        {
            OnTraded(update.Traded);
        }

        // The last trade is forwarded only when its runner belongs to this market.
        if (update.LastTrade is { } last && Market.Runner(last.RunnerId) != null)
        {
            OnLastTrade(last);
        }

        if (update.TickChange is { } change)
        {
            // The tick-change's ladder is weighed by `ChangeLadder`, together with the update's
            // market id.
            ChangeLadder(update.MarketId, change.Ladder);
        }
    }

    /// <summary>
    /// Takes a new ladder when its rung count differs. One from another market is
    /// only taken when it has more rungs.
    /// </summary>
    private void ChangeLadder(string marketId, StockLadder ladder)
    {
        // With no ladder yet, or the same rung count, nothing changes.
        if (Ladder is not { } current || ladder.Count == current.Count)
        {
            return;
        }

        // For example, with 350 rungs now, this market's 200-rung ladder is taken. Another
        // market's 200-rung ladder is ignored and its 500-rung one is taken.
        if (!string.Equals(marketId, Market.Id, StringComparison.Ordinal) && ladder.Count < current.Count)
        {
            return;
        }

        _logger.Info("ACT Ladder market={0} from={1} rungs={2} to={3}", Market.Id, marketId, current.Count, ladder.Count);
        Ladder = ladder;
        OnLadderChanged();
    }

    /// <summary>
    /// By default a changed ladder is treated like a freshly loaded one.
    /// </summary>
    protected virtual void OnLadderChanged()
    {
        OnLadderLoaded();
    }

    protected virtual void OnLastTrade(StockLastTrade trade)
    {
    }

    protected virtual void OnTraded(IReadOnlyList<StockTradedLevel> levels)
    {
    }

    private void RedrawStale()
    {
        // A quiet book neither blinks nor redraws.
        if (_staleOutcomes.Count == 0)
        {
            return;
        }

        Blink();
        foreach (var runnerId in _staleOutcomes)
        {
            RebuildOutcome(runnerId);
        }

        // Cleared after the loop, because the set cannot be changed while it is being enumerated.
        _staleOutcomes.Clear();
    }

    [RelayCommand]
    private async Task Place()
    {
        // Without a venue the ticket is ignored silently.
        if (_stock is not { } stock)
        {
            return;
        }

        var outcome = SelectedOutcome;
        if (outcome == null)
        {
            _view?.Show(NotificationType.Warning, Loc.T("Order_NoOutcome_Title"), Loc.T("Order_NoOutcome_Body"));
            return;
        }

        if (TicketPrice <= 0 || TicketStake <= 0)
        {
            _view?.Show(NotificationType.Warning, Loc.T("Order_BadTicket_Title"), Loc.T("Order_BadOrder_Body"));
            return;
        }

        // The price is snapped to the venue's tick for the ticket's side. Keep-in-play and
        // cancel-unmatched are sent only when the venue supports them.
        var request = new StockOrderRequest
        {
            MarketId = Market.Id,
            RunnerId = outcome.Id,
            Side = TicketSide,
            Price = SnapToStockTick(TicketPrice, TicketSide),
            Size = TicketStake,
            KeepInPlay = KeepInPlay && stock.Supports(StockCapability.KeepInPlay),
            CancelUnmatched = CancelUnmatched && stock.Supports(StockCapability.CancelUnmatched),
        };

        // Disables the ticket until the finally block clears it.
        IsPlacing = true;
        try
        {
            var order = await stock.PlaceOrderAsync(request, CancellationToken.None);
            // An unknown outcome is reconciled rather than reported as a rejection.
            if (order.RejectCode == "UNKNOWN")
            {
                await UnconfirmedAsync(order.Error);
                return;
            }

            if (order.Status == StockOrderStatus.Rejected || order.RejectCode != null)
            {
                _sounds?.Play(AppSound.OrderFailed);
                _view?.Show(NotificationType.Error, Loc.T("Order_Rejected_Title"), order.Error ?? order.RejectCode ?? Loc.T("Order_Rejected_Body"));
                return;
            }

            // The ticket's own outcome and title are used, whatever runner id the venue answers
            // with. A missing remaining size counts as 0.
            Upsert(order.BetId, outcome.Id, outcome.Title, order.Side, order.Price, order.Size, order.SizeRemaining.GetValueOrDefault(), order.Status);
            _ownState?.Invalidate();
            await RefreshBalance();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to place order on {0}", Market.Id);
            // Any failure counts as unconfirmed and triggers a reload of the own state.
            await UnconfirmedAsync(ex.Message);
        }
        finally
        {
            IsPlacing = false;
        }
    }

    [RelayCommand]
    private async Task Cancel(OwnOrderViewModel? order)
    {
        // Ignored without a venue or an order.
        if (_stock is not { } stock || order == null)
        {
            return;
        }

        try
        {
            var cancelled = await stock.CancelOrderAsync(order.CancelId, CancellationToken.None);
            _ownState?.Invalidate();
            order.Status = cancelled.Status;
            // Keeps the previous remaining size when the venue reports none.
            order.SizeRemaining = cancelled.SizeRemaining ?? order.SizeRemaining;
            // Reclassifying moves a cancelled card out of the current list and plays the cancel
            // sound.
            Reclassify(order);
            RecomputeOutcome(order.RunnerId);
            await RefreshBalance();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to cancel order {0}", order.OrderId);
            // A failed cancel leaves the card unchanged and shows the error.
            _view?.Show(NotificationType.Error, "Cancel failed", ex.Message);
        }
    }

    public void CancelById(string orderId)
    {
        if (OwnOrders.TryGetValue(orderId, out var order))
        {
            // Goes through the generated command, so it takes the same path as the Cancel button.
            // Unknown ids are ignored.
            CancelCommand.Execute(order);
        }
    }

    private void OnOrderUpdated(StockOrderUpdate update)
    {
        // A known order is taken even when its runner id is missing or foreign. An unknown one
        // only when its runner is on this market.
        var known = OwnOrders.ContainsKey(update.OrderId);
        var mine = known || BelongsHere(update.RunnerId);
        _logger.Debug("ACT StockOrderUpdate id={0} market={1} outcome={2} status={3} remaining={4} known={5} mine={6} window={7}",
            update.OrderId, update.MarketId, update.RunnerId, update.Status, update.SizeRemaining, known, mine, Market.Id);
        if (!mine)
        {
            return;
        }

        // Applied on the UI thread, where `OwnOrders` and the lists are changed.
        Dispatcher.UIThread.Post(() => ApplyOrder(update));
    }

    private void ApplyOrder(StockOrderUpdate update)
    {
        if (OwnOrders.TryGetValue(update.OrderId, out var known))
        {
            // A known card keeps its runner, title and side. Price, sizes and status come from the
            // update.
            Upsert(known.OrderId, known.RunnerId, known.OutcomeTitle, known.Side, update.Price, update.Size, update.SizeRemaining, update.Status);
        }
        else if (update.Side is { } side
                 && update.RunnerId is { Length: > 0 } runnerId
                 && update.SizeRemaining > 0
                 && update.Status is StockOrderStatus.Open or StockOrderStatus.PartiallyMatched)
        {
            Upsert(update.OrderId, runnerId, TitleFor(runnerId, null), side, update.Price, update.Size, update.SizeRemaining, update.Status);
        }

        // Trades are appended even when the order itself was not adopted.
        AppendTrades(update);
    }

    private void AppendTrades(StockOrderUpdate update)
    {
        if (update.Trades.Count == 0)
        {
            return;
        }

        OwnOrders.TryGetValue(update.OrderId, out var order);
        // A trade whose order id is unknown is pinned to the outcome's card at the same price, or
        // failing that to its first card.
        order ??= MatchOwn(update.RunnerId, update.Price);

        // Trades are dropped when no runner can be found or it is not on this market.
        var runnerId = order?.RunnerId ?? update.RunnerId;
        if (string.IsNullOrEmpty(runnerId) || !BelongsHere(runnerId))
        {
            return;
        }

        var added = false;
        foreach (var trade in update.Trades)
        {
            if (!_seenTrades.Add(trade.TradeId))
            {
                continue;
            }

            AddTrade(new TradeViewModel
            {
                TradeId = trade.TradeId,
                RunnerId = runnerId,
                OutcomeTitle = order?.OutcomeTitle ?? TitleFor(runnerId, null),
                Side = trade.Side ?? order?.Side ?? StockSide.Back,
                Price = trade.Price,
                Size = trade.Size,
                Fee = trade.Fee,
                FeeKnown = trade.FeeKnown,
                IsMaker = trade.IsMaker,
                MatchedAt = trade.MatchedAt,
            });
            _logger.Debug("LIVE trade {0} price={1} size={2} fee={3} maker={4} at={5}",
                trade.TradeId, trade.Price, trade.Size, trade.Fee, trade.IsMaker, trade.MatchedAt);
            added = true;
        }

        // The outcome is recomputed once after all new trades, and not at all when every trade was
        // a duplicate.
        if (added)
        {
            RecomputeOutcome(runnerId);
        }
    }

    private void Upsert(string orderId, string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size, decimal sizeUnmatched, StockOrderStatus status)
    {
        var order = new StockOrder
        {
            BetId = orderId,
            MarketId = Market.Id,
            RunnerId = runnerId,
            OutcomeTitle = outcomeTitle,
            Side = side,
            Price = price,
            Size = size,
            SizeRemaining = sizeUnmatched,
            Status = status,
        };

        // `Market.Apply` may yield several entries for one order, each with its own runner and
        // card key. All of them are shown.
        foreach (var (runner, key, applied) in Market.Apply(order))
        {
            Show(key, orderId, runner, applied);
        }
    }

    private void Show(string key, string sourceId, StockRunner runner, StockOrder order)
    {
        // A card is created once per key and keeps the side it was created with. `SourceId`
        // records the order id it came from.
        if (!OwnOrders.TryGetValue(key, out var card))
        {
            card = new OwnOrderViewModel(key, runner.Id, runner.Title ?? runner.Id, order.Side) { SourceId = sourceId };
            OwnOrders[key] = card;
        }

        _logger.Debug("ACT Upsert key={0} source={1} outcome={2} side={3} price={4} size={5} left={6} status={7}",
            key, sourceId, runner.Id, order.Side, order.Price, order.Size, order.SizeRemaining, order.Status);

        card.Price = order.Price;
        card.Size = order.Size;
        // A missing remaining size is shown as 0.
        card.SizeRemaining = order.SizeRemaining.GetValueOrDefault();
        card.Status = order.Status;
        Reclassify(card);
        RecomputeOutcome(runner.Id);
    }

    protected virtual void RecomputeOutcome(string runnerId)
    {
    }

    private void Reclassify(OwnOrderViewModel order)
    {
        // Open and partially matched orders are current. Pending and rejected ones are unaccepted.
        // Matched and cancelled ones are in neither list.
        var current = order.Status is StockOrderStatus.Open or StockOrderStatus.PartiallyMatched;
        var unaccepted = order.Status is StockOrderStatus.Pending or StockOrderStatus.Rejected;

        // Mirror cards stay out of both lists, but subclasses are still told about them.
        if (!order.IsMirror)
        {
            SetMembership(CurrentOrders, order, current);
            SetMembership(UnacceptedOrders, order, unaccepted);
        }

        OnOrderClassified(order, current || unaccepted);
        Announce(order);
    }

    /// <summary>Plays the sound for an order's change, once per change and never while priming.</summary>
    private void Announce(OwnOrderViewModel order)
    {
        // Nothing sounds without a sound service, and mirror cards never sound.
        if (_sounds == null || order.IsMirror)
        {
            return;
        }

        var known = _announced.TryGetValue(order.OrderId, out var previous);
        // Recorded even while priming, so the first live change is compared against the primed
        // state rather than treated as new.
        _announced[order.OrderId] = (order.Status, order.SizeRemaining);

        if (_priming)
        {
            return;
        }

        // A repeat of the same status and remaining size stays silent.
        if (known && previous.Status == order.Status && previous.Remaining == order.SizeRemaining)
        {
            return;
        }

        // A match is either full, or a partial one whose remaining size fell since it was last
        // heard. For example, remaining 100 → 60 sounds as matched.
        var matched = order.Status == StockOrderStatus.Matched
                      || (order.Status == StockOrderStatus.PartiallyMatched && known && order.SizeRemaining < previous.Remaining);

        // Checked in order: rejection, cancellation, match, then placement of a card never heard
        // before. A change that fits none of these is silent.
        AppSound? sound = order.Status switch
        {
            StockOrderStatus.Rejected => AppSound.OrderFailed,
            StockOrderStatus.Cancelled => AppSound.OrderCancelled,
            _ when matched => AppSound.OrderMatched,
            StockOrderStatus.Open or StockOrderStatus.PartiallyMatched when !known => AppSound.OrderPlaced,
            _ => null,
        };

        if (sound is { } play)
        {
            _sounds.Play(play);
        }
    }

    /// <summary>
    /// Hook told whether a card sits in the current or unaccepted lists. Waiting cards pass through
    /// it too.
    /// </summary>
    protected virtual void OnOrderClassified(OwnOrderViewModel order, bool listed)
    {
    }

    protected virtual void OnTradeAdded(TradeViewModel trade)
    {
    }

    private void AddTrade(TradeViewModel trade)
    {
        // The market decides where a trade is stored. The rows are built from what it returns,
        // under each runner's own title, not from the trade passed in.
        var applied = Market.Apply(new StockTrade
        {
            TradeId = trade.TradeId,
            MarketId = Market.Id,
            RunnerId = trade.RunnerId,
            OutcomeTitle = trade.OutcomeTitle,
            Side = trade.Side,
            Price = trade.Price,
            Size = trade.Size,
            Fee = trade.Fee,
            FeeKnown = trade.FeeKnown,
            IsMaker = trade.IsMaker,
            MatchedAt = trade.MatchedAt,
        });

        foreach (var (runner, stored) in applied)
        {
            Record(new TradeViewModel
            {
                TradeId = stored.TradeId,
                RunnerId = runner.Id,
                OutcomeTitle = runner.Title ?? runner.Id,
                Side = stored.Side,
                Price = stored.Price,
                Size = stored.Size,
                Fee = stored.Fee,
                FeeKnown = stored.FeeKnown,
                IsMaker = stored.IsMaker,
                MatchedAt = stored.MatchedAt,
            });
            RecomputeOutcome(runner.Id);
        }
    }

    private void Record(TradeViewModel trade)
    {
        // Column flags come from the venue's order capabilities. Without a venue, every column is
        // shown.
        trade.ShowsStake = Supports(StockOrderCapability.Stake);
        trade.ShowsFee = Supports(StockOrderCapability.Fee);
        trade.ShowsFeePercent = Supports(StockOrderCapability.FeePercent);
        trade.ShowsCash = Supports(StockOrderCapability.Cash);
        trade.ShowsNetPrice = Supports(StockOrderCapability.NetPrice);
        // Newest trades go first.
        Trades.Insert(0, trade);
        OnTradeAdded(trade);
    }

    private static void SetMembership(ObservableCollection<OwnOrderViewModel> bucket, OwnOrderViewModel order, bool wanted)
    {
        // Idempotent: a card is inserted at the top once and removed only when present.
        var present = bucket.Contains(order);
        if (wanted && !present)
        {
            bucket.Insert(0, order);
            return;
        }

        if (!wanted && present)
        {
            bucket.Remove(order);
        }
    }

    partial void OnIsInPlayChanged(bool value)
    {
        if (value)
        {
            // `??=` keeps the first moment play was seen while play lasts. Leaving play clears it,
            // so a later spell in play counts from its own start.
            _inPlaySince ??= DateTimeOffset.Now;
        }
        else
        {
            _inPlaySince = null;
        }

        // The clock updates at once, and the derived state flags are re-announced.
        Tick();
        OnPropertyChanged(nameof(IsLive));
        OnPropertyChanged(nameof(IsPreOff));
        OnPropertyChanged(nameof(StateText));
    }

    partial void OnStateChanged(StockMarketState value)
    {
        // A state change re-runs the clock and re-announces every flag derived from `State`.
        Tick();
        OnPropertyChanged(nameof(IsTrading));
        OnPropertyChanged(nameof(IsLive));
        OnPropertyChanged(nameof(IsPreOff));
        OnPropertyChanged(nameof(StateText));
    }

    partial void OnOneClickChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            // Each toggle is written to the settings and saved as soon as it changes.
            settings.Settings.OneClick = value;
            settings.Save();
        }
    }

    partial void OnStakeIsLiabilityChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            settings.Settings.StakeAsLiability = value;
            settings.Save();
        }
    }

    partial void OnShowPresetsChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            settings.Settings.ShowStakePresets = value;
            settings.Save();
        }
    }

    partial void OnPinSpreadChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            settings.Settings.PinSpread = value;
            settings.Save();
        }

        // Runs after saving, so a subclass sees the setting already stored.
        OnPinSpreadToggled();
    }

    partial void OnShowOrderPanelChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            settings.Settings.ShowOrderPanel = value;
            settings.Save();
        }
    }

    partial void OnTicketSideChanged(StockSide value)
    {
        // Both radio flags derive from `TicketSide`, so both are re-announced.
        OnPropertyChanged(nameof(IsBack));
        OnPropertyChanged(nameof(IsLay));
    }

    partial void OnScoreTextChanged(string? value)
    {
        // Keeps `HasScore` in step with `ScoreText`.
        OnPropertyChanged(nameof(HasScore));
    }

    partial void OnGameMinuteChanged(string? value)
    {
        // Keeps `HasGameMinute` in step with `GameMinute`.
        OnPropertyChanged(nameof(HasGameMinute));
    }
}
