using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Views;
using GalmeLia.App.Windows.LadderWindows.Panels;
using GalmeLia.App.Windows.LadderWindows.Views;
using GalmeLia.App.Windows.TennisWindows.Panels;
using GalmeLia.App.Windows.TennisWindows.Views;
using GalmeLia.Themes.Charts;

namespace GalmeLia.App.Docks.Views;

/// <summary>
/// The views of the dock panels of the bot workbench, the ladder and the tennis windows. Each view
/// gets the panel's model (its table, tab or window view model) as its DataContext; the tennis
/// trades view takes the panel itself. Add one to Application.DataTemplates.
/// </summary>
public sealed class PanelViews : IDataTemplate
{
    public bool Match(object? data) =>
        data is TablePanel or ChartPanel or LadderMarketPanel or LadderChartPanel or LadderBoardPanel
            or TennisLadderPanel or TennisScorePanel or TennisChartPanel or TennisOrdersPanel
            or TennisTradesPanel or TennisPointsPanel or TennisActionsPanel or TennisBotPanel;

    public Control? Build(object? param) => param switch
    {
        TablePanel => Bound(new TableView(), nameof(TablePanel.Table)),
        ChartPanel => new TennisChart { [!TennisChart.DataProperty] = new Binding("Model.Chart") },
        LadderMarketPanel => Bound(new LadderTabView(), nameof(LadderMarketPanel.Tab)),
        LadderChartPanel => Bound(new LadderChartView(), nameof(LadderChartPanel.Model)),
        LadderBoardPanel => Bound(new LadderBoardView(), nameof(LadderBoardPanel.Model)),
        TennisLadderPanel => Bound(new LadderTabView(), "Model.Ladder"),
        TennisScorePanel => Bound(new TennisScoreView(), "Model"),
        TennisChartPanel => Bound(new TennisChartView(), "Model"),
        TennisOrdersPanel => Bound(new TennisOrdersView(), "Model"),
        TennisTradesPanel => new TennisTradesView(),
        TennisPointsPanel => Bound(new TennisPointsView(), "Model"),
        TennisActionsPanel => Bound(new TennisActionsView(), "Model"),
        TennisBotPanel => Bound(new TennisBotView(), "Model"),
        _ => null,
    };

    /// <summary>The view's DataContext follows the panel's model, a path below the panel.</summary>
    private static Control Bound(Control view, string path)
    {
        view[!StyledElement.DataContextProperty] = new Binding(path);
        return view;
    }
}
