using Avalonia;
using Avalonia.Controls;
using GalmeLia.App.Themes;
using Avalonia.Input;
using Avalonia.Media;
using GalmeLia.App.Windows.LadderWindows.LadderViews.Models;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Views;

///<summary>
///Depth map: book-depth bars behind a draggable scroll indicator for the price rows.
///A pure thumb -- its height is the visible fraction of the price list, its position the scrolled fraction -- and dragging it drives
///<see cref="_scroll"/> directly. At the extremes the thumb stays pinned to its track, however far the drag is pushed.
///
///Bars are redrawn whenever <see cref="Rows"/> or <see cref="Revision"/> changes.
///</summary>
public sealed class LadderMapView : Control
{
    public static readonly StyledProperty<IReadOnlyList<LadderPriceRow>?> RowsProperty = AvaloniaProperty.Register<LadderMapView, IReadOnlyList<LadderPriceRow>?>(nameof(Rows));

    /// <summary>
    /// Bump this to repaint after rows change in place; setting the same list instance again raises
    /// no change.
    /// </summary>
    public static readonly StyledProperty<int> RevisionProperty = AvaloniaProperty.Register<LadderMapView, int>(nameof(Revision));

    private ScrollViewer? _scroll;
    private bool _dragging;
    private double _grab;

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

    static LadderMapView() => AffectsRender<LadderMapView>(RowsProperty, RevisionProperty);

    ///<summary>Scrolls <paramref name="scroll"/> through the thumb and redraws with it.</summary>
    public void Follow(ScrollViewer scroll)
    {
        // Ignores the viewer already being followed, so ScrollChanged is never subscribed twice.
        if (ReferenceEquals(_scroll, scroll)) return;
        // Unhooks the old viewer so its scrolling stops repainting this map.
        if (_scroll != null) _scroll.ScrollChanged -= OnScrolled;
        _scroll = scroll;
        _scroll.ScrollChanged += OnScrolled;
        Cursor = new Cursor(StandardCursorType.Hand);
        InvalidateVisual();
    }

    private void OnScrolled(object? sender, ScrollChangedEventArgs e) => InvalidateVisual();

    private bool CanScroll
    {
        get
        {
            var s = _scroll;
            // False when the content fits or the viewport has zero height; this also keeps the
            // ratios in Thumb and ScrollTo from dividing by zero.
            return s != null && s.Extent.Height > s.Viewport.Height && s.Viewport.Height > 0;
        }
    }

    private Rect Thumb()
    {
        var s = _scroll;
        // A default rect has zero height, which Render takes to mean no thumb is drawn.
        if (s == null || !CanScroll) return default;
        var ratio = s.Viewport.Height / s.Extent.Height;
        const double min = 12;                                              // minimum visible thumb height
        // Example: viewport 200, extent 1000 and a map 400 high give ratio 0.2 and height 80.
        // Track is then 320 and range 800, so an offset of 400 puts top at 160.
        var height = Math.Max(min, Bounds.Height * ratio);
        var track = Bounds.Height - height;
        var range = s.Extent.Height - s.Viewport.Height;
        var top = range > 0 ? track * (s.Offset.Y / range) : 0;
        return new Rect(0, top, Bounds.Width, height);
    }

    private void ScrollTo(double thumbTop)
    {
        var s = _scroll;
        if (s == null || !CanScroll) return;
        // The inverse of Thumb: with track 320 and range 800, a thumbTop of 160 gives offset 400.
        // The clamp pins the thumb at either end, however far the pointer goes.
        var track = Bounds.Height - Thumb().Height;
        var range = s.Extent.Height - s.Viewport.Height;
        // Track is zero or less when the minimum thumb height fills the whole map.
        var offset = track > 0 ? Math.Clamp(thumbTop / track, 0, 1) * range : 0;
        s.Offset = s.Offset.WithY(offset);
    }

    protected override void OnPointerPressed(PointerPressedEventArgs e)
    {
        base.OnPointerPressed(e);
        if (!CanScroll) return;
        var y = e.GetPosition(this).Y;
        var thumb = Thumb();
        // Grab where the thumb was hit, so dragging keeps a line under it; a track click centres it instead.
        _grab = thumb.Contains(new Point(thumb.X, y)) ? y - thumb.Y : thumb.Height / 2;
        _dragging = true;
        // Capture keeps moves and the release coming here after the pointer leaves the map.
        e.Pointer.Capture(this);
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
        // A release that did not start a drag here is left unhandled.
        if (!_dragging) return;
        _dragging = false;
        e.Pointer.Capture(null);
        e.Handled = true;
    }

    ///<summary>Every row in <see cref="Rows"/> as a back or lay depth bar, then the scroll thumb.</summary>
    public override void Render(DrawingContext context)
    {
        if (Bounds.Height <= 0) return;
        var track = ThemeBrush.Get("Ladder.RowBg");
        context.FillRectangle(track, new(0, 0, Bounds.Width, Bounds.Height));
        var rows = Rows;
        if (rows is { Count: > 0 })
        {
            var back = ThemeBrush.Get("Ladder.BackBar");
            var lay = ThemeBrush.Get("Ladder.LayBar");
            // Rows span the full height regardless of scroll; 200 rows on a map 400 high give 2 px
            // per row.
            var step = Bounds.Height / rows.Count;
            for (var i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                if (row.LaySize <= 0 && row.BackSize <= 0) continue;
                // Lay wins only when strictly larger, so ties draw as back.
                var bar = row.LaySize > row.BackSize ? lay : back;
                context.FillRectangle(bar, new(0, i * step, Bounds.Width, step));
            }
        }
        // Drawn after the bars so the thumb stays on top.
        var thumb = Thumb();
        if (thumb.Height > 0)
        {
            context.FillRectangle(ThemeBrush.Get("Ladder.CellHover"), thumb);
            context.DrawRectangle(new Pen(ThemeBrush.Get("Ladder.GridLine")), thumb);
        }
    }
}
