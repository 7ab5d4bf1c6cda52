using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Docks.Tables;

/// <summary>One column of a <see cref="TableModel"/>: its header and width.</summary>
public sealed record TableColumn(string Header, double Width);

/// <summary>One row: a key that stays with the row across refreshes, and one text per column.</summary>
public sealed record TableEntry(object Key, string[] Cells);

/// <summary>
/// A read-only table of text rows for the dock panels. <see cref="Sync"/> replaces the rows and
/// keeps the selected row by its key.
/// </summary>
public sealed partial class TableModel : ObservableObject
{
    public TableModel(IReadOnlyList<TableColumn> columns)
    {
        Columns = columns;
    }

    public IReadOnlyList<TableColumn> Columns { get; }

    public ObservableCollection<TableEntry> Rows { get; } = new();

    [ObservableProperty] private TableEntry? _selectedRow;

    /// <summary>Key of the selected row, or null.</summary>
    public object? SelectedKey => SelectedRow?.Key;

    /// <summary>Shows these rows in this order; rows that did not change stay as they are.</summary>
    public void Sync(IReadOnlyList<TableEntry> rows)
    {
        // The list may clear its selection while rows are replaced; the key is kept for after.
        var key = SelectedKey;
        for (var i = 0; i < rows.Count; i++)
        {
            if (i >= Rows.Count)
                Rows.Add(rows[i]);
            else if (!Same(Rows[i], rows[i]))
                Rows[i] = rows[i];
        }

        while (Rows.Count > rows.Count)
            Rows.RemoveAt(Rows.Count - 1);

        // The selection follows its key; a row that left the table clears it.
        var selected = key is null ? null : Rows.FirstOrDefault(r => Equals(r.Key, key));
        if (!ReferenceEquals(selected, SelectedRow))
            SelectedRow = selected;
    }

    partial void OnSelectedRowChanged(TableEntry? value) => OnPropertyChanged(nameof(SelectedKey));

    private static bool Same(TableEntry a, TableEntry b) =>
        Equals(a.Key, b.Key) && a.Cells.SequenceEqual(b.Cells);
}
