using System.Text.Json.Serialization;
using Dock.Model.Mvvm.Controls;
using GalmeLia.App.Docks.Models;
using GalmeLia.App.Docks.Tables;

namespace GalmeLia.App.Docks.Panels;

/// <summary>A bot workbench panel showing one table of the <see cref="DocksViewModel"/>. Neither is saved with the layout.</summary>
public abstract class TablePanel : Tool
{
    private TableModel? _table;
    private DocksViewModel? _model;

    [JsonIgnore]
    public TableModel? Table
    {
        get => _table;
        set => SetProperty(ref _table, value);
    }

    [JsonIgnore]
    public DocksViewModel? Model
    {
        get => _model;
        set => SetProperty(ref _model, value);
    }
}

public sealed class TasksPanel : TablePanel;

public sealed class WorkersPanel : TablePanel;

public sealed class PropertiesPanel : TablePanel;

public sealed class OrdersPanel : TablePanel;

public sealed class EventsPanel : TablePanel;

public sealed class LogPanel : TablePanel;

/// <summary>The market scanner; it has no table of its own yet, so it shows none.</summary>
public sealed class ScannerPanel : TablePanel;

/// <summary>The price chart of the selected task's runner.</summary>
public sealed class ChartPanel : Tool
{
    private DocksViewModel? _model;

    [JsonIgnore]
    public DocksViewModel? Model
    {
        get => _model;
        set => SetProperty(ref _model, value);
    }
}
