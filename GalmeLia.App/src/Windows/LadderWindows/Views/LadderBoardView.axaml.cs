using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace GalmeLia.App.Windows.LadderWindows.Views;

public partial class LadderBoardView : UserControl
{
    /// <summary>
    /// Needs an EventLadderViewModel DataContext; the board hides while the selected tab has
    /// no board.
    /// </summary>
    public LadderBoardView()
    {
        InitializeComponent();
    }
}
