using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using GalmeLia.App.Converters;
using Avalonia.Input;
using Avalonia.Media;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

/// <summary>
/// A clickable, draggable overview of the whole book — the strip of rows
/// beside the ladder that marks where either side carries money and
/// shows the viewport as a draggable thumb. Click or drag to fly there.
///
/// It follows the ladder's scroller by composition rather than any shared
/// surface, keeping the overview and the ladder independent controls.
/// </summary>
public sealed class LadderMapView : Control
{
    public static readonly StyledProperty<IReadOnlyList<LadderPriceRow>?> RowsProperty =
        AvaloniaProperty.Register<LadderMapView, IReadOnlyList<LadderPriceRow>?>(nameof(Rows));

    /// <summary>
    /// The ladder's revision, bound only to drive redraws.
    /// </summary>
    public static readonly StyledProperty<int> RevisionProperty =
        AvaloniaProperty.Register<LadderMapView, int>(nameof(Revision));

    public IReadOnlyList<LadderPriceRow>? Rows
    {
        get => GetValue(RowsProperty);
        set => SetValue(RowsProperty, value);
    }

    public int Revision
    {
        get => GetValue(RevisionProperty);
        set => SetValue(RevisionProperty, value);
    }

    static LadderMapView()
    {
        // Revision changes force a redraw even when the same Rows list is mutated in place.
        AffectsRender<LadderMapView>(RowsProperty, RevisionProperty);
    }

    private ScrollViewer? _scroll;
    private bool _dragging;
    private double _grab;

    /// <summary>
    /// Attaches to the ladder's scroller so the thumb tracks it, whether it's
    /// scrolled by wheel, by scrollbar, or by dragging the thumb itself.
    /// </summary>
    public void Follow(ScrollViewer scroll)
    {
        // Re-following the same scroller is a no-op, so its handler is never subscribed twice.
        if (ReferenceEquals(_scroll, scroll)) return;
        // Detach from the previous scroller so it stops redrawing this control.
        if (_scroll is not null) _scroll.ScrollChanged -= OnScrolled;
        _scroll = scroll;
        _scroll.ScrollChanged += OnScrolled;
        Cursor = new Cursor(StandardCursorType.Hand);
        InvalidateVisual();
    }

    private void OnScrolled(object? sender, ScrollChangedEventArgs e) => InvalidateVisual();

    /// <summary>There is nothing to drag when the levels all fit on screen.</summary>
    private bool CanScroll =>
        _scroll is { } s && s.Extent.Height > s.Viewport.Height && s.Viewport.Height > 0;

    /// <summary>
    /// The thumb's rectangle, the height of the viewport and its vertical place
    /// matching the scroller's current offset.
    /// </summary>
    private Rect Thumb()
    {
        // An empty rect means no thumb is drawn and presses are ignored.
        if (_scroll is not { } s || !CanScroll) return default;

        var ratio = s.Viewport.Height / s.Extent.Height;
        // A floor so it stays grabbable when the levels are very many.
        var height = Math.Max(12d, Bounds.Height * ratio);
        var travel = Bounds.Height - height;
        var scrollable = s.Extent.Height - s.Viewport.Height;
        // Example: extent 1000, viewport 200, strip 400 gives a thumb 80 high and travel 320, so
        // an offset of 400 puts the top at 160.
        var top = scrollable > 0 ? travel * (s.Offset.Y / scrollable) : 0d;

        return new Rect(0, top, Bounds.Width, height);
    }

    /// <summary>
    /// Scrolls so the thumb's top edge lands at <paramref name="thumbTop"/>,
    /// clamped to the ladder's own range.
    /// </summary>
    private void ScrollTo(double thumbTop)
    {
        if (_scroll is not { } s || !CanScroll) return;

        var height = Thumb().Height;
        var travel = Bounds.Height - height;
        var scrollable = s.Extent.Height - s.Viewport.Height;
        // travel can be zero when the 12-pixel floor fills the whole strip; then every position
        // maps to offset 0 rather than dividing by zero.
        var y = travel > 0 ? Math.Clamp(thumbTop / travel, 0, 1) * scrollable : 0d;

        s.Offset = s.Offset.WithY(y);
    }

    protected override void OnPointerPressed(PointerPressedEventArgs e)
    {
        base.OnPointerPressed(e);
        if (!CanScroll) return;

        var y = e.GetPosition(this).Y;
        var thumb = Thumb();

        // Grabbing the thumb keeps the point of contact; clicking anywhere else
        // centres the thumb on the click, which is the usual scrollbar behaviour.
        _grab = thumb.Contains(new Point(thumb.X, y)) ? y - thumb.Y : thumb.Height / 2;
        _dragging = true;
        // Capture keeps moves and the release coming here when the pointer leaves the strip
        // mid-drag.
        e.Pointer.Capture(this);
        // A plain click scrolls at once, not only on the first move.
        ScrollTo(y - _grab);
        e.Handled = true;
    }

    protected override void OnPointerMoved(PointerEventArgs e)
    {
        base.OnPointerMoved(e);
        if (!_dragging) return;
        ScrollTo(e.GetPosition(this).Y - _grab);
        e.Handled = true;
    }

    protected override void OnPointerReleased(PointerReleasedEventArgs e)
    {
        base.OnPointerReleased(e);
        if (!_dragging) return;
        _dragging = false;
        e.Pointer.Capture(null);
        e.Handled = true;
    }

    public override void Render(DrawingContext context)
    {
        // Nothing to draw before layout gives the strip a height.
        if (Bounds.Height <= 0) return;

        var background = ThemeBrush.Get("Ladder.RowBg");
        context.FillRectangle(background, new Rect(0, 0, Bounds.Width, Bounds.Height));

        var rows = Rows;
        if (rows is { Count: > 0 })
        {
            var back = ThemeBrush.Get("Ladder.BackBar");
            var lay = ThemeBrush.Get("Ladder.LayBar");

            // One mark per price, spanning the full width at that price's slice
            // of the height.
            var cell = Bounds.Height / rows.Count;

            for (var i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                // Levels with no money on either side leave the background showing.
                if (row.LaySize <= 0 && row.BackSize <= 0) continue;

                // The stronger side decides the colour, as it does in the
                // ladder's own halves.
                var side = row.LaySize > row.BackSize ? lay : back;
                context.FillRectangle(side, new Rect(0, i * cell, Bounds.Width, cell));
            }
        }

        var thumb = Thumb();
        // A zero height means CanScroll is false, so the thumb is hidden when everything fits.
        if (thumb.Height > 0)
        {
            context.FillRectangle(ThemeBrush.Get("Ladder.CellHover"), thumb);
            context.DrawRectangle(
                new Pen(ThemeBrush.Get("Ladder.GridLine"), 1),
                thumb);
        }
    }
}
