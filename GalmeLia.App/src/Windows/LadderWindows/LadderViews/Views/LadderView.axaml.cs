using Avalonia.Controls;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

/// <summary>One runner column of a ladder tab: its title, its price ladder and its orders and trades.</summary>
public partial class LadderView : UserControl
{
    public LadderView()
    {
        InitializeComponent();
    }
}
