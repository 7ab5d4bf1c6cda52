using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace GalmeLia.App.Windows.TennisWindows.Views;

/// <summary>
/// Orders grid of the tennis window: one row per order (time, side, price,
/// size, matched, avg, status, P&amp;L), each expandable to its trades.
/// </summary>
public partial class TennisOrdersView : UserControl
{
    public TennisOrdersView()
    {
        // Builds the controls from the paired axaml; without it the view renders empty.
        InitializeComponent();
    }
}
