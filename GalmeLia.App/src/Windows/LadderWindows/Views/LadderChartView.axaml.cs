using Avalonia.Controls;

namespace GalmeLia.App.Windows.LadderWindows.Views;

public partial class LadderChartView : UserControl
{
    /// <summary>
    /// Needs an EventLadderViewModel; menu items pass their runner to Chart.PickRunnerCommand.
    /// </summary>
    public LadderChartView()
    {
        InitializeComponent();
    }
}
