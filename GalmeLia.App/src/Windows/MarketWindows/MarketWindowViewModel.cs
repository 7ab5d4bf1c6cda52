using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls.Notifications;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Audio;
using GalmeLia.App.Cloud;
using GalmeLia.App.Favourites;
using GalmeLia.App.Icons;
using GalmeLia.App.Notifications;
using GalmeLia.App.Settings;
using GalmeLia.App.Managers;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Services.Balances;
using GalmeLia.App.Services.Tennis;
using GalmeLia.App.Views.OwnOrderViews;
using GalmeLia.Smart.Behaviours;
using GalmeLia.Smart.Executors;
using GalmeLia.Stock;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using GalmeLia.App.Localization;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.App.Settings.Stakes;
using GalmeLia.App.Settings.Orders;
using GalmeLia.App.Views.GameViews;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;

namespace GalmeLia.App.Windows.MarketWindows;

/// <summary>
/// Base VM shared by all open market windows. Manages the market connection, the trader's
/// panel state, the period-of-play countdown, the order ticket and the notifications every
/// window raises.
/// </summary>
public abstract partial class MarketWindowViewModel : ObservableObject
{
    protected readonly StockMarket Market;
    protected readonly ISettingManager SettingManager;
    private readonly IIconCache? _iconCache;

    protected StockLadder? Ladder;

    private readonly IStockSession? _session;
    private readonly IWindowManager? _windows;
    private readonly IBalanceService? _balances;
    private StockMarketManager? _markets;
    private readonly ISoundService? _sounds;
    private readonly IFavouriteStore? _favourites;
    protected readonly ILogger? _logger;
    private readonly INotificationShow? _view;
    /// <summary>
    /// Keyed by order id. This holds the last status and the unmatched remainder that a cue was
    /// decided on.
    /// </summary>
    private readonly Dictionary<string, (StockOrderStatus Status, decimal? Matched)> _announced = new();
    private DateTimeOffset? _inPlaySince;
    private IStock? _stock;
    private readonly SmartManager? _smartManager;
    private readonly ConcurrentDictionary<string, SmartExecutor> _executors = new(StringComparer.Ordinal);
    private bool _moving;

    /// <summary>Ticks the countdown and the card ages every second.</summary>
    private readonly DispatcherTimer _ageTimer = new() { Interval = TimeSpan.FromSeconds(1) };

    /// <summary>Turns the price lamp off again after a short flash.</summary>
    private readonly DispatcherTimer _lampTimer = new() { Interval = TimeSpan.FromMilliseconds(140) };

    /// <summary>Rebuilds the outcomes whose prices moved since the last redraw.</summary>
    private readonly DispatcherTimer _redrawTimer = new() { Interval = TimeSpan.FromMilliseconds(200) };

    /// <summary>Outcomes with price updates not yet redrawn.</summary>
    private readonly HashSet<string> _staleOutcomes = new(StringComparer.Ordinal);

    /// <summary>True until the orders already on the book are known, so they stay silent.</summary>
    private bool _priming = true;

    /// <summary>True while the market is in play.</summary>
    [ObservableProperty] private bool _isInPlay;

    /// <summary>Trading state pushed by the venue.</summary>
    [ObservableProperty] private StockMarketState _state;

    public string? Title { get; } = string.Empty;
    public ObservableCollection<OutcomeOption> Outcomes { get; } = new();
    public ObservableCollection<DraftOrderViewModel> Drafts { get; } = new();

    /// <summary>True while the market is open for trading.</summary>
    public bool IsTrading => State == StockMarketState.Open;

    /// <summary>True while the market trades in play.</summary>
    public bool IsLive => IsTrading && IsInPlay;

    /// <summary>True while the market trades before the off.</summary>
    public bool IsPreOff => IsTrading && !IsInPlay;

    /// <summary>Short state label of the market.</summary>
    public string StateText => State switch
    {
        StockMarketState.Open => IsInPlay ? "IN-PLAY" : "OPEN",
        StockMarketState.Suspended => "SUSPENDED",
        _ => "CLOSED"
    };

    /// <summary>Last stake accepted, or zero to follow the default stake from the settings.</summary>
    private decimal _lastStake;

    /// <summary>Override of the default stake from the settings.</summary>
    public decimal LastStake
    {
        get => _lastStake;
        set
        {
            // Zero or a negative value is ignored, so zero, the "follow the settings" marker, can
            // only come from the field's start value. An equal value returns early to skip a save.
            if (value <= 0 || value == _lastStake)
            {
                return;
            }

            _lastStake = value;
            OnPropertyChanged(nameof(LastStake));
            // _lastStake is already set, so the settings Changed echo sees an equal stake in
            // OnSettingsChanged and raises no second notification.
            if (SettingManager is { } settings && Stakes is { } stakes)
            {
                stakes.DefaultStake = value;
                settings.Save(AppSettingType.Stakes);
            }
        }
    }

    /// <summary>True when new orders stay on the book once the market turns in play.</summary>
    [ObservableProperty] private bool _keepInPlay;

    /// <summary>True when the unmatched size of new orders is cancelled.</summary>
    [ObservableProperty] private bool _cancelUnmatched;

    /// <summary>True when a ladder click sends the order at once.</summary>
    [ObservableProperty] private bool _oneClick;

    /// <summary>True when a lay stake is entered as the liability.</summary>
    [ObservableProperty] private bool _stakeIsLiability;

    /// <summary>Stake settings of the current stock, or null when none is connected.</summary>
    private StakeOption? Stakes =>
        SettingManager is { } s && _session?.LoggedInTo is { } stock
            ? s.Settings.Stakes.Stocks.GetValueOrDefault(stock)
            : null;

    /// <summary>Smart Order definitions, rolled out to every ladder.</summary>
    public OrderSetting? SmartOrders => SettingManager?.Settings.Order;

    /// <summary>Saves the Smart Order definitions.</summary>
    public void SaveSmartOrders() =>
        SettingManager?.Save(AppSettingType.Order);

    /// <summary>Stake suggested by the order panel: last used, else the default from the settings.</summary>
    public virtual decimal DefaultStake =>
        LastStake > 0 ? LastStake : Stakes?.DefaultStake ?? 0;

    /// <summary>Advanced-panel stake preset values.</summary>
    public IReadOnlyList<decimal> StakePresets =>
        Stakes?.Presets ?? new List<decimal>();

    /// <summary>Liquidity depth weighting the best price, or zero for the plain best price.</summary>
    public int WeightDepth =>
        SettingManager?.Settings.Ladder.WeightDepth ?? 0;

    /// <summary>Whether the ladder shows a total-matched column.</summary>
    public bool ShowTraded => SettingManager?.Settings.Ladder.ShowTraded ?? true;

    /// <summary>True when the stock can keep an order when the market turns in play.</summary>
    public bool CanKeepInPlay => Supports(StockCapability.KeepInPlay);

    /// <summary>True when the stock can cancel the unmatched size of an order.</summary>
    public bool CanCancelUnmatched => Supports(StockCapability.CancelUnmatchedSize);

    /// <summary>
    /// An unknown venue denies market features (false) but allows order features (true). The
    /// attached venue is preferred over the session's current one.
    /// </summary>
    private bool Supports(StockCapability capability) =>
        (_stock ?? _session?.Current)?.Supports(capability) ?? false;

    private bool Supports(StockOrderCapability capability) =>
        (_stock ?? _session?.Current)?.Supports(capability) ?? true;

    /// <summary>Short event date in the local time zone, or null.</summary>
    public string? EventTime =>
        Market?.Event.StartAt is { } startAt
            ? DateTimeOffset.FromUnixTimeMilliseconds(startAt).ToLocalTime().ToString("dd.MM.yyyy")
            : null;

    public bool HasEventTime => EventTime != null;

    /// <summary>Event title shown in the ladder header above the market name.</summary>
    public string Subtitle { get; }

    /// <summary>True when the subtitle adds a different title from the market one.</summary>
    public bool ShowSubtitle => !string.IsNullOrEmpty(Subtitle)
        && !string.Equals(Subtitle, Title, StringComparison.OrdinalIgnoreCase);

    /// <summary>Connection status lamp, red/green.</summary>
    [ObservableProperty] private bool _isConnected;

    /// <summary>Time to the start, or time since the start while in play.</summary>
    [ObservableProperty] private string? _countdown;

    /// <summary>True while the countdown counts up from the start.</summary>
    [ObservableProperty] private bool _isCountingUp;

    /// <summary>Flashes on every price redraw.</summary>
    [ObservableProperty] private bool _lamp;

    /// <summary>True when the market is saved as a favourite.</summary>
    [ObservableProperty] private bool _isFavourite;

    public string MarketId => Market?.Id ?? string.Empty;

    public string TabTitle => Market?.Name ?? string.Empty;

    /// <summary>
    /// Live score shown on the ladder header, pushed by the venue.
    /// </summary>
    [ObservableProperty] private string? _scoreText;

    public bool HasScore => ScoreText != null;

    /// <summary>
    /// Running minute of a team sport, shown on the ladder header.
    /// </summary>
    [ObservableProperty] private string? _gameMinute;

    private ITennisScoreManager? _tennisScores;
    private BetfairTennisLink? _betfair;

    /// <summary>
    /// Hands over the shared tennis score pool the Betfair board of this market is built from.
    /// </summary>
    public void UseBetfair(ITennisScoreManager scores) =>
        _tennisScores = scores;

    public bool HasGameMinute => GameMinute != null;

    /// <summary>
    /// The game board the venue pushed for this market, or an empty board.
    /// </summary>
    public GameBoardModel Board { get; } = new();

    [ObservableProperty] private bool _hasBoard;

    private int? _minuteBase;
    private DateTimeOffset _minuteAt;
    private string? _gameClock;
    private string? _gamePeriod;
    private bool _gameEnded;

    /// <summary>
    /// Other markets of the same event, for the Event list.
    /// </summary>
    public ObservableCollection<MarketOption> EventMarkets { get; } = new();

    /// <summary>
    /// Working hedge order of each outcome. A later push replaces the price of the same
    /// order, so no second order dangles behind the first one.
    /// </summary>
    private readonly Dictionary<string, string> _hedges = new();

    /// <summary>
    /// Ids of the runners of the market.
    /// </summary>
    protected IEnumerable<string> RunnerIds => Market.Runners.Select(r => r.Id);

    /// <summary>
    /// The book of a runner, or null when the runner id is not in this market.
    /// </summary>
    protected StockBook? Book(string? runnerId) =>
        runnerId == null ? null : Market.Runner(runnerId)?.Book;

    public StockRunner? RunnerOf(string runnerId) => Market.Runner(runnerId);

    /// <summary>True while a hedge request is in flight.</summary>
    private bool _hedging;

    /// <summary>
    /// Rebuilds the visible model of one outcome from the market model.
    /// </summary>
    protected abstract void RebuildOutcome(string runnerId);

    /// <summary>
    /// Price ladder handed over before the window opens.
    /// </summary>
    private StockLadder? _preloaded;

    /// <summary>
    /// In the design-time window Market stays null. Only members that read it with ?. cope with
    /// that.
    /// </summary>
    protected MarketWindowViewModel()
    {
        Market = null!;
    }

    /// <param name="settingManager">Null only in design mode.</param>
    protected MarketWindowViewModel(
        IStockSession session,
        StockMarket market,
        ISettingManager? settingManager,
        IBalanceService? balances,
        ISoundService? sounds,
        SmartManager? smartManager,
        IFavouriteStore? favourites,
        IIconCache icons,
        ILogger? logger,
        IWindowManager? windows,
        INotificationShow? view)
    {
        _windows = windows;
        _smartManager = smartManager;
        _favourites = favourites;
        _iconCache = icons;
        _session = session;
        Market = market;
        // The field is stored even when null, in design mode, so every use checks it.
        SettingManager = settingManager!;
        _balances = balances;
        _sounds = sounds;
        Board.Sounds = sounds;
        _logger = logger;
        _view = view;
        // The fields are set directly so the generated change handlers, which save the ladder
        // settings, do not run during construction.
        _oneClick = settingManager?.Settings.Ladder.OneClick ?? false;
        _pinSpread = settingManager?.Settings.Ladder.PinSpread ?? true;
        _showOrderPanel = settingManager?.Settings.Ladder.ShowOrderPanel ?? true;
        _stakeIsLiability = settingManager?.Settings.Ladder.StakeAsLiability ?? true;
        _showPresets = settingManager?.Settings.Ladder.ShowStakePresets ?? true;
        Title = market.Name ?? market.Id;
        // The event name may still be null here. ShowSubtitle treats null as no subtitle.
        Subtitle = market.Event.Name!;
        // Being a field write, this skips OnIsInPlayChanged, so _inPlaySince stays null. A window
        // opened in play counts up from the scheduled start.
        _isInPlay = market.InPlay;
        _state = market.State;
        _isFavourite = favourites?.Contains(market.Id) ?? false;
        if (favourites != null)
        {
            favourites.Changed += OnFavouritesChanged;
        }

        if (settingManager != null)
        {
            settingManager.Changed += OnSettingsChanged;
        }

        foreach (var runner in market.Runners)
        {
            Outcomes.Add(new OutcomeOption { Id = runner.Id, Title = runner.Title ?? runner.Id });
        }

        _selectedOutcome = Outcomes.FirstOrDefault();
    }

    /// <summary>
    /// Lights the price lamp briefly.
    /// </summary>
    private void Blink()
    {
        // Restarting the timer means a burst of flashes keeps the lamp on until 140 ms after the
        // last one.
        Lamp = true;
        _lampTimer.Stop();
        _lampTimer.Start();
    }

    /// <summary>
    /// Toggles the favourite flag of the market.
    /// </summary>
    [RelayCommand]
    private void ToggleFavourite()
    {
        if (_favourites is { } store)
        {
            IsFavourite = store.Toggle(MarketId);
        }
    }

    private void OnFavouritesChanged(object? sender, EventArgs e)
    {
        if (_favourites is not { } store)
        {
            return;
        }

        // Posted so the bound flag changes on the UI thread, whichever thread raised Changed.
        Dispatcher.UIThread.Post(() => IsFavourite = store.Contains(MarketId));
    }

    /// <summary>
    /// Hook for views when pinning the price spread is toggled.
    /// </summary>
    protected virtual void OnPinSpreadToggled() { }

    /// <summary>
    /// Shows the order panel.
    /// </summary>
    public void RevealOrders() => ShowOrderPanel = true;

    /// <summary>
    /// Displayed window title, the subtitle of the event and the market name.
    /// </summary>
    public string WindowTitle => ShowSubtitle ? $"{Subtitle} / {Title}" : Title;

    /// <summary>True while the next placed order would be a back.</summary>
    public bool IsBack
    {
        get => TicketSide == StockSide.Back;
        // Setting false is ignored, so clearing one radio of the pair never leaves the ticket
        // without a side.
        set
        {
            if (value)
            {
                TicketSide = StockSide.Back;
            }
        }
    }

    /// <summary>True while the next placed order would be a lay.</summary>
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
    /// True while the stake preset buttons are shown.
    /// </summary>
    [ObservableProperty] private bool _showPresets = true;

    /// <summary>
    /// Id of the order placed last by this window.
    /// </summary>
    public string? LastPlacedOrderId { get; private set; }

    /// <summary>
    /// True while the price centre follows the spread centre.
    /// </summary>
    [ObservableProperty] private bool _pinSpread = true;

    /// <summary>
    /// True while the order panel is visible.
    /// </summary>
    [ObservableProperty] private bool _showOrderPanel = true;

    /// <summary>
    /// Chooses the outcome, side and price of the next ticket.
    /// </summary>
    public void FillTicket(string runnerId, StockSide side, decimal price)
    {
        // An unknown runner id keeps the current selection instead of clearing it.
        SelectedOutcome = Outcomes.FirstOrDefault(o => o.Id == runnerId) ?? SelectedOutcome;
        TicketSide = side;
        TicketPrice = price;
    }

    /// <summary>
    /// Adds a draft order at the clicked price with the default stake.
    /// </summary>
    public void AddDraft(string runnerId, StockSide side, decimal price)
    {
        var title = Outcomes.FirstOrDefault(o => o.Id == runnerId)?.Title ?? runnerId;
        // The newest draft goes on top.
        Drafts.Insert(0, new DraftOrderViewModel(runnerId, title, side, price, DefaultStake));
    }

    [RelayCommand]
    private async Task SendDraft(DraftOrderViewModel? draft)
    {
        if (draft is null)
        {
            return;
        }

        draft.IsBusy = true;
        try
        {
            var outcome = await SendOrderAsync(
                draft.RunnerId, draft.OutcomeTitle, draft.Side, draft.Price, draft.Stake, draft.KeepInPlay);
            // An unconfirmed draft is removed too, because its order may already be on the book
            // and sending it again could double it. Only a rejected draft stays for another try.
            if (outcome != SendOutcome.Rejected)
            {
                Drafts.Remove(draft);
            }
        }
        finally
        {
            // This runs even after the draft was removed or the send threw.
            draft.IsBusy = false;
        }
    }

    /// <summary>
    /// One-click order through a Smart Order executor. Sends at the clicked price with the
    /// standing CancelUnmatched setting, no ticket entry.
    /// </summary>
    public async Task<SendOutcome> SendOneClickAsync(
        string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size, bool keepInPlay)
    {
        // This is cleared before any early return, so a caller reading it after a failed send
        // never picks up the id of an earlier order. HedgeOnceAsync relies on this.
        LastPlacedOrderId = null;
        if (_stock is not { } stock || _markets is not { } markets)
        {
            return SendOutcome.Rejected;
        }

        if (price <= 0 || size <= 0)
        {
            _view?.Show(NotificationType.Warning, Loc.T("Order_BadOrder_Title"), Loc.T("Order_BadOrder_Body"));
            return SendOutcome.Rejected;
        }

        var runner = Market.Runner(runnerId);
        if (runner == null)
        {
            return SendOutcome.Rejected;
        }

        var request = new StockOrderRequest
        {
            Side = side,
            Price = SnapToStockTick(price, side),
            Size = size,
            KeepInPlay = keepInPlay && stock.Supports(StockCapability.KeepInPlay),
            CancelUnmatched = CancelUnmatched && stock.Supports(StockCapability.CancelUnmatchedSize),
            CustomOrderId = stock.GetCustomOrderId()
        };
        var executor = new SmartExecutor(stock, markets, runner, request)
        {
            Id = Guid.NewGuid().ToString(),
            Ladder = Ladder
        };
        AddBehaviours(executor);
        executor.Failed += OnExecutorFailed;
        executor.OrderPlaced += OnExecutorOrderPlaced;
        // The executor is registered before StartAsync so that order, trade and update pushes
        // arriving during the start already reach it.
        _executors.TryAdd(executor.Id, executor);
        var waiting = StartWaiting(runnerId, outcomeTitle, side, request.Price, size);
        try
        {
            var result = await executor.StartAsync();
            // Without an order the executor is unregistered and unhooked. A null or Unknown reason
            // means the venue may still hold the order, so the result is Unconfirmed. Any other
            // reason is Rejected. An executor that did get an order stays registered and keeps
            // receiving pushes.
            if (result?.Order is not { } order)
            {
                _executors.TryRemove(executor.Id, out _);
                executor.Failed -= OnExecutorFailed;
                executor.OrderPlaced -= OnExecutorOrderPlaced;
                return result?.Reason is null or StockRejectReason.Unknown
                    ? SendOutcome.Unconfirmed
                    : SendOutcome.Rejected;
            }

            _logger!.Info(
                $"[MWV][SendOneClickAsync] executor {executor.Id} took order {order.OrderId} customOrderId={request.CustomOrderId}");
            await ShowPlacedAsync(order.OrderId);
            return SendOutcome.Placed;
        }
        finally
        {
            StopWaiting(waiting);
        }
    }

    /// <summary>
    /// Turns on the Smart Order behaviours the settings ask for.
    /// </summary>
    private void AddBehaviours(SmartExecutor executor)
    {
        if (SmartOrders is not { } orders)
        {
            return;
        }

        if (orders.TickOffset.On)
        {
            // Behaviours are added only when the Smart Order settings exist; otherwise the
            // executor sends a plain order.
            executor.Behaviours.Add(new SmartTickOffset { Ticks = orders.TickOffset.Ticks, Size = orders.TickOffset.Size });
        }

        if (orders.Trailing.On)
        {
            executor.Behaviours.Add(new SmartTrailing { Ticks = orders.Trailing.Ticks });
        }
    }

    private void OnExecutorOrderPlaced(SmartExecutor executor, StockOrderUpdate order)
    {
        _logger!.Info($"[MWV][OnExecutorOrderPlaced] executor {executor.Id} moved to order {order.OrderId} at {order.Price}");
    }

    private void OnExecutorFailed(SmartExecutor executor, SmartFailureKind kind, string? message)
    {
        _logger!.Warn($"[MWV][OnExecutorFailed] executor {executor.Id} {kind}: {message ?? "no detail"}");
        // Posted so the notification and the sound run on the UI thread.
        Dispatcher.UIThread.Post(() => ShowFailure(kind, message));
    }

    private void ShowFailure(SmartFailureKind kind, string? message)
    {
        if (kind == SmartFailureKind.Unconfirmed)
        {
            // The task is not awaited. Failures of the reload are caught and logged inside
            // UnconfirmedAsync.
            UnconfirmedAsync(message);
            return;
        }

        _sounds?.Play(AppSound.OrderFailed);
        _view?.Show(NotificationType.Error, Loc.T("Order_Rejected_Title"),
            message ?? Loc.T("Order_Rejected_Body"));
    }

    /// <summary>
    /// Records the placed order and reads back the balance.
    /// </summary>
    private async Task ShowPlacedAsync(string orderId)
    {
        LastPlacedOrderId = orderId;
        await RefreshBalance();
    }

    /// <summary>
    /// Client reference of the next order of this market.
    /// </summary>
    public string NewCustomOrderId() =>
        _stock?.GetCustomOrderId() ?? Guid.NewGuid().ToString("N");

    /// <summary>
    /// Sends an order on the ladder coordinates: side, the clicked price and a size.
    /// Reports the outcome, <see cref="SendOutcome.Unconfirmed"/> is about leaving the
    /// caller waiting on an order the stock may have taken.
    /// </summary>
    public async Task<SendOutcome> SendOrderAsync(
        string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size, bool keepInPlay, string? customOrderId = null)
    {
        LastPlacedOrderId = null;
        if (_stock is not { } stock)
        {
            return SendOutcome.Rejected;
        }

        if (price <= 0 || size <= 0)
        {
            _view?.Show(NotificationType.Warning, Loc.T("Order_BadOrder_Title"), Loc.T("Order_BadOrder_Body"));
            return SendOutcome.Rejected;
        }

        var runner = Market.Runner(runnerId);
        if (runner == null)
        {
            return SendOutcome.Rejected;
        }

        // The card shows the snapped price, the same one the request sends.
        var waiting = StartWaiting(runnerId, outcomeTitle, side, SnapToStockTick(price, side), size);
        try
        {
            var request = new StockOrderRequest
            {
                Side = side,
                Price = SnapToStockTick(price, side),
                Size = size,
                KeepInPlay = keepInPlay && stock.Supports(StockCapability.KeepInPlay),
                CancelUnmatched = CancelUnmatched && stock.Supports(StockCapability.CancelUnmatchedSize),
                CustomOrderId = customOrderId ?? stock.GetCustomOrderId()
            };
            var result = await _smartManager!.PlaceAsync(runner, request);
            if (result.Order is { } order)
            {
                await ShowPlacedAsync(order.OrderId);
                return SendOutcome.Placed;
            }

            // A null or Unknown reason is treated as "may have been taken", so the book is
            // reconciled instead of a rejection being reported.
            if (result.Reason is null or StockRejectReason.Unknown)
            {
                return await UnconfirmedAsync(result.Code);
            }

            _sounds?.Play(AppSound.OrderFailed);
            _view?.Show(NotificationType.Error, Loc.T("Order_Rejected_Title"), RejectText(result));
            return SendOutcome.Rejected;
        }
        catch (Exception e)
        {
            _logger!.Error(e, "[MWV][SendOrderAsync] Failed to send order on " + Market.Id);
            return await UnconfirmedAsync(e.Message);
        }
        finally
        {
            // The waiting card is removed on every path, including exceptions.
            StopWaiting(waiting);
        }
    }

    /// <summary>
    /// Inserts a waiting card while the order request is on its way, counting down the bet
    /// delay of the market. Cleanup happens in <see cref="StopWaiting"/>.
    /// </summary>
    private (OwnOrderViewModel Card, DispatcherTimer Timer)? StartWaiting(
        string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size)
    {
        // No placeholder is shown without a positive bet delay. StopWaiting accepts the null.
        if (Market.BetDelay is not { } delay || delay <= 0)
        {
            return null;
        }

        var card = new OwnOrderViewModel(
            "waiting:" + Guid.NewGuid().ToString("N"), runnerId, outcomeTitle, side)
        {
            IsWaiting = true,
            Price = price,
            Size = size,
            SizeRemaining = size,
            Status = StockOrderStatus.Unconfirmed,
            DelayLeft = delay
        };
        var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        timer.Tick += (_, _) =>
        {
            // The count stops at zero while the reply is still outstanding.
            if (card.DelayLeft > 0)
            {
                card.DelayLeft--;
            }
        };
        timer.Start();
        OnOrderClassified(card, true);
        return (card, timer);
    }

    /// <summary>
    /// Drops the placeholder of <see cref="StartWaiting"/> and stops its timer.
    /// </summary>
    private void StopWaiting((OwnOrderViewModel Card, DispatcherTimer Timer)? waiting)
    {
        if (waiting is not { } pending)
        {
            return;
        }

        pending.Timer.Stop();
        OnOrderClassified(pending.Card, false);
    }

    /// <summary>
    /// A minimum-stake rejection gets its own text. Other reasons show the venue code, or the
    /// generic text when there is none.
    /// </summary>
    private static string RejectText(StockOrderResult result)
    {
        if (result.Reason == StockRejectReason.MinimumStake)
        {
            return Loc.T("Order_MinStake_Body");
        }

        return result.Code ?? Loc.T("Order_Rejected_Body");
    }

    /// <summary>
    /// The request left the client, the answer may have been lost. Reloads the orders and the
    /// balance to reconcile.
    /// </summary>
    private async Task<SendOutcome> UnconfirmedAsync(string? detail)
    {
        _logger!.Warn("[MWV][UnconfirmedAsync] Order outcome unknown on " + Market.Id + ": " + (detail ?? "no detail"));
        _sounds?.Play(AppSound.OrderFailed);
        // An empty detail falls back to the generic body.
        _view?.Show(NotificationType.Warning, Loc.T("Order_Unconfirmed_Title"),
            detail is { Length: > 0 } ? Loc.T("Order_Unconfirmed_Detail", detail) : Loc.T("Order_Unconfirmed_Body"));
        // A failed reconcile is only logged. The result stays Unconfirmed either way.
        try
        {
            if (_markets != null)
            {
                await _markets.ReloadOrdersAsync(Market);
            }

            await RefreshBalance();
        }
        catch (Exception e)
        {
            _logger!.Error(e, "[MWV][UnconfirmedAsync] Failed to reconcile after an unconfirmed order on " + Market.Id);
        }

        return SendOutcome.Unconfirmed;
    }

    /// <summary>
    /// Moves an order to a new price, keeping its side and remaining size.
    /// </summary>
    public Task<bool> MoveOrderAsync(string runnerId, string orderId, decimal newPrice) =>
        ReplaceOrderAsync(runnerId, orderId, newPrice, null, null);

    /// <summary>
    /// Writes a debug trace line to the log.
    /// </summary>
    public void Trace(string message) => _logger!.Debug("[MWV][Trace] " + message);

    /// <summary>
    /// Keeps one hedge order of an outcome at the given side, price and size. Skipped while
    /// a previous hedge is not answered.
    /// </summary>
    public async Task<bool> HedgeAsync(string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size, string? customOrderId = null)
    {
        // This is a plain flag, not a lock. It stops calls that overlap across awaits, not calls
        // from two threads at once. A skipped push is dropped, not queued, and reports true so the
        // caller does not treat it as a failure.
        if (_hedging)
        {
            _logger!.Debug($"[MWV][HedgeAsync] ACT Hedge outcome={runnerId} skipped {side}@{price} size={size}: previous hedge not answered");
            return true;
        }

        _hedging = true;
        try
        {
            return await HedgeOnceAsync(runnerId, outcomeTitle, side, price, size, customOrderId);
        }
        finally
        {
            _hedging = false;
        }
    }

    /// <summary>
    /// One hedge decision. Runs alone, two pushes of the same outcome must not race.
    /// </summary>
    private async Task<bool> HedgeOnceAsync(string runnerId, string outcomeTitle, StockSide side, decimal price, decimal size, string? customOrderId)
    {
        var existing = FindHedge(runnerId, side);
        _logger!.Debug($"[MWV][HedgeAsync] ACT Hedge outcome={runnerId} side={side} price={price} size={size} existing={existing ?? "-"}");
        if (existing != null)
        {
            var orderId = existing;
            var order = WorkingOrder(runnerId, orderId);
            // The order is left alone only when side, snapped price and remainder all agree. For
            // example, size 10 with 4 matched leaves 6: a push of 6 at the same snapped price does
            // nothing, and a push of 5 replaces the order.
            if (order != null && order.Side == side
                && order.Price == SnapToStockTick(price, side)
                && order.Size - order.Matched == size)
            {
                _logger!.Debug($"[MWV][HedgeAsync] ACT Hedge {orderId} already at {side}@{order.Price} size={size}");
                return true;
            }

            var moved = await ReplaceOrderAsync(runnerId, orderId, price, side, size);
            _logger!.Debug($"[MWV][HedgeAsync] ACT Hedge replace old={orderId} moved={moved} new={LastPlacedOrderId ?? "-"}");
            // A move yields a new order id, read back from LastPlacedOrderId. If there is no id,
            // the old mapping stays and the next call finds the hedge again.
            if (moved && LastPlacedOrderId is { } replaced)
            {
                _hedges[runnerId] = replaced;
            }
            return moved;
        }

        // Hedges are never kept in play.
        var result = await SendOrderAsync(runnerId, outcomeTitle, side, price, size, keepInPlay: false, customOrderId);
        _logger!.Debug($"[MWV][HedgeAsync] ACT Hedge send outcome={runnerId} result={result} id={LastPlacedOrderId ?? "-"}");
        if (result == SendOutcome.Placed && LastPlacedOrderId is { } placed)
        {
            _hedges[runnerId] = placed;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The hedge order of one outcome, read from the outcome book.
    /// </summary>
    private string? FindHedge(string runnerId, StockSide side)
    {
        // The remembered order is returned whatever its side while it still has size working.
        // HedgeOnceAsync then replaces it at the requested side.
        if (_hedges.TryGetValue(runnerId, out var known) && WorkingOrder(runnerId, known) != null)
        {
            return known;
        }

        var runner = Market.Runner(runnerId);
        if (runner == null)
        {
            return null;
        }

        // Any live order on the side with size left is adopted as the hedge, not only one this
        // window placed.
        foreach (var order in runner.Orders)
        {
            if (order.Side == side && order.Status.IsLive() && order.Size - order.Matched > 0)
            {
                return order.OrderId;
            }
        }

        return null;
    }

    /// <summary>
    /// A hedge whose remaining size was traded away no longer protects the outcome.
    /// </summary>
    private StockOrder? WorkingOrder(string runnerId, string orderId)
    {
        var order = Market.Runner(runnerId)?.Order(orderId);
        if (order == null)
        {
            return null;
        }

        // An order counts as working only while it is live and has size left. Size 10 with 10
        // matched gives null even while its status is still live.
        return order.Status.IsLive() && order.Size - order.Matched > 0 ? order : null;
    }

    /// <summary>
    /// Opens another market of the same event in its own ladder window.
    /// </summary>
    [RelayCommand]
    private void OpenMarket(MarketOption? option)
    {
        // Options that cannot be picked are ignored.
        if (option is not { IsPickable: true, Market: { } market })
        {
            return;
        }

        _windows!.OpenLadder(market);
    }

    /// <summary>
    /// Removes a draft before it is sent.
    /// </summary>
    [RelayCommand]
    private void RemoveDraft(DraftOrderViewModel? draft)
    {
        if (draft != null)
        {
            Drafts.Remove(draft);
        }
    }

    /// <summary>
    /// Hands the market-listing ladder to the window, so it does not start empty.
    /// </summary>
    public void Preload(StockLadder ladder) => _preloaded = ladder;

    /// <summary>
    /// Starts the timers, subscribes the market and its game, reads the price ladder, the
    /// orders, the balance, the event markets and the traded volume.
    /// </summary>
    public async Task OnAttached()
    {
        // This runs once at once, so the countdown shows before the first tick a second later.
        Tick();

        // The lamp timer is one-shot. It stops itself and turns the lamp off.
        _lampTimer.Tick += (_, _) => { _lampTimer.Stop(); Lamp = false; };

        _ageTimer.Tick += (_, _) =>
        {
            Tick();
            OnAgeTick();
        };
        _ageTimer.Start();

        _redrawTimer.Tick += (_, _) => RedrawStale();
        _redrawTimer.Start();

        // Design mode returns before touching the session.
        if (DesignSeed.Enabled)
        {
            SeedFromDesign();
            return;
        }

        // A live window needs a connected venue. The throw leaves before anything is subscribed.
        if (_session!.Current is not { } stock)
        {
            throw new InvalidOperationException("No venue is connected.");
        }

        _stock = stock;
        _markets = _session.Markets;
        if (_markets != null)
        {
            _markets.PriceChanged += OnHeldPrice;
            _markets.OrderChanged += OnHeldOrder;
        }

        foreach (var runner in Market.Runners)
        {
            runner.TradeAdded += OnRunnerTrade;
        }

        _smartManager!.OrderChanged += OnOrderUpdated;
        // The reload is started here and awaited later, so it runs alongside the subscription and
        // the ladder read. Order pushes that arrive meanwhile are recorded silently because
        // _priming is still true.
        var primed = _markets?.ReloadOrdersAsync(Market) ?? Task.CompletedTask;

        stock.GameUpdated += OnGameUpdated;
        // A preloaded ladder is used only when it has rungs; otherwise it is read after
        // subscribing.
        if (_preloaded is { Count: > 0 } preloaded)
        {
            Ladder = preloaded;
            OnLadderLoaded();
        }

        try
        {
            await stock.SubscribeMarketsAsync(new[] { Market.Id });
            // The lamp turns green only on a successful subscribe. A failure is shown, and
            // attaching carries on.
            IsConnected = true;
        }
        catch (Exception e)
        {
            _logger!.Error(e, "[MWV][OnAttached] Failed to subscribe market " + Market.Id);
            _view?.Show(NotificationType.Error, "Subscription failed", e.Message);
        }

        // The game is followed only when the event has a game id and the venue supports games. A
        // failure is only a warning.
        if (Market.Event.GameId is { Length: > 0 } gameId && stock.Supports(StockCapability.Games))
        {
            try
            {
                await stock.SubscribeGamesAsync(new[] { gameId });
            }
            catch (Exception e)
            {
                _logger!.Warn(e, $"[MWV][OnAttached] Failed to follow game {gameId}");
            }
        }

        if (Ladder is null)
        {
            try
            {
                Ladder = await stock.GetLadderAsync(Market.Id);
                OnLadderLoaded();
                // An empty ladder is still handed to the rows, and the trader is warned.
                if (Ladder?.Count is null or 0)
                {
                    _view?.Show(NotificationType.Warning, Loc.T("Order_NoLadder_Title"), Loc.T("Order_NoLadder_Body"));
                }
            }
            catch (Exception e)
            {
                _logger!.Error(e, "[MWV][OnAttached] Failed to read ladder for " + Market.Id);
                _view?.Show(NotificationType.Error, "No price ladder", e.Message);
            }
        }

        // Priming ends only after the reload has finished, so every order it returns is known
        // before cues start.
        try
        {
            await primed;
        }
        catch (Exception e)
        {
            _logger!.Error(e, "[MWV][OnAttached] Failed to reload orders for " + Market.Id);
        }

        EndPriming();

        // Balance, event markets and traded volume follow priming. A traded read failure is only a
        // warning.
        await RefreshBalance();
        await LoadEventMarkets();
        try
        {
            var levels = await stock.GetTradedAsync(Market.Id);
            OnTradedLoaded(levels);
        }
        catch (Exception e)
        {
            _logger!.Warn(e, "[MWV][OnAttached] Failed to read traded volume for " + Market.Id);
        }
    }

    /// <summary>
    /// Hook for subclasses to rebuild their rows once the price ladder is loaded.
    /// </summary>
    protected virtual void OnLadderLoaded() { }

    /// <summary>
    /// All the traded volume the venue reports, subclasses keep it on the rows.
    /// </summary>
    protected virtual void OnTradedLoaded(IReadOnlyList<StockTradedLevel> levels) { }

    public StockLadder? OrderLadder => Ladder;

    /// <summary>
    /// Venue icon cache shared by the windows.
    /// </summary>
    public IIconCache? Icons => _iconCache;

    /// <summary>
    /// Snaps a price onto the venue ladder, the venue rejects rungs that are not on it.
    /// </summary>
    protected decimal SnapToStockTick(decimal price, StockSide side) =>
        Ladder is { } ladder ? ladder.Snap(price, side) : price;

    /// <summary>
    /// Fills the window with the design-time sample ladder, prices and order.
    /// </summary>
    private void SeedFromDesign()
    {
        Ladder = DesignSeed.Ladder();
        OnLadderLoaded();
        var snapshot = DesignSeed.Snapshot();
        // The model takes the snapshot first, because OnMarketPrice reads state and runners back
        // from it.
        Market.PriceUpdate(snapshot);
        OnMarketPrice(snapshot);
        Market.OrderUpdate(DesignSeed.Order());
        EndPriming();
        IsConnected = true;
    }

    /// <summary>
    /// Records the orders already on the book so they stay silent, then ends priming and
    /// recomputes the outcomes.
    /// </summary>
    private void EndPriming()
    {
        foreach (var runner in Market.Runners)
        {
            foreach (var order in runner.Orders)
            {
                // TryAdd keeps any state Announce already stored during priming. The rest get a
                // null remainder, and comparisons with null are false, so the first later update
                // of such an order never counts as a fill by size. Only a Matched, Rejected or
                // Lapsed status makes it play a cue.
                _announced.TryAdd(order.OrderId, (order.Status, null));
            }
        }

        _priming = false;
        RecomputeAll();
    }

    /// <summary>
    /// Hook run every second by the age timer.
    /// </summary>
    protected virtual void OnAgeTick() { }

    /// <summary>
    /// Follows the price updates of this market on the UI thread.
    /// </summary>
    private void OnHeldPrice(StockMarket market, StockPriceUpdate update)
    {
        if (market != Market)
        {
            return;
        }

        Dispatcher.UIThread.Post(() => OnMarketPrice(update));
    }

    private void OnHeldOrder(StockMarket market, StockOrder order)
    {
        if (market != Market)
        {
            return;
        }

        Dispatcher.UIThread.Post(() =>
        {
            // The cue is played first, from the state before the executors and the rows react.
            Announce(order);
            FeedExecutorsOrder(order);
            RecomputeAll();
        });
    }

    private void FeedExecutorsOrder(StockOrder order)
    {
        foreach (var executor in _executors.Values)
        {
            if (order.RunnerId == executor.RunnerId)
            {
                executor.OnOrder(order);
            }
        }
    }

    /// <summary>
    /// The market model raises the runner trade, executors listen here.
    /// </summary>
    private void OnRunnerTrade(StockTrade trade) =>
        Dispatcher.UIThread.Post(() =>
        {
            FeedExecutors(trade);
            RecomputeAll();
        });

    private void FeedExecutors(StockTrade trade)
    {
        foreach (var executor in _executors.Values)
        {
            if (trade.RunnerId != executor.RunnerId)
            {
                continue;
            }

            // The executor is given the trade as stored on the order in the model, found by
            // TradeId. If the order is not in the model yet, the trade is skipped.
            var order = Market.Runner(executor.RunnerId)?.Order(trade.OrderId);
            if (order == null)
            {
                continue;
            }

            foreach (var item in order.Trades)
            {
                if (item.TradeId == trade.TradeId)
                {
                    executor.OnTrade(item);
                }
            }
        }
    }

    private void RecomputeAll()
    {
        foreach (var runner in Market.Runners)
        {
            RecomputeOutcome(runner.Id);
        }
    }

    /// <summary>
    /// Reads the wallet of the open stock.
    /// </summary>
    private Task RefreshBalance() => _balances?.RefreshAsync() ?? Task.CompletedTask;

    /// <summary>
    /// Hook adding (listed) or removing a waiting card in the orders list.
    /// </summary>
    protected virtual void OnOrderClassified(OwnOrderViewModel order, bool listed) { }

    /// <summary>
    /// Updates the game minute and the countdown to or since the start.
    /// </summary>
    private void Tick()
    {
        ShowMinute();
        if (State == StockMarketState.Closed)
        {
            // A closed market shows this text whatever its start time.
            Countdown = "closed";
            IsCountingUp = false;
            return;
        }

        if (Market?.Event.StartAt is not { } startAt)
        {
            Countdown = null;
            IsCountingUp = false;
            return;
        }

        var start = DateTimeOffset.FromUnixTimeMilliseconds(startAt);
        var now = DateTimeOffset.Now;
        if (IsInPlay)
        {
            IsCountingUp = true;
            // The count runs from the moment this window saw the market turn in play, falling back
            // to the scheduled start when no such moment was recorded.
            Countdown = Elapsed(now - (_inPlaySince ?? start));
            return;
        }

        IsCountingUp = false;
        var span = start - now;
        // The start has passed but the market is not in play: the time overdue is shown with a
        // minus sign. For example, a start 90 s ago shows "-00:01:30".
        Countdown = span > TimeSpan.Zero ? Elapsed(span) : "-" + Elapsed(-span);
    }

    /// <summary>
    /// Running minute appended to the venue base, the clock only fills in when the venue
    /// base carried none.
    /// </summary>
    private void ShowMinute()
    {
        if (_gameEnded)
        {
            // An ended game shows its last period, or "FT" when there is none.
            GameMinute = _gamePeriod is { Length: > 0 } ended ? ended : "FT";
            return;
        }

        if (_minuteBase is { } baseMinute)
        {
            // The pushed minute is advanced by whole minutes since the push. Base 23 pushed 160 s
            // ago shows "25'".
            var minute = baseMinute + (int)(DateTimeOffset.Now - _minuteAt).TotalMinutes;
            GameMinute = minute + "'";
            return;
        }

        if (_gameClock is { Length: > 0 } clock)
        {
            GameMinute = clock;
            return;
        }

        GameMinute = _gamePeriod is { Length: > 0 } period ? period : null;
    }

    /// <summary>
    /// Records the score and game state of the game the venue pushed.
    /// </summary>
    private void OnGameUpdated(StockGameUpdate game)
    {
        if (Market.Event.GameId is not { Length: > 0 } gameId
            || !string.Equals(game.GameId, gameId, StringComparison.Ordinal))
        {
            return;
        }

        Dispatcher.UIThread.Post(() =>
        {
            // The board is used only when the venue supports boards. A tennis board also starts
            // the linked score once per window.
            if (game.Board is { } board && _stock?.Supports(StockCapability.Boards) == true)
            {
                if (board.Kind == StockGameKind.Tennis)
                {
                    LinkBetfair();
                }

                // the Betfair score wins while it has one
                if (_betfair?.Linked?.Score == null)
                {
                    Board.Apply(game);
                }

                HasBoard = true;
            }

            // Both sides are needed for the "home – away" form; otherwise the venue's score text
            // is used, which may be null.
            ScoreText = game.HomeScore is { } home && game.AwayScore is { } away
                ? $"{home} – {away}"
                : game.Score;
            _gamePeriod = game.Period;
            _gameEnded = game.HasEnded;
            // An ended game wins over IsLive. With neither flag set, IsInPlay keeps its value.
            if (game.HasEnded)
            {
                IsInPlay = false;
            }
            else if (game.IsLive)
            {
                IsInPlay = true;
            }

            // Only a plain integer becomes a running minute. Text such as "45+2" fails the parse
            // and is shown as the venue sent it.
            if (game.Elapsed is { Length: > 0 } minute && int.TryParse(minute, out var n))
            {
                // the age ticker runs the minute on between pushes
                _minuteBase = n;
                _minuteAt = DateTimeOffset.Now;
                _gameClock = null;
            }
            else
            {
                _minuteBase = null;
                _gameClock = game.Elapsed;
            }

            ShowMinute();
        });
    }

    /// <summary>
    /// Formats a countdown as hh:mm:ss, with the days in front from one day on.
    /// </summary>
    private static string Elapsed(TimeSpan span)
    {
        // Under one day, hours run past 24 never: 23 h 59 m 59 s shows "23:59:59". From one day on
        // the days lead, so 1 day 2 h 3 m 4 s shows "1d 02:03:04".
        return span.TotalDays < 1
            ? $"{(int)span.TotalHours:00}:{span.Minutes:00}:{span.Seconds:00}"
            : $"{(int)span.TotalDays}d {span.Hours:00}:{span.Minutes:00}:{span.Seconds:00}";
    }

    /// <summary>
    /// Reads the other markets of the same event for the Event list.
    /// </summary>
    private async Task LoadEventMarkets()
    {
        if (_markets is not { } markets)
        {
            return;
        }

        try
        {
            foreach (var market in (await markets.GetMarketsAsync(Market!.Event)).OrderBy(m => m.Name, StringComparer.CurrentCulture))
            {
                EventMarkets.Add(Option(market.Name ?? market.Id, market));
            }
        }
        catch (Exception e)
        {
            _logger!.Warn(e, "[MWV][LoadEventMarkets] Failed to list markets of event " + Market.Event.Id);
        }
    }

    private MarketOption Option(string title, StockMarket market) =>
        new()
        {
            Market = market,
            Title = title,
            IsCurrent = market.Id == Market.Id
        };

    /// <summary>
    /// Hook for subclasses when the window closes.
    /// </summary>
    protected virtual void OnClosed() { }

    /// <summary>
    /// Picks up the stake and ladder settings after a change.
    /// </summary>
    private void OnSettingsChanged(AppSettingType name)
    {
        Dispatcher.UIThread.Post(() =>
        {
            // Only a positive default that differs is taken up. A default dropped to zero leaves
            // the current override in place.
            if (Stakes?.DefaultStake is { } stake and > 0 && stake != _lastStake)
            {
                _lastStake = stake;
                OnPropertyChanged(nameof(LastStake));
            }

            OnPropertyChanged(nameof(ShowTraded));
            OnPropertyChanged(nameof(StakePresets));
            OnPropertyChanged(nameof(WeightDepth));
            // All outcomes are rebuilt because ladder settings shape every row.
            foreach (var runnerId in RunnerIds)
            {
                RebuildOutcome(runnerId);
            }
        });
    }

    /// <summary>
    /// Tears the window down.
    /// </summary>
    public void Close()
    {
        // The subclass hook runs before the timers stop and the handlers are detached.
        OnClosed();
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

        if (_markets != null)
        {
            _markets.PriceChanged -= OnHeldPrice;
            _markets.OrderChanged -= OnHeldOrder;
        }

        foreach (var runner in Market.Runners)
        {
            runner.TradeAdded -= OnRunnerTrade;
        }

        // These handlers are attached only once OnAttached has a venue, so they are detached under
        // the same condition.
        if (_stock != null)
        {
            _smartManager!.OrderChanged -= OnOrderUpdated;
            _stock.GameUpdated -= OnGameUpdated;
        }

        if (_betfair is { } link)
        {
            link.ScoreChanged -= OnBetfairScore;
            link.Dispose();
            _betfair = null;
        }
    }

    /// <summary>
    /// Builds the tennis board of the match from the Betfair score.
    /// </summary>
    private void LinkBetfair()
    {
        // There is one link per window, and none without a score pool.
        if (_tennisScores == null || _betfair != null)
        {
            return;
        }

        _betfair = new BetfairTennisLink(Market, _tennisScores, _logger);
        _betfair.ScoreChanged += OnBetfairScore;
        _betfair.Start();
    }

    private void OnBetfairScore(GalmeLia.App.Cloud.CloudTennisMatch match)
    {
        // Matches without a score leave the board as it is.
        if (match.Score is not { } score)
        {
            return;
        }

        var update = match.ToGameUpdate(score);
        Dispatcher.UIThread.Post(() =>
        {
            Board.Apply(update);
            HasBoard = true;
        });
    }

    private void OnMarketPrice(StockPriceUpdate update)
    {
        // The state is taken from the market model. The setters raise the change handlers that
        // refresh the countdown and the labels.
        if (Market.State != State || Market.InPlay != IsInPlay)
        {
            _logger!.Info($"[MWV][ApplyPrice] STATUS window market={Market.Id}: {State}/{(IsInPlay ? "in-play" : "pre-play")} -> {Market.State}/{(Market.InPlay ? "in-play" : "pre-play")}");
            State = Market.State;
            IsInPlay = Market.InPlay;
        }

        // A snapshot marks every runner stale. A delta marks only the runners in its levels.
        var outcomes = update.IsSnapshot
            ? RunnerIds
            : update.Levels.Select(l => l.RunnerId).Distinct();
        foreach (var outcome in outcomes)
        {
            _staleOutcomes.Add(outcome);
        }

        TrailExecutors(outcomes);
        if (update.Trades.Count > 0)
        {
            OnTraded(update.Trades);
        }

        foreach (var trade in update.PublicTrades)
        {
            // Public trades for runners outside this market are ignored.
            if (Market.Runner(trade.RunnerId) != null)
            {
                OnLastTrade(trade);
            }
        }
    }

    /// <summary>
    /// Hands the moved books to the executors working on those runners.
    /// </summary>
    private void TrailExecutors(IEnumerable<string> runnerIds)
    {
        foreach (var runnerId in runnerIds)
        {
            if (Market.Runner(runnerId) is not { } runner)
            {
                continue;
            }

            foreach (var executor in _executors.Values)
            {
                if (executor.RunnerId == runnerId)
                {
                    executor.SetBook(runner.Book);
                }
            }
        }
    }

    private void ChangeLadder(string marketId, StockLadder ladder)
    {
        // A ladder with the same rung count is ignored. One pushed for another market is taken
        // only when it has more rungs: with 350 rungs now, another market's 200 is ignored, but
        // this market's own 200 is taken.
        if (Ladder is not { } current || ladder.Count == current.Count)
        {
            return;
        }

        if (!string.Equals(marketId, Market.Id, StringComparison.Ordinal) && ladder.Count < current.Count)
        {
            return;
        }

        _logger!.Info($"[MWV][ChangeLadder] ACT Ladder market={Market.Id} from={marketId} rungs={current.Count} to={ladder.Count}");
        Ladder = ladder;
        OnLadderChanged();
    }

    /// <summary>
    /// Hook for subclasses when the price ladder changes.
    /// </summary>
    protected virtual void OnLadderChanged() => OnLadderLoaded();

    /// <summary>
    /// The venue reported a public trade on a runner of this market.
    /// </summary>
    protected virtual void OnLastTrade(StockPublicTrade trade) { }

    protected virtual void OnTraded(IReadOnlyList<StockTradedLevel> levels) { }

    /// <summary>
    /// One timer of the window coalesces the pushes, outcomes of a burst are rebuilt once.
    /// </summary>
    private void RedrawStale()
    {
        if (_staleOutcomes.Count == 0)
        {
            return;
        }

        // The lamp flashes only when something is actually redrawn.
        Blink();
        foreach (var runnerId in _staleOutcomes)
        {
            RebuildOutcome(runnerId);
        }

        // The set is cleared after the loop, since it must not change while it is being iterated.
        _staleOutcomes.Clear();
    }

    /// <summary>
    /// Sends the ticket at its price and stake to the venue.
    /// </summary>
    [RelayCommand]
    private async Task Place()
    {
        if (_stock is not { } stock)
        {
            return;
        }

        if (SelectedOutcome is not { } outcome)
        {
            _view?.Show(NotificationType.Warning, Loc.T("Order_NoOutcome_Title"), Loc.T("Order_NoOutcome_Body"));
            return;
        }

        if (TicketPrice <= 0 || TicketStake <= 0)
        {
            _view?.Show(NotificationType.Warning, Loc.T("Order_BadTicket_Title"), Loc.T("Order_BadOrder_Body"));
            return;
        }

        if (Market.Runner(outcome.Id) is not { } runner)
        {
            return;
        }

        var request = new StockOrderRequest
        {
            Side = TicketSide,
            Price = SnapToStockTick(TicketPrice, TicketSide),
            Size = TicketStake,
            KeepInPlay = KeepInPlay && stock.Supports(StockCapability.KeepInPlay),
            CancelUnmatched = CancelUnmatched && stock.Supports(StockCapability.CancelUnmatchedSize),
        };
        IsPlacing = true;
        try
        {
            var result = await _smartManager!.PlaceAsync(runner, request);
            // The `is` pattern binds tighter than `&&`, so this reads as: no order AND a reason
            // that is null or Unknown.
            if (result.Order == null && result.Reason is null or StockRejectReason.Unknown)
            {
                await UnconfirmedAsync(result.Code);
                return;
            }

            // Any other reason is a rejection. An order with no reason counts as placed, and only
            // the balance is refreshed.
            if (result.Reason != null)
            {
                _sounds?.Play(AppSound.OrderFailed);
                _view?.Show(NotificationType.Error, Loc.T("Order_Rejected_Title"), RejectText(result));
                return;
            }

            await RefreshBalance();
        }
        catch (Exception e)
        {
            _logger!.Error(e, "[MWV][Place] Failed to place order on " + Market.Id);
            await UnconfirmedAsync(e.Message);
        }
        finally
        {
            IsPlacing = false;
        }
    }

    /// <summary>
    /// Cancels one order from the own orders tab.
    /// </summary>
    public void CancelById(string orderId) => _ = CancelOrderAsync(orderId);

    /// <summary>
    /// Cancels one order, the venue pushes the result on the stream.
    /// </summary>
    private async Task CancelOrderAsync(string orderId)
    {
        if (_stock == null)
        {
            return;
        }

        try
        {
            await _smartManager!.CancelAsync(orderId);
            await RefreshBalance();
        }
        catch (Exception e)
        {
            _logger!.Error(e, "[MWV][Cancel] Failed to cancel order " + orderId);
            _view?.Show(NotificationType.Error, "Cancel failed", e.Message);
        }
    }

    /// <summary>
    /// Hands an order update from the SmartManager to the executor owning it.
    /// </summary>
    private void OnOrderUpdated(StockOrderUpdate update)
    {
        foreach (var executor in _executors.Values)
        {
            // Every executor that claims the custom order id gets the update.
            if (executor.Owns(update.CustomOrderId))
            {
                executor.Set(update);
            }
        }
    }

    /// <summary>
    /// Recomputes the book visuals of one outcome from the market model.
    /// </summary>
    protected virtual void RecomputeOutcome(string runnerId) { }

    /// <summary>
    /// Plays a cue for an order that just matched, was placed, lapsed or was rejected. While
    /// priming only the known state is recorded, so orders already on the book stay silent.
    /// </summary>
    private void Announce(StockOrder order)
    {
        if (_sounds == null)
        {
            return;
        }

        // While the order is live this holds the unmatched remainder, not the matched amount, and
        // zero once it is no longer live. A fill shows up as a drop: size 10 with 3 matched stores
        // 7, and a later push with 5 matched stores 5, which is below 7 and plays the matched cue.
        var matched = order.Status.IsLive() ? order.Size - order.Matched : 0;
        var known = _announced.TryGetValue(order.OrderId, out var before);
        // The state is recorded before the priming check, so whatever was seen while priming
        // becomes the baseline for the first cue after it.
        _announced[order.OrderId] = (order.Status, matched);
        if (_priming)
        {
            return;
        }

        // A repeated push with the same status and remainder stays silent.
        if (known && before.Status == order.Status && before.Matched == matched)
        {
            return;
        }

        var fill = order.Status == StockOrderStatus.Matched
            || (order.Status == StockOrderStatus.Live && known && matched < before.Matched);
        // Arm order matters. Rejected and Lapsed win over a fill, and a fill wins over placed. An
        // order is "placed" only when it is live and was never seen before.
        var sound = order.Status switch
        {
            StockOrderStatus.Rejected => (AppSound?)AppSound.OrderFailed,
            StockOrderStatus.Lapsed => AppSound.OrderCancelled,
            _ when fill => AppSound.OrderMatched,
            StockOrderStatus.Live when !known => AppSound.OrderPlaced,
            _ => null
        };
        if (sound is { } cue)
        {
            _sounds.Play(cue);
        }
    }

    /// <summary>Outcome the ticket is placed on.</summary>
    [ObservableProperty] private OutcomeOption? _selectedOutcome;

    /// <summary>Side of the ticket.</summary>
    [ObservableProperty] private StockSide _ticketSide;

    [ObservableProperty] private decimal _ticketPrice;
    [ObservableProperty] private decimal _ticketStake;
    [ObservableProperty] private bool _isPlacing;

    partial void OnIsInPlayChanged(bool value)
    {
        if (value)
        {
            // ??= keeps the first in-play moment across repeated true pushes. Leaving in play
            // resets it.
            _inPlaySince ??= DateTimeOffset.Now;
        }
        else
        {
            _inPlaySince = null;
        }

        // The countdown switches mode at once instead of on the next tick.
        Tick();
        OnPropertyChanged(nameof(IsLive));
        OnPropertyChanged(nameof(IsPreOff));
        OnPropertyChanged(nameof(StateText));
    }

    partial void OnStateChanged(StockMarketState value)
    {
        Tick();
        OnPropertyChanged(nameof(IsTrading));
        OnPropertyChanged(nameof(IsLive));
        OnPropertyChanged(nameof(IsPreOff));
        OnPropertyChanged(nameof(StateText));
    }

    /// <summary>
    /// Each toggle saves the ladder settings at once.
    /// </summary>
    partial void OnOneClickChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            settings.Settings.Ladder.OneClick = value;
            settings.Save(AppSettingType.Ladder);
        }
    }

    partial void OnStakeIsLiabilityChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            settings.Settings.Ladder.StakeAsLiability = value;
            settings.Save(AppSettingType.Ladder);
        }
    }

    partial void OnShowPresetsChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            settings.Settings.Ladder.ShowStakePresets = value;
            settings.Save(AppSettingType.Ladder);
        }
    }

    partial void OnPinSpreadChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            settings.Settings.Ladder.PinSpread = value;
            settings.Save(AppSettingType.Ladder);
        }

        // The view hook runs even without settings.
        OnPinSpreadToggled();
    }

    partial void OnShowOrderPanelChanged(bool value)
    {
        if (SettingManager is { } settings)
        {
            settings.Settings.Ladder.ShowOrderPanel = value;
            settings.Save(AppSettingType.Ladder);
        }
    }

    partial void OnTicketSideChanged(StockSide value)
    {
        OnPropertyChanged(nameof(IsBack));
        OnPropertyChanged(nameof(IsLay));
    }

    partial void OnScoreTextChanged(string? value)
    {
        OnPropertyChanged(nameof(HasScore));
    }

    partial void OnGameMinuteChanged(string? value)
    {
        OnPropertyChanged(nameof(HasGameMinute));
    }
}
