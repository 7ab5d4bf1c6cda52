/*
 * Lets a price row that holds a bet or a draft be dragged onto another price row. A left press on
 * such a row, but not on a button inside it, records the control, the row and the start point in
 * static fields and captures the pointer. Moves past a small distance mark the row as moving and
 * highlight the row under the pointer as the drop target. On release, the enclosing ladder column
 * moves the draft or the bet if the price differs. The state is static, so only one drag is
 * tracked at a time, and Reset clears it on press, release or lost capture.
 */
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.VisualTree;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Behaviors;

/// <summary>
/// Attached PointerPressed/Moved/Released → BetDrag, used to drag a bet or draft across rows.
/// The drag starts once the pointer has moved past a small threshold; the source row is
/// marked as moving and the row under the pointer as the drop target.
/// </summary>
public static class BetDrag
{
   /// <summary>
   /// Compared as a squared distance: dx=3 and dy=2 give 13, below 16, so no drag starts yet.
   /// </summary>
   private const double Threshold = 4.0;

   private static Control? _source;
   private static LadderPriceRow? _from;
   private static LadderPriceRow? _over;
   private static Point _origin;
   private static bool _dragging;
   /// <summary>
   /// True when the pressed row has a draft but no bet, which chooses MoveDraft over MoveBet on
   /// release.
   /// </summary>
   private static bool _draft;

   public static readonly AttachedProperty<bool> IsSourceProperty =
       AvaloniaProperty.RegisterAttached<Control, bool>("IsSource", typeof(BetDrag));

   static BetDrag()
   {
      IsSourceProperty.Changed.AddClassHandler<Control>((control, e) =>
      {
         // Detaching first means setting the property true twice does not subscribe twice, and
         // setting it false leaves the control detached.
         control.PointerPressed -= OnPressed;
         control.PointerMoved -= OnMoved;
         control.PointerReleased -= OnReleased;
         control.PointerCaptureLost -= OnCaptureLost;

         if (e.NewValue is bool on && on)
         {
            control.PointerPressed += OnPressed;
            control.PointerMoved += OnMoved;
            control.PointerReleased += OnReleased;
            control.PointerCaptureLost += OnCaptureLost;
         }
      });
   }

   public static void SetIsSource(Control element, bool value)
       => element.SetValue(IsSourceProperty, value);

   public static bool GetIsSource(Control element)
       => element.GetValue(IsSourceProperty);

   private static void OnPressed(object? sender, PointerPressedEventArgs e)
   {
      if (sender is not Control control) return;
      if (!e.GetCurrentPoint(control).Properties.IsLeftButtonPressed) return;
      // A press that lands inside a button is left to that button.
      if (e.Source is Visual visual && visual.FindAncestorOfType<Button>() != null) return;
      if (control.DataContext is not LadderPriceRow row || !(row.HasBet || row.HasDraft)) return;

      // Clears the row flags from any earlier drag before the new one is recorded.
      Reset();
      _source = control;
      _from = row;
      _draft = !row.HasBet;
      _origin = e.GetPosition(control);
      // With capture, moves and the release keep coming to this control after the pointer leaves
      // it.
      e.Pointer.Capture(control);
   }

   private static void OnMoved(object? sender, PointerEventArgs e)
   {
      if (_source is not { } source || _from is null) return;

      var point = e.GetPosition(source);
      if (!_dragging)
      {
         var dx = point.X - _origin.X;
         var dy = point.Y - _origin.Y;
         if (dx * dx + dy * dy < Threshold * Threshold) return;

         _dragging = true;
         _from.IsMoving = true;
      }

      Highlight(RowAt(source, e));
   }

   private static void OnReleased(object? sender, PointerReleasedEventArgs e)
   {
      // The state is copied to locals because Reset below clears the fields.
      var source = _source;
      var from = _from;
      var target = _dragging && source is not null ? RowAt(source, e) : null;
      var column = (source?.FindAncestorOfType<LadderTableView>()?.DataContext as RunnerLadderColumn);
      var draft = _draft;

      e.Pointer.Capture(null);
      Reset();

      // A release before the threshold was crossed, outside any row, or on the same price does
      // nothing.
      if (from is null || target is null || column is null || target.Price == from.Price) return;

      if (draft) column.MoveDraft(from, target);
      else column.MoveBet(from, target);
   }

   private static void OnCaptureLost(object? sender, PointerCaptureLostEventArgs e) => Reset();

   private static LadderPriceRow? RowAt(Control control, PointerEventArgs e)
   {
      var table = control.FindAncestorOfType<LadderTableView>();
      if (table is null) return null;

      var point = e.GetPosition(table);
      // Each hit visual is walked up to the first ancestor whose data context is a price row, and
      // the first hit that yields one wins.
      foreach (var hit in table.GetVisualsAt(point))
      {
         for (Visual? current = hit; current != null; current = current.GetVisualParent())
         {
            if (current.DataContext is LadderPriceRow row) return row;
         }
      }

      return null;
   }

   private static void Highlight(LadderPriceRow? row)
   {
      // Returning early when the row is unchanged stops the flag from being toggled on every move.
      if (ReferenceEquals(_over, row)) return;
      if (_over is not null) _over.IsDropTarget = false;
      // The source row never becomes its own drop target.
      _over = row is not null && !ReferenceEquals(row, _from) ? row : null;
      if (_over is not null) _over.IsDropTarget = true;
   }

   private static void Reset()
   {
      if (_over is not null) _over.IsDropTarget = false;
      if (_from is not null) _from.IsMoving = false;
      _over = null;
      _from = null;
      _source = null;
      _dragging = false;
      _draft = false;
   }
}
