using Avalonia.Controls;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

/// <summary>The band under the ladder toolbar: in play, suspended or closed, with the score.</summary>
public partial class LadderStateBand : UserControl
{
    public LadderStateBand()
    {
        InitializeComponent();
    }
}
