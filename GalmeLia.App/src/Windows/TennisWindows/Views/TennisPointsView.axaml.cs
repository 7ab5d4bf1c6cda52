/*
 * Code-behind for an Avalonia user control; its constructor only loads the markup through
 * InitializeComponent.
 */
using Avalonia.Controls;

namespace GalmeLia.App.Windows.TennisWindows.Views;

public partial class TennisPointsView : UserControl
{
    public TennisPointsView()
    {
        InitializeComponent();
    }
}
