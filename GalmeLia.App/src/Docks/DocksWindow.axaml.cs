/*
 * Hosts a dock layout in a window, using a factory that maps each panel type to a part of the view
 * model, and restores a saved layout when the store returns one. Every layout, whether loaded, new
 * or reset, passes through Show, which initialises it with the factory before giving both to the
 * Dock control. The layout is saved while the window closes, and the view model is disposed once
 * it has closed.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Dock.Avalonia.Controls;
using Dock.Model.Controls;
using Dock.Model.Core;
using GalmeLia.App.Docks.Layout;
using GalmeLia.App.Docks.Models;
using GalmeLia.App.Docks.Panels;

namespace GalmeLia.App.Docks;

public partial class DocksWindow : Window
{
    private readonly DocksFactory _factory;
    private readonly LayoutStore _store = new();
    private IRootDock? _root;

    public DocksWindow()
    {
        InitializeComponent();
        // With no view model, every panel gets a null context, and this layout is neither loaded
        // from nor saved to the store.
        _factory = new DocksFactory(_ => null, null);
        _root = _factory.CreateLayout();
        Show(_root);
    }

    public DocksWindow(DocksViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
        
        _factory = new DocksFactory(panel => panel switch
        {
            TasksPanel       => viewModel.Tasks,
            WorkersPanel     => viewModel.Workers,
            PropertiesPanel  => viewModel.Properties,
            OrdersPanel      => viewModel.Orders,
            EventsPanel      => viewModel.Events,
            LogPanel         => viewModel.Log,
            _                => null
        }, viewModel);

        // When the store returns null, a fresh default layout is built instead.
        _root = _store.Load() ?? _factory.CreateLayout();
        Show(_root);

        // Reads _root at closing time, so a layout replaced by a reset is the one saved.
        Closing += (_, _) => _store.Save(_root!);
        Closed  += (_, _) => viewModel.Dispose();
    }

    private void OnPanelClick(object? sender, RoutedEventArgs e)
    {
        // Only buttons whose Tag is a string id open a panel.
        if (sender is Button { Tag: string id }) OpenPanel(id);
    }

    private void OnResetClick(object? sender, RoutedEventArgs e) => ResetLayout();

    // Re-add a closed panel: the Chart goes into the document area, the other
    // panels into the bottom dock or, failing that, whichever tool dock is
    // left. When there is nowhere to put it, the layout is reset.
    private void OpenPanel(string id)
    {
        // A panel already in the layout is activated and focused instead of being added twice.
        if (_factory.FindDockable(_root!, d => d.Id == id) is { } existing)
        {
            _factory.SetActiveDockable(existing);
            if (existing.Owner is IDock owner) _factory.SetFocusedDockable(owner, existing);
            return;
        }

        var panel = _factory.CreatePanel(id);
        var dock = id == "Chart"
            ? _factory.FindDockable(_root!, d => d is IDocumentDock) as IDock
            : _factory.FindDockable(_root!, d => d.Id == "BottomDock") as IDock
              ?? _factory.FindDockable(_root!, d => d is IToolDock) as IDock;
        if (dock is null)
        {
            ResetLayout();
            return;
        }

        _factory.AddDockable(dock, panel);
        _factory.SetActiveDockable(panel);
        _factory.SetFocusedDockable(dock, panel);
    }

    private void ResetLayout()
    {
        // The stored layout is cleared before the default one replaces the current root.
        _store.Forget();
        _root = _factory.CreateLayout();
        Show(_root);
    }

    private void Show(IRootDock root)
    {
        // Initialises the layout with the factory before the Dock control receives it.
        _factory.InitLayout(root);
        Dock.Factory = _factory;
        Dock.Layout = root;
    }
}
