/*
 * View model for the main window: it shows balance text, flags for positions, open orders,
 * favourites and unseen exceptions, the theme, and which section is selected. The service-backed
 * constructor seeds the backing fields straight from the services, then subscribes to their
 * Changed events so the bound properties stay current. Setting Theme or BalanceHidden writes back
 * into the settings, and Close detaches the balance and exception handlers and saves all settings.
 */
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Community;
using GalmeLia.App.Diagnostics;
using GalmeLia.App.Favourites;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Services.Balances;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.App.Services.Themes;
using GalmeLia.App.Settings.General;
using GalmeLia.App.Stocks;

namespace GalmeLia.App.Windows.MainWindows
{
    public partial class MainViewModel : ObservableObject
    {
        private readonly ISettingManager _settingManager;
        private readonly IBalanceService _balances;
        private readonly NLog.ILogger _logger;
        private readonly IThemeService _themes;
        private readonly IWindowManager _windows;
        private readonly ITradingSession _tradingSession;

        public string StockLogo { get; } = StockBrand.Logo(null);

        [ObservableProperty] private bool _hasExceptions;
        [ObservableProperty] private bool _hasPositions;
        [ObservableProperty] private bool _positionsUp = true;
        [ObservableProperty] private bool _hasOpenOrders;
        [ObservableProperty] private bool _hasFavourites;
        [ObservableProperty] private AppTheme _theme;
        [ObservableProperty] private string _available = string.Empty;
        [ObservableProperty] private string _total = string.Empty;
        [ObservableProperty] private string _balanceSymbol = "$";
        [ObservableProperty] private bool _balanceHidden;
        [ObservableProperty] private int _sectionIndex = 0;

        /// <summary>
        /// Leaves every service field null, which is why OnBalanceHiddenChanged checks for a null
        /// setting manager before saving.
        /// </summary>
        public MainViewModel()
        {
            // design data
            _available = "32.41";
            _total = "48.07";
        }

        public MainViewModel(ISettingManager settingManager,
            IBalanceService balances,
            IPortfolioService portfolio,
            IFavouriteStore favourites,
            IStockSession session,
            NLog.ILogger logger,
            IThemeService themes,
            IWindowManager windows,
            ITradingSession tradingSession)
        {
            _themes = themes;
            _windows = windows;
            _tradingSession = tradingSession;

            StockLogo = StockBrand.Logo(session.LoggedInTo);

            // ShowPortfolio recomputes the same three flags that the constructor seeds below, so
            // they stay in step after each portfolio change.
            portfolio.Changed += (_, _) => ShowPortfolio(portfolio);

            // Backing fields are assigned directly rather than through the generated properties,
            // so no change handlers run during construction. For example, seeding _theme does not
            // reapply the theme or write it back to the settings.
            _hasOpenOrders = portfolio.Count(PortfolioPart.OpenOrders) > 0;
            // Only positions with a known PnL are summed. Known PnLs of +5 and -3 give 2, so the
            // flag is true. With no known positions the sum is 0, which also counts as up.
            _positionsUp = portfolio.Positions.Where(p => p.PnlKnown).Sum(p => p.Pnl) >= 0m;
            _hasPositions = portfolio.Count(PortfolioPart.Positions) > 0;

            favourites.Changed += (_, _) => HasFavourites = favourites.Count > 0;
            _hasFavourites = favourites.Count > 0;

            _settingManager = settingManager;
            _balances = balances;
            _logger = logger;

            _theme = settingManager.Settings.General.Theme;
            _available = balances.AvailableText;
            _total = balances.TotalText;
            _balanceSymbol = balances.Symbol;
            _balanceHidden = settingManager.Settings.Privacy.HideBalance;

            balances.Changed += OnBalanceChanged;

            _hasExceptions = ExceptionFeed.Instance.HasUnseen;
            ExceptionFeed.Instance.Changed += OnExceptionsChanged;
        }

        private void OnExceptionsChanged()
        {
            // Posting to the UI thread means HasExceptions and its change notification are set
            // there, whichever thread raised Changed.
            Avalonia.Threading.Dispatcher.UIThread.Post(ShowExceptions);
        }

        private void ShowExceptions()
        {
            HasExceptions = ExceptionFeed.Instance.HasUnseen;
        }

        private void ShowPortfolio(IPortfolioService portfolio)
        {
            PositionsUp = portfolio.Positions.Where(p => p.PnlKnown).Sum(p => p.Pnl) >= 0m;
            HasPositions = portfolio.Count(PortfolioPart.Positions) > 0;
            HasOpenOrders = portfolio.Count(PortfolioPart.OpenOrders) > 0;
        }

        /// <summary>
        /// A plain cast: an index with no matching MainSection member yields a value that none of
        /// the Is properties below match.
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
        private void ToggleBalance()
        {
            // Flipping the property runs OnBalanceHiddenChanged, which stores and saves the
            // privacy setting.
            BalanceHidden = !BalanceHidden;
        }

        /// <summary>
        /// Detaching these handlers stops the balance service and the exception feed from updating
        /// this view model after it closes. SaveAll also persists the theme, which OnThemeChanged
        /// only writes into the settings without saving.
        /// </summary>
        public void Close()
        {
            _logger.Info("[MVM][Close] Closing MainViewModel");
            _balances.Changed -= OnBalanceChanged;
            ExceptionFeed.Instance.Changed -= OnExceptionsChanged;
            _settingManager.SaveAll();
        }

        [RelayCommand]
        private void Lock()
        {
            _tradingSession.ReturnToConnection();
        }

        [RelayCommand]
        private void OpenDocks()
        {
            _windows.OpenDocks();
        }

        [RelayCommand]
        private void OpenTelegram()
        {
            CommunityLink.Open("https://t.me/tradedesk_example");
        }

        [RelayCommand]
        private void OpenDiscord()
        {
            CommunityLink.Open("https://tradedesk.example/discord");
        }

        [RelayCommand]
        private void OpenExceptions()
        {
            _windows.OpenExceptions();
        }

        [RelayCommand]
        private async Task OpenSettings()
        {
            await _windows.OpenSettings();
            Theme = _settingManager.Settings.General.Theme;
        }

        partial void OnThemeChanged(AppTheme value)
        {
            _settingManager.Settings.General.Theme = value;
            _themes.Apply(value);
        }

        partial void OnBalanceHiddenChanged(bool value)
        {
            if (_settingManager == null) { return; }
            _settingManager.Settings.Privacy.HideBalance = value;
            _settingManager.Save(Settings.AppSettingType.Privacy);
        }

        /// <summary>
        /// Section and the Is properties are computed from SectionIndex and get no automatic
        /// notification, so it is raised here for each of them.
        /// </summary>
        partial void OnSectionIndexChanged(int value)
        {
            OnPropertyChanged(nameof(Section));
            OnPropertyChanged(nameof(IsMarkets));
            OnPropertyChanged(nameof(IsOrders));
            OnPropertyChanged(nameof(IsFavourites));
        }
    }
}
