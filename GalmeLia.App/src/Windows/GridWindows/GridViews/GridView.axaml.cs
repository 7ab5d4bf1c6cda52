/*
 * Turns a tap on a price cell into a draft for that cell's runner, side and price on the market
 * view model.
 */
using Avalonia.Controls;
using Avalonia.Input;
using GalmeLia.App.Windows.MarketWindows;

namespace GalmeLia.App.Windows.GridWindows.GridViews;

public partial class GridView : UserControl
{
    public GridView()
    {
        InitializeComponent();
    }

    private void OnCellTapped(object? sender, TappedEventArgs e)
    {
        // Taps on controls not bound to a price cell, or in a view without a market context, add
        // nothing.
        if (sender is not Control c || c.DataContext is not PriceCellViewModel cell)
            return;
        if (DataContext is MarketWindowViewModel mkt)
            mkt.AddDraft(cell.RunnerId, cell.Side, cell.Price);
    }
}
