using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace GalmeLia.App.Windows.LadderWindows.Views;

public partial class LadderBoardView : UserControl
{
    /// <summary>
    /// Needs an EventLadderViewModel DataContext; the board hides when Game.IsBoardVisible is
    /// false.
    /// </summary>
    public LadderBoardView()
    {
        InitializeComponent();
    }
}
