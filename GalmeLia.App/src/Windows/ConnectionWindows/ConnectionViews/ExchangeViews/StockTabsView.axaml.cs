using Avalonia.Controls;
using Avalonia.Interactivity;
using Microsoft.Extensions.DependencyInjection;
using PropertyModels.ComponentModel;
using GalmeLia.Api;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;
using GalmeLia.Stock;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

/// <summary>
/// Hosts an exchange connection. A slim top bar carries one radio tab per compiled stock; the chosen tab shows its
/// card. The cards themselves are swapped with <see cref="Control.IsVisible"/>, so their open connections and
/// subscriptions are never torn down when you switch tabs.
/// </summary>
public partial class StockTabsView : UserControl
{
    private readonly ISettingManager? _settings;

    public StockTabsView()
    {
        InitializeComponent();

        // The designer has no App.Services, so _settings stays null here and OnTabChanged ignores
        // every tab event.
        if (Design.IsDesignMode)
        {
            return;
        }

        _settings = App.Services.GetRequiredService<ISettingManager>();

        if (StockCatalog.HasBetfair)
        {
            // Without Betfair the host stays empty.
            BetfairHost.Content = new BetfairView();
        }

        // restore the last stock the user had open; fall back to Polymarket
        var stock = StockType.Polymarket;

        // A stored stock that isn't compiled in falls back to Polymarket, which the XAML already
        // checks.
        if (_settings.Settings.General.LastStock == StockType.BetDex && StockCatalog.HasBetDex)
        {
            // Checking a tab raises OnTabChanged right away. It sees the stored value and does not
            // save it again.
            BetDexTab.IsChecked = true;

            stock = StockType.BetDex;
        }
        else if (_settings.Settings.General.LastStock == StockType.Betfair && StockCatalog.HasBetfair)
        {
            BetfairTab.IsChecked = true;

            stock = StockType.Betfair;
        }
        else if (_settings.Settings.General.LastStock == StockType.BetSx && StockCatalog.HasBetSx)
        {
            BetSxTab.IsChecked = true;

            stock = StockType.BetSx;
        }

        Show(stock);
    }

    /// <summary>
    /// The card that showed before is kept running, just out of view; the newly shown stock's view model is told it is shown.
    /// </summary>
    private void Show(StockType stock)
    {
        if (stock == StockType.Polymarket && PolymarketCard.DataContext is StockViewModel polymarket)
        {
            polymarket.Shown();
        }

        if (stock == StockType.BetDex && BetDexCard.DataContext is StockViewModel betDex)
        {
            betDex.Shown();
        }

        if (stock == StockType.BetSx && BetSxCard.DataContext is StockViewModel betSx)
        {
            betSx.Shown();
        }
    }

    private void OnTabChanged(object? sender, RoutedEventArgs e)
    {
        // The handler also fires for the tab losing its check, and while InitializeComponent
        // checks PolymarketTab, before _settings is assigned.
        if (_settings is null || sender is not RadioButton { IsChecked: true } button)
        {
            return;
        }

        var stock = StockType.Polymarket;

        if (ReferenceEquals(button, BetDexTab))
        {
            stock = StockType.BetDex;
        }
        else if (ReferenceEquals(button, BetfairTab))
        {
            stock = StockType.Betfair;
        }
        else if (ReferenceEquals(button, BetSxTab))
        {
            stock = StockType.BetSx;
        }

        Show(stock);

        // Skips the write when the stored value already matches.
        if (_settings.Settings.General.LastStock == stock)
        {
            return;
        }

        _settings.Settings.General.LastStock = stock;
        _settings.Save(AppSettingType.General);
    }
}
