/*
 * Shows the exchange tabs, restoring the last chosen exchange from saved settings and saving a new
 * choice whenever the user checks a different tab.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using GalmeLia.Api;
using GalmeLia.App.Settings;
using Microsoft.Extensions.DependencyInjection;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

public partial class StockTabsView : UserControl
{
    private readonly ISettingManager _settings;

    public StockTabsView()
    {
        InitializeComponent();

        // In the designer the constructor stops here, so _settings stays null and OnTabChanged
        // ignores events.
        if (Avalonia.Controls.Design.IsDesignMode) return;

        _settings = App.Services.GetRequiredService<ISettingManager>();

        if (StockCatalog.HasBetfair)
            BetfairHost.Content = new BetfairView();

        // A saved exchange that is no longer available falls through to the layout's default tab.
        if (_settings.Settings.LastStock == StockType.BetDex && StockCatalog.HasBetDex)
            BetDexTab.IsChecked = true;
        else if (_settings.Settings.LastStock == StockType.Betfair && StockCatalog.HasBetfair)
            BetfairTab.IsChecked = true;
        // Polymarket is always available; the layout already checks PolymarketTab.
    }

    private void OnTabChanged(object? sender, RoutedEventArgs e)
    {
        if (_settings is null) return;
        // Only the newly checked button counts; the one being unchecked is skipped.
        if (sender is not RadioButton { IsChecked: true } rb) return;
        var stock = ReferenceEquals(rb, BetDexTab)    ? StockType.BetDex
                  : ReferenceEquals(rb, BetfairTab)   ? StockType.Betfair
                  : StockType.Polymarket;
        // Skips writing settings when the choice is unchanged.
        if (_settings.Settings.LastStock == stock) return;
        _settings.Settings.LastStock = stock;
        _settings.Save();
    }
}
