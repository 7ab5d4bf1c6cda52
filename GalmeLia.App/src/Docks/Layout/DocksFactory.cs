/*
 * Builds the default dock tree and supplies this app's sealed dock types to the Dock library.
 * CreateLayout nests it as Root, then Main (horizontal), which holds a Left column, a vertical
 * Centre and a right Properties dock. Centre stacks the Chart document dock above the bottom tool
 * dock. The Create* overrides return the sealed Docks* subclasses, and CreateLayout, Tools and
 * Column cast their results back, so an override and its casts must change together. InitDockable
 * runs on dockables the base factory initialises and attaches the shared view model, and a table,
 * to chart and table panels.
 */
using Dock.Model.Controls;
using Dock.Model.Core;
using Dock.Model.Mvvm;
using GalmeLia.App.Docks.Models;
using GalmeLia.App.Docks.Panels;
using GalmeLia.App.Docks.Tables;

namespace GalmeLia.App.Docks.Layout;

/// <summary>
/// Builds the layout. Every dock needs an <c>Id</c>: that is how the serializer records
/// which panel sits where, so an unnamed panel cannot be put back.
/// </summary>
public sealed class DocksFactory : Factory
{
    /// <summary>
    /// Picks the table for a given table panel. InitDockable calls it on every initialisation of a
    /// TablePanel.
    /// </summary>
    private readonly Func<TablePanel, TableModel> _tables;
    /// <summary>
    /// Shared view model. When it is null, chart and table panels get a null Model.
    /// </summary>
    private readonly DocksViewModel? _owner;

    public DocksFactory(Func<TablePanel, TableModel> tables, DocksViewModel? owner = null)
    {
        _tables = tables;
        _owner = owner;
    }

    /// <summary>
    /// Hands the chart and table panels the shared view model, and each table panel its table.
    /// </summary>
    public override void InitDockable(IDockable dockable, IDockable? owner)
    {
        // The library's own initialisation runs before the panel-specific assignments below.
        base.InitDockable(dockable, owner);

        if (dockable is ChartPanel chart)
            chart.Model = _owner;

        if (dockable is TablePanel table)
        {
            // Each initialisation calls the delegate again, so a re-initialised panel gets
            // whatever it returns then.
            table.Table = _tables(table);
            table.Model = _owner;
        }
    }

    /// <summary>
    /// Every edge's pinned list starts empty rather than unset.
    /// </summary>
    public override IRootDock CreateRootDock() =>
        new DocksRootDock
        {
            LeftPinnedDockables = CreateList<IDockable>(),
            RightPinnedDockables = CreateList<IDockable>(),
            TopPinnedDockables = CreateList<IDockable>(),
            BottomPinnedDockables = CreateList<IDockable>()
        };

    /// <summary>
    /// The casts in CreateLayout and Column rely on this returning DocksProportionalDock.
    /// </summary>
    public override IProportionalDock CreateProportionalDock() => new DocksProportionalDock();

    public override IProportionalDockSplitter CreateProportionalDockSplitter() => new DocksSplitter();

    public override IToolDock CreateToolDock() => new DocksToolDock();

    public override IDocumentDock CreateDocumentDock() => new DocksDocumentDock();

    public override IDockWindow CreateDockWindow() => new DocksDockWindow();

    public override IRootDock CreateLayout()
    {
        var tasks = CreatePanel("Tasks");
        var workers = CreatePanel("Workers");
        var scanner = CreatePanel("Scanner");
        var orders = CreatePanel("Orders");
        var events = CreatePanel("Events");
        var log = CreatePanel("Log");
        var properties = CreatePanel("Properties");
        var chart = CreatePanel("Chart");

        // The left column takes 0.24 of the width. Tasks (0.45) sits above Workers (0.55), and
        // Column adds the splitter between them.
        var left = Column("Left", 0.24, Tools("TasksDock", 0.45, tasks), Tools("WorkersDock", 0.55, workers));

        var documents = (DocksDocumentDock)CreateDocumentDock();
        documents.Id = "Documents";
        // Only this dock is marked not collapsable. The tool docks keep the default.
        documents.IsCollapsable = false;
        documents.Proportion = 0.62;
        documents.VisibleDockables = CreateList<IDockable>(chart);
        documents.ActiveDockable = chart;

        // Events is listed first, so Tools makes it the active tab.
        var bottom = Tools("BottomDock", 0.38, events, orders, log, scanner);
        bottom.Alignment = Alignment.Bottom;

        // Vertically the documents take 0.62 and the bottom tools 0.38.
        var centre = (DocksProportionalDock)CreateProportionalDock();
        centre.Id = "Centre";
        centre.Orientation = Orientation.Vertical;
        centre.Proportion = 0.56;
        centre.VisibleDockables = CreateList<IDockable>(
            documents, CreateProportionalDockSplitter(), bottom);

        var right = Tools("PropertiesDock", 0.20, properties);
        right.Alignment = Alignment.Right;

        // Main has no Proportion of its own. Its children split the width 0.24 + 0.56 + 0.20 =
        // 1.0.
        var main = (DocksProportionalDock)CreateProportionalDock();
        main.Id = "Main";
        main.Orientation = Orientation.Horizontal;
        main.VisibleDockables = CreateList<IDockable>(
            left, CreateProportionalDockSplitter(), centre, CreateProportionalDockSplitter(), right);

        var root = CreateRootDock();
        root.Id = "Root";
        root.VisibleDockables = CreateList<IDockable>(main);
        root.ActiveDockable = main;
        root.DefaultDockable = main;
        return root;
    }

    /// <summary>
    /// Creates a new panel for the given id; an unknown id gives the chart.
    /// </summary>
    public IDockable CreatePanel(string id) =>
        id switch
        {
            "Tasks" => new TasksPanel { Id = id, Title = id },
            "Workers" => new WorkersPanel { Id = id, Title = id },
            "Scanner" => new ScannerPanel { Id = id, Title = id },
            "Orders" => new OrdersPanel { Id = id, Title = id },
            "Events" => new EventsPanel { Id = id, Title = id },
            "Log" => new LogPanel { Id = id, Title = id },
            "Properties" => new PropertiesPanel { Id = id, Title = id },
            _ => new ChartPanel { Id = "Chart", Title = "Chart" }
        };

    /// <summary>
    /// Needs at least one tool, since tools[0] throws on an empty array. Alignment is reset to
    /// Unset here, so callers set Bottom or Right afterwards.
    /// </summary>
    private DocksToolDock Tools(string id, double proportion, params IDockable[] tools)
    {
        var dock = (DocksToolDock)CreateToolDock();
        dock.Id = id;
        dock.Proportion = proportion;
        dock.Alignment = Alignment.Unset;
        dock.VisibleDockables = CreateList(tools);
        dock.ActiveDockable = tools[0];
        return dock;
    }

    /// <summary>
    /// Interleaves splitters between docks. For example, two docks give [dock0, splitter, dock1]
    /// and three give five items.
    /// </summary>
    private DocksProportionalDock Column(string id, double proportion, params IDockable[] docks)
    {
        var column = (DocksProportionalDock)CreateProportionalDock();
        column.Id = id;
        column.Orientation = Orientation.Vertical;
        column.Proportion = proportion;

        var items = CreateList<IDockable>();
        for (var i = 0; i < docks.Length; i++)
        {
            // A splitter goes before every dock except the first, so none sits at either end.
            if (i > 0)
                items.Add(CreateProportionalDockSplitter());

            items.Add(docks[i]);
        }

        column.VisibleDockables = items;
        return column;
    }
}
