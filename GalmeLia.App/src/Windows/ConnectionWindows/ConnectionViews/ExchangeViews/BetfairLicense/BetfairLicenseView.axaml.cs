using Avalonia.Controls;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews.BetfairLicense;

/// <summary>
/// The licence card of a Betfair account without a subscription; its view model comes from the Betfair card.
/// </summary>
public partial class BetfairLicenseView : UserControl
{
    public BetfairLicenseView()
    {
        InitializeComponent();
    }
}
