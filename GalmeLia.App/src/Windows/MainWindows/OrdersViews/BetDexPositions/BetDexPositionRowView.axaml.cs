using Avalonia.Controls;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexPositions;

/// <summary>
/// A BetDEX position on the Positions page: the shared row, with the sport and each outcome's figure beneath it.
/// Its data context is the row.
/// </summary>
public partial class BetDexPositionRowView : UserControl
{
    public BetDexPositionRowView()
    {
        InitializeComponent();
    }
}
