using Avalonia.Controls;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

public partial class LadderTabView : UserControl
{
    public LadderTabView()
    {
        // Loads the XAML, which expects a LadderViewModel DataContext with Columns.
        InitializeComponent();
    }

}
