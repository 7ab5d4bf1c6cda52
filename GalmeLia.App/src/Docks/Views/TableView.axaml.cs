using Avalonia.Controls;
using Avalonia.Data;
using GalmeLia.App.Docks.Tables;

namespace GalmeLia.App.Docks.Views;

/// <summary>Shows a <see cref="TableModel"/>: one column per <see cref="TableColumn"/>, one row per entry.</summary>
public partial class TableView : UserControl
{
    private TableModel? _model;

    public TableView()
    {
        InitializeComponent();
        DataContextChanged += (_, _) => Build();
    }

    /// <summary>The columns follow the model's; each cell shows the entry's text at its column.</summary>
    private void Build()
    {
        if (ReferenceEquals(_model, DataContext))
            return;

        _model = DataContext as TableModel;
        Table.Columns.Clear();
        if (_model is null)
            return;

        for (var i = 0; i < _model.Columns.Count; i++)
        {
            var column = _model.Columns[i];
            Table.Columns.Add(new TableViewColumn
            {
                Header = column.Header,
                Width = new GridLength(column.Width),
                Binding = new Binding($"{nameof(TableEntry.Cells)}[{i}]"),
            });
        }
    }
}
