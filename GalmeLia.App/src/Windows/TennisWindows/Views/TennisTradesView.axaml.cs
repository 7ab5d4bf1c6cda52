using Avalonia.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Views;

/// <summary>
/// dock cell host for the tennis trades list — a plain ItemsControl in a
/// scroll viewer, each row a TradeView
/// </summary>
public partial class TennisTradesView : UserControl
{
    /// <summary>
    /// Loads the markup, whose compiled bindings expect a TennisTradesPanel as data context.
    /// </summary>
    public TennisTradesView() => InitializeComponent();
}
