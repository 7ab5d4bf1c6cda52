using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace GalmeLia.App.Windows.TennisWindows.Views;

/// <summary>THE TENNIS chart page — hosts the chart bound to the match data</summary>
public partial class TennisChartView : UserControl
{
    /// <summary>Build the page — nothing else</summary>
    public TennisChartView()
    {
        // Chart and MarkTime are bound in markup, checked at compile time.
        InitializeComponent();
    }
}
