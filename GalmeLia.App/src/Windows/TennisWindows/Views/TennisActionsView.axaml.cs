/*
 * Code-behind that lets a dragged thumb resize the tennis column bound to it.
 */
using System;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;

namespace GalmeLia.App.Windows.TennisWindows.Views;

public partial class TennisActionsView : UserControl
{
    public TennisActionsView()
    {
        InitializeComponent();
    }

    private void OnColumnDrag(object? sender, VectorEventArgs e)
    {
        // Only thumbs bound to a TennisColumn act; the horizontal drag delta widens or narrows it,
        // never below MinWidth.
        if (sender is Thumb { DataContext: Models.TennisColumn col })
            col.Width = Math.Max(Models.TennisColumn.MinWidth, col.Width + e.Vector.X);
    }
}
