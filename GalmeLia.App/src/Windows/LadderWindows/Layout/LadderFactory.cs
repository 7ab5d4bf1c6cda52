/*
 * Builds the ladder window's dock tree and adds or removes its optional chart and depth-board
 * docks while the window is open. CreateLayout puts a horizontal "Main" dock under the root,
 * holding the chart tools, a splitter and a vertical "Right" dock, which holds the board tools, a
 * splitter and the Markets tab set. It keeps references to Main, Right, Markets and both optional
 * docks so that ShowChart, HideChart, ShowBoard and HideBoard can change the live tree. Those
 * methods do nothing until CreateLayout has run. Chart and board panels get the owning view model
 * when the dock framework initialises them.
 */
using Dock.Model.Controls;
using Dock.Model.Core;
using Dock.Model.Mvvm;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.App.Windows.LadderWindows.Panels;

namespace GalmeLia.App.Windows.LadderWindows.Layout;

///<summary>
///Ladder dock { active market tabs + chart + depth board }.
///</summary>
public sealed class LadderFactory(EventLadderViewModel owner) : Factory
{
    public const string ChartId = "Chart";
    public const string BoardId = "Board";
    public const string MarketsId = "Markets";

    /// <summary>
    /// Board height share in the Right dock; Markets gets the rest, so 0.12 leaves 0.88 when the
    /// board is shown.
    /// </summary>
    private const double BoardShare = 0.12;

    private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
    private readonly EventLadderViewModel _owner = owner;
    /// <summary>
    /// Set by the most recent CreateLayout; while null, the show and hide methods return at once.
    /// </summary>
    private DocksProportionalDock? _main;
    private DocksProportionalDock? _right;

    public DocksToolDock? ChartDock { get; private set; }
    public DocksToolDock? Markets { get; private set; }

    public override void InitDockable(IDockable dockable, IDockable? owner)
    {
        base.InitDockable(dockable, owner);
        Log.Info($"[LDF][InitDockable] {dockable.GetType().Name} {dockable.Id} owner={owner?.Id ?? "-"} model={(_owner == null ? "null" : "set")}");
        // The model is set by panel type, so every chart or board panel this factory initialises
        // shares the same owner, including ones added later by ShowChart or ShowBoard.
        if (dockable is LadderChartPanel chart)
            chart.Model = _owner;
        if (dockable is LadderBoardPanel board)
            board.Model = _owner;
    }

    public override IRootDock CreateRootDock()
        => new DocksRootDock
        {
            LeftPinnedDockables = CreateList<IDockable>(),
            RightPinnedDockables = CreateList<IDockable>(),
            TopPinnedDockables = CreateList<IDockable>(),
            BottomPinnedDockables = CreateList<IDockable>()
        };

    public override IProportionalDock CreateProportionalDock() => new DocksProportionalDock();
    public override IProportionalDockSplitter CreateProportionalDockSplitter() => new DocksSplitter();
    public override IToolDock CreateToolDock() => new DocksToolDock();
    public override IDocumentDock CreateDocumentDock() => new DocksDocumentDock();
    public override IDockWindow CreateDockWindow() => new DocksDockWindow();

    public DocksToolDock? BoardDock { get; private set; }

    /// <summary>
    /// Each call builds a new tree and replaces Markets, BoardDock, ChartDock, _main and _right, so
    /// later show and hide calls act on the newest layout. For example, chart on with chartShare
    /// 0.3 gives the chart 0.3 of the width and Right 0.7.
    /// </summary>
    public IRootDock CreateLayout(bool chart, bool board, double chartShare, IReadOnlyList<LadderMarketPanel> panels, LadderMarketPanel active)
    {
        var markets = (DocksToolDock)CreateToolDock();
        markets.Id = MarketsId;
        markets.IsCollapsable = false;
        markets.CanPin = false;
        // Markets fills the whole Right dock when there is no board, and 1 - BoardShare of it when
        // there is one.
        markets.Proportion = board ? 1 - BoardShare : 1;
        markets.VisibleDockables = CreateList<IDockable>();
        foreach (var panel in panels)
            markets.VisibleDockables.Add(panel);
        markets.ActiveDockable = active;
        Markets = markets;

        // Right side: the depth board above the Markets tab set, Markets filling the rest.
        var right = (DocksProportionalDock)CreateProportionalDock();
        right.Id = "Right";
        right.Orientation = Orientation.Vertical;
        // Clearing this first keeps BoardDock null when the board is left out, which is the state
        // ShowBoard checks before it adds one.
        BoardDock = null;
        if (board)
        {
            BoardDock = BoardTools();
            right.VisibleDockables = CreateList<IDockable>(BoardDock, CreateProportionalDockSplitter(), markets);
        }
        else
            right.VisibleDockables = CreateList<IDockable>(markets);

        var main = (DocksProportionalDock)CreateProportionalDock();
        main.Id = "Main";
        main.Orientation = Orientation.Horizontal;
        ChartDock = null;
        if (chart)
        {
            ChartDock = ChartTools(chartShare);
            right.Proportion = 1 - chartShare;
            main.VisibleDockables = CreateList<IDockable>(ChartDock, CreateProportionalDockSplitter(), right);
        }
        else
            main.VisibleDockables = CreateList<IDockable>(right);
        _main = main;
        _right = right;

        var root = CreateRootDock();
        root.Id = "Root";
        root.VisibleDockables = CreateList<IDockable>(main);
        root.ActiveDockable = main;
        root.DefaultDockable = main;
        return root;
    }

    public void ShowChart(double chartShare)
    {
        // Does nothing if the chart is already shown or no layout exists, so repeated calls do not
        // stack charts.
        if (ChartDock != null || _main == null || _right == null) return;
        var chart = ChartTools(chartShare);
        _right.Proportion = 1 - chartShare;
        Log.Info($"[LDF][ShowChart] share={chartShare}");
        // Indexes 0 and 1 put the chart on the left with a splitter before Right, the same order
        // CreateLayout uses.
        InsertDockable(_main, chart, 0);
        InsertDockable(_main, CreateProportionalDockSplitter(), 1);
        ChartDock = chart;
    }

    public void HideChart()
    {
        if (_main == null) return;
        var dock = ChartDock;
        // The chart is removed only if it is still attached to a parent dock.
        if (dock?.Owner != null)
            RemoveDockable(dock, collapse: false);
        ChartDock = null;
        // Every splitter in Main is removed, not just the one next to the chart. The loop runs
        // backwards so a removal does not shift an entry it has yet to visit.
        var list = _main.VisibleDockables;
        if (list != null)
            for (var i = list.Count - 1; i >= 0; i--)
                if (list[i] is IProportionalDockSplitter)
                    RemoveDockable(list[i], collapse: false);
        if (_right != null)
            _right.Proportion = 1;
    }

    public void ShowBoard()
    {
        if (BoardDock != null || _right == null || Markets == null) return;
        var board = BoardTools();
        Markets.Proportion = 1 - BoardShare;
        Log.Info($"[LDF][ShowBoard] share={BoardShare}");
        // Inserting at index 0 puts the board above Markets, with a splitter between them.
        InsertDockable(_right, board, 0);
        InsertDockable(_right, CreateProportionalDockSplitter(), 1);
        BoardDock = board;
    }

    public void HideBoard()
    {
        if (_right == null) return;
        var dock = BoardDock;
        if (dock?.Owner != null)
            RemoveDockable(dock, collapse: false);
        BoardDock = null;
        var list = _right.VisibleDockables;
        if (list != null)
            for (var i = list.Count - 1; i >= 0; i--)
                if (list[i] is IProportionalDockSplitter)
                    RemoveDockable(list[i], collapse: false);
        // Markets gets back the board's share.
        if (Markets != null)
            Markets.Proportion = 1;
    }

    private DocksToolDock BoardTools()
    {
        var tool = new LadderBoardPanel { Id = BoardId, Title = BoardId, CanFloat = false, CanPin = false };
        return Tools("BoardDock", BoardShare, tool);
    }

    /// <summary>
    /// Chart panels cannot float or pin, and their Id and Title are both ChartId.
    /// </summary>
    private DocksToolDock ChartTools(double chartShare)
    {
        var tool = new LadderChartPanel { Id = ChartId, Title = ChartId, CanFloat = false, CanPin = false };

        return Tools("ChartDock", chartShare, tool);
    }

    /// <summary>
    /// Wraps one tool in its own tool dock, made active, with the given share of its parent and
    /// pinning turned off.
    /// </summary>
    private DocksToolDock Tools(string id, double proportion, IDockable tool)
    {
        var dock = (DocksToolDock)CreateToolDock();
        dock.Id = id;
        dock.Proportion = proportion;
        dock.Alignment = Alignment.Unset;
        dock.CanPin = false;
        dock.VisibleDockables = CreateList<IDockable>(tool);
        dock.ActiveDockable = tool;
        return dock;
    }
}
