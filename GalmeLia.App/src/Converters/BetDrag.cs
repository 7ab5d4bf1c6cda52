using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.VisualTree;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Views;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;

namespace GalmeLia.App.Converters;

/// <summary>Drags one of the user's working bets to another price level on the ladder: grab the bet (an
/// alert-coloured marker or a closer's chip), slide it past a few pixels, release over another row to move it.</summary>
public static class BetDrag
{
    /// <summary>How far the pointer must travel before a press becomes a drag, so a plain click still selects the
    /// bet.</summary>
    private const double Threshold = 4;

    /// <summary>
    /// Static state: only one bet drag can be in progress at a time across every ladder.
    /// </summary>
    private static Control? _source;
    private static LadderPriceRow? _from;
    private static LadderPriceRow? _over;
    private static Point _origin;
    private static bool _dragging;

    public static readonly AttachedProperty<bool> IsSourceProperty =
        AvaloniaProperty.RegisterAttached<Control, bool>("IsSource", typeof(BetDrag));

    static BetDrag()
    {
        // Detach first so setting IsSource true twice never wires the handlers twice.
        IsSourceProperty.Changed.AddClassHandler<Control>((control, e) =>
        {
            control.PointerPressed -= OnPressed;
            control.PointerMoved -= OnMoved;
            control.PointerReleased -= OnReleased;
            control.PointerCaptureLost -= OnCaptureLost;
            if (e.NewValue is true)
            {
                control.PointerPressed += OnPressed;
                control.PointerMoved += OnMoved;
                control.PointerReleased += OnReleased;
                control.PointerCaptureLost += OnCaptureLost;
            }
        });
    }

    public static void SetIsSource(Control element, bool value) => element.SetValue(IsSourceProperty, value);
    public static bool GetIsSource(Control element) => element.GetValue(IsSourceProperty);

    private static void OnPressed(object? sender, PointerPressedEventArgs e)
    {
        if (sender is not Control control || !e.GetCurrentPoint(control).Properties.IsLeftButtonPressed)
            return;

        // A button inside the source keeps its own job.
        if (e.Source is Visual v && v.FindAncestorOfType<Button>() != null)
            return;

        // Only a row that holds a bet can start a drag; presses elsewhere leave any state alone.
        if (control.DataContext is not LadderPriceRow { HasBet: true } row)
            return;

        // Clears marks a previous drag may have left before this one takes over.
        Reset();
        _source = control;
        _from = row;
        _origin = e.GetPosition(control);
        // Capture keeps move and release events on this control even when the pointer leaves it.
        e.Pointer.Capture(control);
    }

    private static void OnMoved(object? sender, PointerEventArgs e)
    {
        if (_source is not { } control || _from is null)
            return;

        var pos = e.GetPosition(control);
        if (!_dragging)
        {
            var travelled = pos - _origin;
            // Squared distance against 16 avoids a square root; a 3,3 move is under 4 pixels and
            // stays a click.
            if (travelled.X * travelled.X + travelled.Y * travelled.Y < Threshold * Threshold)
                return;

            _dragging = true;
            _from.IsMoving = true;   // dim the bet where it stands while it is carried
        }

        Highlight(RowAt(control, e));
    }

    private static void OnReleased(object? sender, PointerReleasedEventArgs e)
    {
        var control = _source;
        var from = _from;
        // Without a real drag a release never targets a row, so a click never moves the bet.
        var over = _dragging && control != null ? RowAt(control, e) : null;
        var column = (control?.FindAncestorOfType<LadderTableView>())?.DataContext as OutcomeLadderColumn;

        // Row, source and column are read above because Reset clears the fields they come from.
        e.Pointer.Capture(null);   // also ends the drag — OnCaptureLost resets
        Reset();

        // Dropping on the same price is a no-op rather than a move.
        if (from is not null && over is not null && column is not null && over.Price != from.Price)
            column.MoveBet(from, over);
    }

    private static void OnCaptureLost(object? sender, PointerCaptureLostEventArgs e) => Reset();

    /// <summary>The ladder row under the pointer — a hit test rather than the pointer's own source, which while
    /// captured is always the marker being dragged.</summary>
    private static LadderPriceRow? RowAt(Control control, PointerEventArgs e)
    {
        if (control.FindAncestorOfType<LadderTableView>() is not { } table)
            return null;

        foreach (var hit in table.GetVisualsAt(e.GetPosition(table)))
            for (Visual? v = hit; v != null; v = v.GetVisualParent())
                if (v.DataContext is LadderPriceRow row)
                    return row;

        return null;
    }

    private static void Highlight(LadderPriceRow? row)
    {
        // Skips repeat work while the pointer stays over one row.
        if (_over == row)
            return;

        if (_over != null)
            _over.IsDropTarget = false;

        // The row the bet came from is never marked as a drop target.
        _over = row is null || row == _from ? null : row;
        if (_over != null)
            _over.IsDropTarget = true;
    }

    private static void Reset()
    {
        if (_over != null)
            _over.IsDropTarget = false;
        if (_from != null)
            _from.IsMoving = false;

        _over = null;
        _from = null;
        _source = null;
        _dragging = false;
    }
}
