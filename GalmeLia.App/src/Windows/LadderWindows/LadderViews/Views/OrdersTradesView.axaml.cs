/*
 * Avalonia user control whose constructor builds its visual tree from the paired XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Input;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

public partial class OrdersTradesView : UserControl
{
    public OrdersTradesView()
    {
        InitializeComponent();
    }
}
