namespace GalmeLia.App.Localization;

/// <summary>
/// The strings the views bind by name on <see cref="Instance"/>; each reads the key of its own name,
/// so a language switch (which raises PropertyChanged for every property) updates them all.
/// </summary>
public sealed partial class Loc
{
    /// <summary>
    /// Every key comes from nameof, so renaming a property also changes the key it reads; the key
    /// in each language must follow the rename.
    /// </summary>
    public string Agree => this[nameof(Agree)];
    public string ApiStatsTitle => this[nameof(ApiStatsTitle)];
    public string Balance => this[nameof(Balance)];
    public string BringBackOnLadder => this[nameof(BringBackOnLadder)];
    public string Cancel => this[nameof(Cancel)];
    public string CancelModeOff => this[nameof(CancelModeOff)];
    public string CancelModeOn => this[nameof(CancelModeOn)];
    public string ClearBetfair => this[nameof(ClearBetfair)];
    public string Connect => this[nameof(Connect)];
    public string ConnectionTitle => this[nameof(ConnectionTitle)];
    public string DeleteTask => this[nameof(DeleteTask)];
    public string Favourites => this[nameof(Favourites)];
    public string FilterNoSelectionText => this[nameof(FilterNoSelectionText)];
    public string FilterSearchText => this[nameof(FilterSearchText)];
    public string FilterShowNameAll => this[nameof(FilterShowNameAll)];
    public string FilterShowNameBack => this[nameof(FilterShowNameBack)];
    public string FilterShowNameLay => this[nameof(FilterShowNameLay)];
    public string ForgetSavedKey => this[nameof(ForgetSavedKey)];
    public string GreenUp => this[nameof(GreenUp)];
    public string Guide => this[nameof(Guide)];
    public string Help => this[nameof(Help)];
    public string History => this[nameof(History)];
    public string IfLose => this[nameof(IfLose)];
    public string IfWin => this[nameof(IfWin)];
    public string LadderBoard => this[nameof(LadderBoard)];
    public string LadderChart => this[nameof(LadderChart)];
    public string LadderMarkets => this[nameof(LadderMarkets)];
    public string Loading => this[nameof(Loading)];
    public string Log => this[nameof(Log)];
    public string Markets => this[nameof(Markets)];
    public string NewTask => this[nameof(NewTask)];
    public string No => this[nameof(No)];
    public string NoPositions => this[nameof(NoPositions)];
    public string OpenOrders => this[nameof(OpenOrders)];
    public string Options => this[nameof(Options)];
    public string OrderMarkIdleTip => this[nameof(OrderMarkIdleTip)];
    public string OrderMarkLiveTip => this[nameof(OrderMarkLiveTip)];
    public string Orders => this[nameof(Orders)];
    public string PauseRemove => this[nameof(PauseRemove)];
    public string PersistenceKeep => this[nameof(PersistenceKeep)];
    public string PersistenceLapse => this[nameof(PersistenceLapse)];
    public string PolymarketPrivateKey => this[nameof(PolymarketPrivateKey)];
    public string PolymarketRevealKey => this[nameof(PolymarketRevealKey)];
    public string Positions => this[nameof(Positions)];
    public string Reload => this[nameof(Reload)];
    public string RememberPrivateKey => this[nameof(RememberPrivateKey)];
    public string ResetFilterText => this[nameof(ResetFilterText)];
    public string ResetStats => this[nameof(ResetStats)];
    public string RestApiCalls => this[nameof(RestApiCalls)];
    public string Retry => this[nameof(Retry)];
    public string RunnerOptions => this[nameof(RunnerOptions)];
    public string Search => this[nameof(Search)];
    public string SearchPlaceholder => this[nameof(SearchPlaceholder)];
    public string SecureConnection => this[nameof(SecureConnection)];
    public string Settings => this[nameof(Settings)];
    public string ShowHideAddress => this[nameof(ShowHideAddress)];
    public string ShowHideBalance => this[nameof(ShowHideBalance)];
    public string SocketConnections => this[nameof(SocketConnections)];
    public string SocketEvents => this[nameof(SocketEvents)];
    public string StakeLockTooltip => this[nameof(StakeLockTooltip)];
    public string StakePresetsTooltip => this[nameof(StakePresetsTooltip)];
    public string Start => this[nameof(Start)];
    public string Stop => this[nameof(Stop)];
    public string TargetModeGreen => this[nameof(TargetModeGreen)];
    public string TargetModeOff => this[nameof(TargetModeOff)];
    public string TargetModeOn => this[nameof(TargetModeOn)];
    public string Terms => this[nameof(Terms)];
    public string TermsHaveRead => this[nameof(TermsHaveRead)];
    public string TermsScrollHint => this[nameof(TermsScrollHint)];
    public string TermsTitle => this[nameof(TermsTitle)];
    public string TradeMatched => this[nameof(TradeMatched)];
    public string TradePlaced => this[nameof(TradePlaced)];
    public string TradeUnmatched => this[nameof(TradeUnmatched)];
    public string TrailingTooltip => this[nameof(TrailingTooltip)];
    public string UpdateTitle => this[nameof(UpdateTitle)];
    public string Version => this[nameof(Version)];
    public string Welcome => this[nameof(Welcome)];
    public string Yes => this[nameof(Yes)];
}

/// <summary><c>{loc:Loc Key}</c>: a one-way binding to <c>Loc.Instance[Key]</c>, live across language switches.</summary>
public sealed class LocExtension(string key)
{
    /// <summary>
    /// Settable as well as passed to the constructor, so markup can set the key either way.
    /// </summary>
    public string Key { get; set; } = key;

    /// <summary>
    /// Binds the indexer path "[Key]" on Loc.Instance; {loc:Loc Cancel}, for example, binds
    /// "[Cancel]". The binding is one-way because the view never writes text back. It is resolved
    /// by reflection at run time, so a misspelled key is not caught when the app is built.
    /// </summary>
    public object ProvideValue(IServiceProvider serviceProvider) =>
        new Avalonia.Data.ReflectionBinding($"[{Key}]") { Source = Loc.Instance, Mode = Avalonia.Data.BindingMode.OneWay };
}
