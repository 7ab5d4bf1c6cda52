/*
 * Backs the main window by copying balance, portfolio, favourites and theme state from injected
 * services into observable properties, and by turning toolbar commands into calls on App. The
 * service constructor reads each service once for the starting values. It then subscribes to their
 * Changed events, so later updates arrive through ShowPortfolio, OnBalanceChanged and the
 * favourites lambda. Theme and balance visibility are written back to the settings, and
 * SectionIndex drives the derived section flags. Close removes the balance handler and saves the
 * settings.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Managers;
using GalmeLia.App.Settings;
using GalmeLia.App.Types;
using GalmeLia.Stock.Account;
using Avalonia.Controls;
using Avalonia.Platform.Storage;

namespace GalmeLia.App.Windows.MainWindows;

public partial class MainViewModel : ObservableObject
{
    private readonly ISettingManager _settingManager;
    private readonly IBalanceService _balances;
    private readonly NLog.ILogger _logger;

    public string StockLogo { get; } = AppTypes.StockBrand.Logo();

    [ObservableProperty] private bool _hasPositions;
    [ObservableProperty] private bool _positionsUp = true;
    [ObservableProperty] private bool _hasOpenOrders;
    [ObservableProperty] private bool _hasFavourites;
    [ObservableProperty] private AppTheme _theme;
    [ObservableProperty] private string _available = string.Empty;
    [ObservableProperty] private string _total = string.Empty;
    [ObservableProperty] private string _balanceSymbol = "$";
    [ObservableProperty] private bool _balanceHidden;
    [ObservableProperty] private int _sectionIndex;

    /// <summary>
    /// Sample values for the designer. The service fields stay null with this constructor, which is
    /// why OnBalanceHiddenChanged checks the settings manager for null.
    /// </summary>
    public MainViewModel()
    {
        _available = "32.41";
        _total = "48.07";
    }
    
    public MainViewModel(ISettingManager settingManager, IBalanceService balances, IPortfolioService portfolio, IFavouriteStore favourites, IStockSession session, NLog.ILogger logger)
    {
        StockLogo = AppTypes.StockBrand.Logo(session.LoggedInTo);
        portfolio.Changed += (_, _) => ShowPortfolio(portfolio);
        
        _hasOpenOrders = portfolio.Count(PortfolioPart.OpenOrders) > 0;
        // Positions whose PnL is unknown are skipped. For example, +5 and -3 plus one unknown sum
        // to 2, which counts as up, and no positions at all sums to 0, which also counts as up.
        _positionsUp = portfolio.Positions.Where(p => p.PnlKnown).Sum(p => p.Pnl) >= 0;
        _hasPositions = portfolio.Count(PortfolioPart.Positions) > 0;
        
        
        favourites.Changed += (_, _) => { HasFavourites = favourites.Count > 0; };
        _hasFavourites = favourites.Count > 0;

        _settingManager = settingManager;
        _balances = balances;
        _logger = logger;

        // Assigning backing fields rather than the generated properties skips the On...Changed
        // hooks, so construction neither re-saves settings nor reapplies the theme.
        _theme = settingManager.Settings.Theme;
        _available = balances.AvailableText;
        _total = balances.TotalText;
        _balanceSymbol = balances.Symbol;
        _balanceHidden = settingManager.Settings.HideBalance;

        balances.Changed += OnBalanceChanged;
    }

    private void ShowPortfolio(IPortfolioService portfolio)
    {
        PositionsUp = portfolio.Positions.Where(p => p.PnlKnown).Sum(p => p.Pnl) >= 0;
        HasPositions = portfolio.Count(PortfolioPart.Positions) > 0;
        HasOpenOrders = portfolio.Count(PortfolioPart.OpenOrders) > 0;
    }

    /// <summary>
    /// Any int casts to MainSection, so an index outside the enum leaves all three Is flags false.
    /// </summary>
    public MainSection Section => (MainSection)SectionIndex;
    public bool IsMarkets => Section == MainSection.Markets;
    public bool IsOrders => Section == MainSection.Orders;
    public bool IsFavourites => Section == MainSection.Favourites;


    private void OnBalanceChanged(object? sender, BalanceChangedEventArgs e)
    {
        Available = _balances.AvailableText;
        Total = _balances.TotalText;
        BalanceSymbol = _balances.Symbol;
    }

    [RelayCommand]
    private void ToggleBalance() => BalanceHidden = !BalanceHidden;

    partial void OnThemeChanged(AppTheme value)
    {
        // This only updates the settings object; the theme is persisted later, when Close or
        // OnBalanceHiddenChanged calls Save.
        _settingManager.Settings.Theme = value;
        App.SetTheme(value);
    }

    partial void OnBalanceHiddenChanged(bool value)
    {
        if (_settingManager is null) return;
        _settingManager.Settings.HideBalance = value;
        _settingManager.Save();
    }

    /// <summary>
    /// Section and the Is flags are computed rather than stored, so without these notifications
    /// their bindings would never refresh when the index changes.
    /// </summary>
    partial void OnSectionIndexChanged(int value)
    {
        OnPropertyChanged(nameof(Section));
        OnPropertyChanged(nameof(IsMarkets));
        OnPropertyChanged(nameof(IsOrders));
        OnPropertyChanged(nameof(IsFavourites));
    }

    public void Close()
    {
        _logger.Info("Closing MainViewModel");
        _balances.Changed -= OnBalanceChanged;
        _settingManager.Save();
    }
    
    [RelayCommand]
    private void Lock()
    {
        App.BackToConnection();
    }
    
    [RelayCommand]
    private void OpenDocks()
    {
        App.OpenDocksWindow();
    }

    [RelayCommand]
    private void OpenTelegram()
    {
        CommunityLink.Open("https://t.me/examplecommunity");
    }
    
    [RelayCommand]
    private void OpenDiscord()
    {
        CommunityLink.Open("https://community.example/discord");
    }

    [RelayCommand]
    private async Task OpenSettings()
    {
        await App.OpenSettings();
        
        // Little hack — refresh theme in MainWindow
        Theme = _settingManager.Settings.Theme;
    }
}
