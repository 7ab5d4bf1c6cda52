/*
 * Draws a tennis market on an Avalonia control. Back and lay quotes, the model's price and band,
 * trades, the user's fills and resting orders are all turned from decimal odds into implied
 * probability (100 / odds) and plotted against time. Every draw method reads one shared time
 * window, `_from`..`_to`, through `X` and `Time`. The pointer handlers and `OnPropertyChanged`
 * move that window or flip the `_live` and `_next` flags, pass the new window through `Clamp` to
 * keep it inside the data, and ask for a repaint. `Render` rebuilds the whole layout from `Bounds`
 * on every frame with `PricePlot` and `VolumePane`, draws the layers from back to front, and then
 * draws the hover readout. A fill under the pointer takes precedence over the crosshair box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Media;

namespace GalmeLia.Themes.Charts;

// The tennis chart: the back and lay prices as probabilities over time, with the model line and its
// band, the executed trades and their volume, the user's fills and resting orders, and a lane per
// player with the games, the points and the serve.
//
// Wheel to zoom, drag to pan, double click to fit the whole match. The LIVE toggle in the header
// follows the end of the feed; the NEXT toggle shows the model's band. Hovering reads out the
// score, the quotes and the nearest trade, or the fills under the pointer.
/// <summary>Plots a tennis match's prices, games and points over time, with a toggle between following the live feed and reading a fixed window.</summary>
public sealed class TennisChart : Control
{
    /// <summary>The data to plot.</summary>
    public static readonly StyledProperty<TennisChartData?> DataProperty =
        AvaloniaProperty.Register<TennisChart, TennisChartData?>(nameof(Data));

    /// <summary>Where the replayer's playhead is, in unix milliseconds, or none.</summary>
    public static readonly StyledProperty<long?> MarkTimeProperty =
        AvaloniaProperty.Register<TennisChart, long?>(nameof(MarkTime));

    /// <summary>Whether the players' lanes, their names and the model toggle show.</summary>
    public static readonly StyledProperty<bool> ShowPlayersProperty =
        AvaloniaProperty.Register<TennisChart, bool>(nameof(ShowPlayers), true);

    /// <summary>
    /// Horizontal margins of the price plot; the odds labels, the order chips and the price
    /// cursor's boxes sit in these gutters.
    /// </summary>
    private const double Left = 56;
    private const double Right = 64;
    /// <summary>
    /// The price plot starts at `Top + Legend`, 36 px down, leaving the header band above it.
    /// </summary>
    private const double Top = 6;
    /// <summary>
    /// Also the y of the header's rule drawn in `DrawHeader`, so the rule sits between the toggles
    /// and the plot.
    /// </summary>
    private const double Legend = 30;
    private const double HeaderHeight = 24;
    private const double HeaderPad = 10;
    /// <summary>
    /// Gap between one legend entry's mark and the previous entry's label, as `LegendEntry` walks
    /// leftward.
    /// </summary>
    private const double LegendGap = 14;
    private const double LegendMark = 14;
    private const double GameGap = 1;
    private const double LiveSize = 14;
    private const double LiveGap = 6;
    private const string LiveLabel = "LIVE";
    private const string NextLabel = "NEXT";
    private const string FavouriteMark = "★";
    private const double ButtonGap = 18;
    /// <summary>
    /// Pixels the pointer must move during a press before a pan counts and live following stops.
    /// </summary>
    private const double DragSlack = 2;
    private const double TipPad = 10;
    private const double TipOffset = 14;
    /// <summary>
    /// Extra pixels added to a trade dot's radius when `TradeAt` tests whether the pointer is over
    /// it.
    /// </summary>
    private const double TradeHit = 3;
    /// <summary>
    /// Outer triangle half-width and height of a fill mark; `FillMarks` also uses twice the
    /// half-width and the height as its merge distances.
    /// </summary>
    private const double FillHalf = 7.2;
    private const double FillHeight = 13;
    /// <summary>
    /// Inset and size of the coloured inner triangle drawn inside the outer edge triangle.
    /// </summary>
    private const double FillInset = 2.2;
    private const double FillInnerHalf = 5;
    private const double FillInnerHeight = 9;
    /// <summary>
    /// Radius of the hover hit circle around a fill's centre, and of the ring drawn when it is
    /// hovered.
    /// </summary>
    private const double FillRing = 10;
    private const double FillCountGap = 4;
    private const double FillTipGap = 4;
    /// <summary>
    /// Height, text padding and corner radius of the chips drawn for resting orders.
    /// </summary>
    private const double OrderChipHeight = 20;
    private const double OrderChipPad = 6;
    private const double OrderChipCorner = 4;
    /// <summary>
    /// Row height and separator height inside both tooltips; `DrawFillTip` and `DrawCrosshair` size
    /// their boxes from these.
    /// </summary>
    private const double TipLine = 18;
    private const double TipRule = 10;
    private const double TipBall = 14;
    private const double TipGap = 12;
    /// <summary>
    /// Widths of the crosshair tooltip's serve-ball column, each set column and the points column.
    /// </summary>
    private const double TipColumn = 26;
    private const double TipPoints = 34;
    /// <summary>
    /// Height reserved below the lanes for the time labels; `DrawTimeAxis` places labels 4 px under
    /// the lanes' bottom.
    /// </summary>
    private const double TimeAxis = 22;
    private const double LaneGap = 4;
    /// <summary>
    /// Share of the pane given to the volume pane, floored to whole pixels; the price plot takes
    /// the rest less `VolumeGap`.
    /// </summary>
    private const double VolumeShare = 0.2;
    private const double VolumeGap = 6;
    /// <summary>
    /// Width of one volume column in pixels; each bar is drawn 3 px wide, leaving a 1 px gap.
    /// </summary>
    private const double VolumeBar = 4;
    /// <summary>
    /// Fractions of the tallest volume column where scale lines are drawn and labelled.
    /// </summary>
    private static readonly double[] VolumeTicks = [0.5, 1];
    private const double GameCorner = 3;
    private const double BadgePad = 4;
    private const double PlayerRow = 18;
    /// <summary>
    /// A point mark is a 3 by 9 bar; successive marks at one score update step 4 px to the left.
    /// </summary>
    private const double PointWidth = 3;
    private const double PointHeight = 9;
    private const double PointStep = 4;
    private const double BallRadius = 3.5;
    /// <summary>
    /// Rank given to an advantage, one above the rank of 40 (3), so losing it counts as one point
    /// to the other side.
    /// </summary>
    private const int Advantage = 4;
    private const double FontSize = 11;
    /// <summary>
    /// Narrowest window, in ms, that wheel zoom allows, and the factor each wheel notch zooms by.
    /// </summary>
    private const double MinSpanMs = 2000;
    private const double ZoomStep = 1.25;
    private const double MinPriceSpan = 2;
    /// <summary>
    /// Cap on how many odds levels the price grid labels; extra levels are thinned by a stride.
    /// </summary>
    private const int MaxOddsLabels = 8;

    // The decimal odds the price grid may label.
    private static readonly double[] OddsLevels =
        [1.01, 1.02, 1.03, 1.05, 1.08, 1.1, 1.15, 1.2, 1.25, 1.3, 1.4, 1.5, 1.6, 1.7, 1.8, 1.9,
         2, 2.2, 2.4, 2.6, 2.8, 3, 3.5, 4, 4.5, 5, 6, 7, 8, 10, 12, 15, 20, 25, 30, 40, 50, 70,
         100, 200, 500, 1000];

    /// <summary>
    /// Values of a score's `Serve` that mark the home or away player as serving; any other value
    /// leaves the serve unknown.
    /// </summary>
    private const string HomeServes = "h";
    private const string AwayServes = "a";

    /// <summary>
    /// Pens of the back and lay quote lines, reused for the legend marks and the tooltip's quote
    /// text.
    /// </summary>
    private static readonly IBrush BackBrush = new SolidColorBrush(Color.Parse("#1e88e5"));
    private static readonly IBrush LayBrush = new SolidColorBrush(Color.Parse("#c0566b"));

    /// <summary>
    /// Inner colours of back and lay fill triangles; `FillLayBrush` also edges lay order chips, and
    /// `FillEdgeBrush` is the outer triangle.
    /// </summary>
    private static readonly IBrush FillBackBrush = new SolidColorBrush(Color.Parse("#5fb4ff"));
    private static readonly IBrush FillLayBrush = new SolidColorBrush(Color.Parse("#ff7d9c"));
    private static readonly IBrush FillEdgeBrush = new SolidColorBrush(Color.Parse("#d0d3d9"));

    // A hovered fill's ring: its fill and its edge, in the fill's own hue.
    private static readonly IBrush FillBackRingBrush = new SolidColorBrush(Color.Parse("#5fb4ff"), 0.15);
    private static readonly IBrush FillLayRingBrush = new SolidColorBrush(Color.Parse("#ff7d9c"), 0.15);
    private static readonly IBrush FillBackRingEdge = new SolidColorBrush(Color.Parse("#5fb4ff"), 0.6);
    private static readonly IBrush FillLayRingEdge = new SolidColorBrush(Color.Parse("#ff7d9c"), 0.6);

    // A resting order's chip edge and its dashed price line.
    private static readonly IBrush OrderBackBrush = new SolidColorBrush(Color.Parse("#4aa3ff"));
    private static readonly IBrush OrderBackLine = new SolidColorBrush(Color.Parse("#4aa3ff"), 0.55);
    private static readonly IBrush OrderLayLine = new SolidColorBrush(Color.Parse("#ff7d9c"), 0.55);

    /// <summary>
    /// Text colours for fill counts, the fill tooltip's verb and order labels, per side.
    /// </summary>
    private static readonly IBrush BackLabelBrush = new SolidColorBrush(Color.Parse("#9db9ff"));
    private static readonly IBrush LayLabelBrush = new SolidColorBrush(Color.Parse("#f5a3c7"));
    /// <summary>
    /// Trade dots and volume bars, per side.
    /// </summary>
    private static readonly IBrush BackTradeBrush = new SolidColorBrush(Color.Parse("#64b5f6"));
    private static readonly IBrush LayTradeBrush = new SolidColorBrush(Color.Parse("#e57d93"));

    // A point won.
    private static readonly IBrush PointBrush = new SolidColorBrush(Color.Parse("#3fb950"));
    // The serve.
    private static readonly IBrush BallBrush = new SolidColorBrush(Color.Parse("#c6e04a"));

    // The model's price, and its band toward each player winning the next point.
    private static readonly IBrush FairBrush = new SolidColorBrush(Color.Parse("#d39a5c"), 0.85);
    private static readonly IBrush UpBrush = new SolidColorBrush(Color.Parse("#e57d93"), 0.14);
    private static readonly IBrush DownBrush = new SolidColorBrush(Color.Parse("#64b5f6"), 0.14);

    // The replayer's playhead and the kick-off.
    private static readonly IBrush MarkBrush = new SolidColorBrush(Color.Parse("#f0883e"));
    private static readonly IBrush KickoffBrush = new SolidColorBrush(Color.Parse("#e3b341"));

    // The time axis's steps, ascending, so the first that gives at most eight ticks wins.
    private static readonly double[] TimeSteps =
        [1_000, 2_000, 5_000, 10_000, 15_000, 30_000, 60_000, 120_000, 300_000, 600_000, 900_000, 1_800_000, 3_600_000, 7_200_000, 10_800_000, 21_600_000];

    // The view as a window, in unix milliseconds.
    private double _from;
    private double _to;

    // A drag's start and the window it grabbed.
    private Point? _drag;
    /// <summary>
    /// Snapshot of the window at the press, so each move pans from the same origin rather than
    /// accumulating offsets.
    /// </summary>
    private (double From, double To) _dragView;

    // The pointer's last position, for the hover readout.
    private Point? _pointer;

    // Whether the window follows the end of the feed, and whether the model's band shows.
    private bool _live = true;
    /// <summary>
    /// Toggled by the NEXT button; only `DrawFairBand` reads it.
    /// </summary>
    private bool _next = true;

    static TennisChart()
    {
        // Only these three properties repaint on their own; changes to the private window and
        // toggles call `InvalidateVisual` themselves.
        AffectsRender<TennisChart>(DataProperty, MarkTimeProperty, ShowPlayersProperty);
        // Clipping is on by default, so tooltips, chips and labels that overhang the edges are cut
        // off at the control's bounds.
        ClipToBoundsProperty.OverrideDefaultValue<TennisChart>(true);
    }

    /// <summary>Creates a chart, repainted on a theme change so its ink follows the new palette.</summary>
    public TennisChart()
    {
        // Brushes come from `Resource` on every render, so a repaint is enough to pick up the new
        // theme's values.
        ActualThemeVariantChanged += (_, _) => InvalidateVisual();
    }

    /// <summary>The match to plot.</summary>
    public TennisChartData? Data
    {
        get => GetValue(DataProperty);
        set => SetValue(DataProperty, value);
    }

    /// <summary>The replayer's playhead in unix milliseconds, or none, drawn as one time marking.</summary>
    public long? MarkTime
    {
        get => GetValue(MarkTimeProperty);
        set => SetValue(MarkTimeProperty, value);
    }

    /// <summary>Shows the players' lanes, their names and the model toggle.</summary>
    public bool ShowPlayers
    {
        get => GetValue(ShowPlayersProperty);
        set => SetValue(ShowPlayersProperty, value);
    }

    /// <summary>Keeps the window on new data and brings the replayer's playhead into view.</summary>
    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);

        // A null new value leaves the window untouched; `Render` then shows only the prompt.
        if (change.Property == DataProperty)
        {
            if (change.NewValue is TennisChartData data)
            {
                // A view that held the whole of the previous data takes in the whole of the new;
                // a narrower one is kept, following the end of the feed while live.
                if (change.OldValue is not TennisChartData before || (_from <= before.From && _to >= before.To))
                {
                    _from = data.From;
                    _to = data.To;
                }
                else if (_live)
                {
                    // Follow the feed, keeping the chosen span.
                    var span = _to - _from;
                    _to = data.To;
                    _from = _to - span;
                    // Clamping is still needed, since a span wider than the new data would
                    // otherwise reach past its start.
                    Clamp(data);
                }
                else
                {
                    // Not live: the window stays put, but it is slid back inside the new data if
                    // the data shrank.
                    Clamp(data);
                }
            }
        }

        // The replayer's cursor: only a cursor outside the window moves the window.
        if (change.Property == MarkTimeProperty)
        {
            if (MarkTime is { } mark && Data is { } current)
            {
                // Example: window 0..2000 and playhead 5000 give span 2000, so the window becomes
                // 4000..6000, centred on the playhead, and then clamped.
                if (mark < _from || mark > _to)
                {
                    // Following stops, so the next data update does not pull the window away from
                    // the playhead.
                    _live = false;
                    var span = _to - _from;
                    _from = mark - span / 2;
                    _to = _from + span;
                    Clamp(current);
                }
            }
        }
    }

    /// <summary>Draws the chart.</summary>
    public override void Render(DrawingContext context)
    {
        var size = Bounds;
        var background = new Rect(size.Size);

        // Paints the full bounds first; the rest is drawn over it.
        context.DrawRectangle(Brushes.Transparent, null, background);

        var textMuted = Resource("SemiColorText2", Brushes.Gray);

        if (Data is not { } chart)
        {
            DrawText(context, "Pick a tennis match", textMuted, new(16, 16));
            return;
        }

        // Layout is recomputed from `Bounds` on every frame, so resizing needs no extra
        // bookkeeping.
        var plot = PricePlot();

        // Below about 10 px in either direction nothing is drawn, not even the header.
        if (plot.Width <= 10 || plot.Height <= 10)
        {
            return;
        }

        // The volume pane under the plot, then the players' lanes when they show.
        var volumes = VolumePane(plot);
        // With the lanes hidden they collapse to zero height at the volume pane's bottom, so the
        // time labels sit right under the volume pane.
        var laneHeight = ShowPlayers ? PlayerRow : 0;
        var laneGap = ShowPlayers ? LaneGap : 0;
        var home = new Rect(plot.Left, volumes.Bottom + laneGap, plot.Width, laneHeight);
        var away = new Rect(plot.Left, home.Bottom, plot.Width, laneHeight);
        var timeBottom = away.Bottom;

        var faint = new Pen(Resource("SemiColorBorder", Brushes.DimGray));
        var strong = new Pen(textMuted, 1.5);

        // The vertical scale fits only the data in the window, so panning or zooming rescales it.
        var (low, high) = PriceRange(chart);

        // Larger probabilities map lower on screen. Example: range 40..60 on a plot at top 36, 236
        // px tall, puts 45 at 36 + 0.25 × 236 = 95. `PriceAt` inverts this mapping.
        double PriceY(double p) => plot.Top + (p - low) / (high - low) * plot.Height;
        double PriceAt(double y) => low + (y - plot.Top) / plot.Height * (high - low);

        // Draw order sets stacking: grid, axis and volume first, then lanes, kick-off, band and
        // orders under the quote lines, with trades and fills on top.
        DrawPriceGrid(context, plot, low, high, PriceY, faint, textMuted);
        DrawTimeAxis(context, plot, timeBottom, textMuted, faint);
        DrawVolume(context, chart.Trades, volumes, faint, textMuted);

        if (ShowPlayers)
        {
            DrawPlayers(context, chart, home, away, plot, strong);
        }

        DrawKickoff(context, chart, plot, timeBottom);
        DrawFairBand(context, chart.Fair, plot, PriceY);
        DrawOrders(context, chart.Orders, plot, PriceY);

        DrawSide(context, chart.Ticks, true, plot, PriceY);
        DrawSide(context, chart.Ticks, false, plot, PriceY);
        DrawFair(context, chart.Fair, plot, PriceY);
        DrawTrades(context, chart.Trades, plot, PriceY);

        // The merged fill marks are built once and used both to draw and to hit-test, so hover
        // matches what is on screen.
        var fills = FillMarks(chart.Fills, plot, PriceY);
        DrawFills(context, fills);

        // Header, names and playhead come after the series so they are never covered by them.
        DrawHeader(context, chart, textMuted);

        if (ShowPlayers)
        {
            DrawNames(context, chart, home, away);
        }

        DrawMark(context, plot, timeBottom);

        if (_pointer is { } pointer)
        {
            // Hover only reacts when the pointer is within the plot's horizontal span, which also
            // covers the volume pane and the lanes.
            if (pointer.X >= plot.Left && pointer.X <= plot.Right)
            {
                DrawPriceCursor(context, pointer, plot, PriceAt(pointer.Y));

                // Over a fill, its tooltip replaces the crosshair and the time readout.
                if (FillAt(fills, pointer) is { } fill)
                {
                    DrawFillTip(context, fill, textMuted);
                    return;
                }

                // The rows rectangle spans both lanes; hovering there opens the score box even
                // when no trade is near.
                DrawCrosshair(context, chart, pointer, plot, timeBottom, textMuted,
                              p => PriceY(p), new(home.TopLeft, away.BottomRight));
            }
        }
    }

    /// <summary>Wheel to zoom, keeping the time under the cursor fixed.</summary>
    /// <param name="e">The event.</param>
    protected override void OnPointerWheelChanged(PointerWheelEventArgs e)
    {
        base.OnPointerWheelChanged(e);

        if (Data is not { } data)
        {
            return;
        }

        var price = PricePlot();

        // Where the cursor sits across the plot, as a fraction of its width.
        var anchor = price.Width > 0
            ? Math.Clamp((e.GetPosition(this).X - price.Left) / price.Width, 0, 1) : 0.5;
        var span = _to - _from;
        // Example: span 60000 zoomed in gives 48000. At anchor 0.25 with `_from` 0, the anchor
        // time 15000 stays put, so the window becomes 3000..51000. The span is capped at the
        // data's length and floored at 2 s.
        var zoomed = Math.Clamp(
            e.Delta.Y > 0 ? span / ZoomStep : span * ZoomStep,
            MinSpanMs, Math.Max(MinSpanMs, data.To - data.From));

        // Any zoom stops following the feed.
        _live = false;

        var anchorTime = _from + anchor * span;
        _from = anchorTime - anchor * zoomed;
        _to = _from + zoomed;
        // If the data is shorter than 2 s, the 2 s span is trimmed by `Clamp` back to exactly the
        // data's range.
        Clamp(data);

        // The window is plain fields, not styled properties, so the repaint must be requested
        // here.
        InvalidateVisual();
        e.Handled = true;
    }

    /// <summary>Toggles the header's buttons, fits the match on a double click, or starts a pan.</summary>
    /// <param name="e">The event.</param>
    protected override void OnPointerPressed(PointerPressedEventArgs e)
    {
        base.OnPointerPressed(e);

        if (Data is not { } data)
        {
            return;
        }

        // The NEXT hit area is live only while the button is drawn, that is, while the players
        // show.
        if (ShowPlayers && NextButton().Contains(e.GetPosition(this)))
        {
            _next = !_next;
            InvalidateVisual();
            e.Handled = true;
            return;
        }

        if (LiveButton().Contains(e.GetPosition(this)))
        {
            _live = !_live;

            // Turning LIVE on jumps the window to the feed's end, keeping its span; turning it off
            // leaves the window where it is.
            if (_live)
            {
                var span = _to - _from;
                _to = data.To;
                _from = _to - span;
                Clamp(data);
            }

            InvalidateVisual();
            e.Handled = true;
            return;
        }

        // A double click fits the whole match and resumes following the feed.
        if (e.ClickCount == 2)
        {
            // The window is set exactly to the data range, so no clamp is needed.
            _from = data.From;
            _to = data.To;
            _live = true;
            InvalidateVisual();
            return;
        }

        // Any other press, including one over the legend, starts a pan from the current window.
        _drag = e.GetPosition(this);
        _dragView = (_from, _to);
    }

    /// <summary>Pans a grabbed window and tracks the pointer for the hover readout.</summary>
    /// <param name="e">The event.</param>
    protected override void OnPointerMoved(PointerEventArgs e)
    {
        base.OnPointerMoved(e);

        // Tracked on every move, even without a drag, for the hover readout.
        _pointer = e.GetPosition(this);

        if (_drag is { } start && Data is { } data)
        {
            // A zero-width plot is skipped, since the offset divides by its width.
            if (PricePlot() is { Width: > 0 })
            {
                // Pans the grabbed window by the offset since its press.
                var offsetPx = e.GetPosition(this).X - start.X;

                // Only beyond the click dead zone, so a click that doesn't move doesn't stop following.
                if (Math.Abs(offsetPx) > DragSlack)
                {
                    _live = false;
                }

                // Example: a 100 px drag on a 600 px plot over a 60000 ms window shifts it by
                // 10000 ms; dragging right shows earlier times.
                var offset = offsetPx / PricePlot().Width * (_dragView.To - _dragView.From);
                _from = _dragView.From - offset;
                _to = _dragView.To - offset;
                Clamp(data);
            }
        }

        // Repaints on every move so the crosshair and tooltips follow the pointer.
        InvalidateVisual();
    }

    /// <summary>Ends a pan.</summary>
    /// <param name="e">The event.</param>
    protected override void OnPointerReleased(PointerReleasedEventArgs e)
    {
        base.OnPointerReleased(e);
        // Only the drag ends; the live flag set during the drag stays off.
        _drag = null;
    }

    /// <summary>Stops the hover readout when the pointer leaves the chart.</summary>
    /// <param name="e">The event.</param>
    protected override void OnPointerExited(PointerEventArgs e)
    {
        base.OnPointerExited(e);
        // Leaving also ends any drag, so re-entering with the button up does not keep panning.
        _pointer = null;
        _drag = null;
        InvalidateVisual();
    }

    // The price plot, under the header and above the volume pane, the lanes and the time axis.
    private Rect PricePlot()
    {
        var lane = Lanes();
        // Top and Legend are taken off as in VolumePane. Both
        // must give the same pane height, or the volume pane drifts off the price plot. With a 400
        // px height and the lanes shown, pane is 302, the volume pane takes floor(60.4) = 60, and
        // the price plot gets 302 − 6 − 60 = 236 px starting at y 36.
        var pane = Math.Max(0, Bounds.Height - Top - Legend - lane - TimeAxis);
        // This is the price plot's height: the pane less the gap and the floored volume share.
        var volume = Math.Max(0, pane - VolumeGap - Math.Floor(pane * VolumeShare));
        // Width loses both margins and is never negative.
        return new(Left, Top + Legend, Math.Max(0, Bounds.Width - Left - Right), volume);
    }

    // The height the players' lanes take, with the gap above them.
    private double Lanes()
    {
        return ShowPlayers ? PlayerRow + LaneGap + PlayerRow : 0.0;
    }

    // The volume pane, a fifth of the panes' height, under the price plot.
    private Rect VolumePane(Rect plot)
    {
        var pane = Math.Max(0, Bounds.Height - Top - Legend - Lanes() - TimeAxis);
        // Uses the same pane formula as `PricePlot`, so the volume pane starts `VolumeGap` below
        // the price plot and fills its share exactly.
        return new(plot.Left, plot.Bottom + VolumeGap, plot.Width, Math.Floor(pane * VolumeShare));
    }

    private double X(double time, Rect plot)
    {
        // Linear map from time to x. Example: window 0..60000 on a plot at left 56, 600 px wide,
        // puts 30000 at 356.
        return plot.Left + (time - _from) / (_to - _from) * plot.Width;
    }

    private double Time(double x, Rect plot)
    {
        // Inverse of `X`, used to read the time under the pointer.
        return _from + (x - plot.Left) / plot.Width * (_to - _from);
    }

    // Slides the window back inside the data.
    private void Clamp(TennisChartData data)
    {
        // Slides the window rather than shrinking it, where the data allows.
        var span = _to - _from;

        if (_from < data.From)
        {
            _from = data.From;
            _to = _from + span;
        }

        if (_to > data.To)
        {
            _to = data.To;
            // If the span is longer than the data, `_from` is pinned to the start and the window
            // shrinks to the data's range.
            _from = Math.Max(data.From, _to - span);
        }
    }

    // The probability axis's bounds over the visible window, padded, within 0..100.
    private (double Low, double High) PriceRange(TennisChartData data)
    {
        // Sentinels: if nothing in the window is included, `low` stays above `high`, which the
        // check below catches.
        var low = double.MaxValue;
        var high = double.MinValue;

        void include(double p)
        {
            low = Math.Min(low, p);
            high = Math.Max(high, p);
        }

        foreach (var tick in data.Ticks)
        {
            if (tick.Time < _from || tick.Time > _to)
            {
                continue;
            }

            if (tick.Back is { } back)
            {
                include(back);
            }

            if (tick.Lay is { } lay)
            {
                include(lay);
            }
        }

        foreach (var f in data.Fair)
        {
            if (f.Time >= _from && f.Time <= _to)
            {
                // Both band edges are included so the model's band fits. A model entry counts only
                // if its own time is inside the window, even though it is drawn on to the next
                // entry.
                include(Math.Min(f.Probability, f.IfOther));
                include(Math.Max(f.Probability, f.IfFavourite));
            }
        }

        foreach (var trade in data.Trades)
        {
            if (trade.Time < _from || trade.Time > _to || trade.Price <= 0)
            {
                continue;
            }

            // Trades are converted from odds to probability, matching how they are plotted.
            include(100.0 / trade.Price);
        }

        // An empty window falls back to the full 0..100 range.
        if (low > high)
        {
            return (0, 100);
        }

        // Pads by 10 % with a 1-point floor. Example: 40..60 becomes 38..62, and a flat 50 becomes
        // 49..51. The result is clipped to 0..100.
        var pad = Math.Max((high - low) * 0.10, 1);
        return (Math.Max(0, low - pad), Math.Min(100, high + pad));
    }

    // The price grid: the odds levels inside the range, thinned to at most eight, labelled on both margins.
    private void DrawPriceGrid(DrawingContext context, Rect plot, double low, double high,
                               Func<double, double> priceY, Pen grid, IBrush text)
    {
        var levels = new List<double>();

        foreach (var odds in OddsLevels)
        {
            // Each level is converted to probability to test it against the range; for example,
            // odds 2 is 50.
            var probability = 100 / odds;

            if (probability >= low && probability <= high)
            {
                levels.Add(odds);
            }
        }

        // Stride for thinning. Example: 17 levels give ceil(17 / 8) = 3, so every third level is
        // drawn, 6 lines in all, starting with the shortest odds.
        var every = Math.Max(1, (int)Math.Ceiling(levels.Count / (double)MaxOddsLabels));

        for (var i = 0; i < levels.Count; i += every)
        {
            var odds = levels[i];
            var y = priceY(100 / odds);
            context.DrawLine(grid, new(plot.Left, y), new(plot.Right, y));

            // Odds under 10 show two decimals, such as "1.50"; larger odds show whole numbers,
            // such as "12".
            var label = odds.ToString(odds < 10 ? "0.00" : "0", CultureInfo.InvariantCulture);
            DrawText(context, label, text, new(plot.Left - 8 - Measure(label).Width, y - 7));
            DrawText(context, label, text, new(plot.Right + 8, y - 7));
        }
    }

    // The time axis: gridlines and UTC labels at the first step that fits.
    private void DrawTimeAxis(DrawingContext context, Rect plot, double bottom, IBrush text, Pen grid)
    {
        // Starts at the widest step, so a window too wide for eight ticks even at 6 hours still
        // uses that step.
        var step = TimeSteps[^1];

        foreach (var candidate in TimeSteps)
        {
            // Example: a 600000 ms window fails at 60000 (10 ticks) and takes 120000, giving 5
            // ticks two minutes apart.
            if ((_to - _from) / candidate <= 8)
            {
                step = candidate;
                break;
            }
        }

        // Seconds are shown only when the step is under a minute.
        var format = step < 60_000 ? "HH:mm:ss" : "HH:mm";

        // Ticks fall on whole multiples of the step counted from the unix epoch, so labels land on
        // round UTC times.
        for (var t = Math.Ceiling(_from / step) * step; t <= _to; t += step)
        {
            var x = X(t, plot);
            context.DrawLine(grid, new(x, plot.Top), new(x, plot.Bottom));

            var label = DateTimeOffset.FromUnixTimeMilliseconds((long)t)
                                      .UtcDateTime.ToString(format, CultureInfo.InvariantCulture);
            DrawText(context, label, text, new(x - Measure(label).Width / 2, bottom + 4));
        }
    }

    // One side's quote as a step line: each value holds until the next tick, then steps to it.
    private void DrawSide(DrawingContext context, IReadOnlyList<TennisTick> ticks, bool back,
                          Rect plot, Func<double, double> priceY)
    {
        var pen = new Pen(back ? BackBrush : LayBrush, 1.5);
        // `previous` is null while this side has no quote, so gaps in the quote break the line.
        double? previous = null;
        var since = 0.0;

        foreach (var tick in ticks)
        {
            var value = back ? tick.Back : tick.Lay;

            // The loop stops at the first tick after the window's end; any ticks after it are
            // never read.
            if (tick.Time > _to)
            {
                break;
            }

            // Ticks before the window only carry their value forward into the first visible
            // segment.
            if (previous is { } p && tick.Time >= _from)
            {
                // A segment that began before the window is cut at its left edge.
                var left = X(Math.Max(since, _from), plot);
                var right = X(tick.Time, plot);
                context.DrawLine(pen, new(left, priceY(p)), new(right, priceY(p)));

                // A vertical step is drawn only into a real value; when the quote disappears, the
                // line just ends.
                if (value is { } v)
                {
                    context.DrawLine(pen, new(right, priceY(p)), new(right, priceY(v)));
                }
            }

            previous = value;
            since = tick.Time;
        }

        // The last value runs on to the plot's right edge.
        if (previous is { } last && since <= _to)
        {
            context.DrawLine(pen, new(X(Math.Max(since, _from), plot), priceY(last)), new(plot.Right, priceY(last)));
        }
    }

    // The model's band: from its price to its price if either player wins the next point.
    private void DrawFairBand(DrawingContext context, IReadOnlyList<TennisFair> fair, Rect plot, Func<double, double> priceY)
    {
        if (!_next)
        {
            return;
        }

        for (var i = 0; i < fair.Count; i++)
        {
            var from = fair[i].Time;
            // The last model entry lasts until the window's end.
            var to = i + 1 < fair.Count ? fair[i + 1].Time : _to;

            if (to < _from || from > _to)
            {
                continue;
            }

            var left = X(Math.Max(from, _from), plot);
            var right = X(Math.Min(to, _to), plot);
            // Clipped to the window; the width is never negative.
            var width = Math.Max(0, right - left);
            var mid = priceY(fair[i].Probability);
            var fav = priceY(fair[i].IfFavourite);
            var other = priceY(fair[i].IfOther);

            // `Min` and `Abs` keep the rectangles valid whichever way the band edges lie relative
            // to the price.
            context.DrawRectangle(UpBrush, null, new(left, Math.Min(fav, mid), width, Math.Abs(mid - fav)));
            context.DrawRectangle(DownBrush, null, new(left, Math.Min(other, mid), width, Math.Abs(other - mid)));
        }
    }

    // The model's price as a step line.
    private void DrawFair(DrawingContext context, IReadOnlyList<TennisFair> fair, Rect plot, Func<double, double> priceY)
    {
        if (fair.Count == 0)
        {
            return;
        }

        var pen = new Pen(FairBrush, 1);

        for (var i = 0; i < fair.Count; i++)
        {
            var from = fair[i].Time;
            var to = i + 1 < fair.Count ? fair[i + 1].Time : _to;

            if (to < _from || from > _to)
            {
                continue;
            }

            var left = X(Math.Max(from, _from), plot);
            var right = X(Math.Min(to, _to), plot);
            var y = priceY(fair[i].Probability);
            context.DrawLine(pen, new(left, y), new(right, y));

            // The joining vertical is drawn only when the next entry exists and its time falls
            // inside the window.
            if (i + 1 < fair.Count && to <= _to)
            {
                context.DrawLine(pen, new(right, y), new(right, priceY(fair[i + 1].Probability)));
            }
        }
    }

    // The executed trades, as dots sized by their stake.
    private void DrawTrades(DrawingContext context, IReadOnlyList<TennisChartTrade> trades, Rect plot, Func<double, double> priceY)
    {
        foreach (var trade in trades)
        {
            if (trade.Time < _from || trade.Time > _to || trade.Price <= 0)
            {
                continue;
            }

            var radius = TradeRadius(trade);
            var brush = trade.IsBack ? BackTradeBrush : LayTradeBrush;
            // Trades are plotted at the probability for their odds, on the same scale as the
            // quotes.
            context.DrawEllipse(brush, null, new(X(trade.Time, plot), priceY(100.0 / trade.Price)), radius, radius);
        }
    }

    // The visible fills, in time order, with fills of the same side that would overlap merged into one mark.
    private List<TennisChartFillMark> FillMarks(IReadOnlyList<TennisChartFill>? fills, Rect plot, Func<double, double> priceY)
    {
        var marks = new List<TennisChartFillMark>();

        // A null list gives no marks, so the hit test and the drawing simply find nothing.
        if (fills is null)
        {
            return marks;
        }

        // Sorted by time, so merging is greedy from earliest to latest. Each mark keeps the
        // position of its first fill.
        foreach (var fill in fills.OrderBy(f => f.Time))
        {
            if (fill.Time < _from || fill.Time > _to || fill.Price <= 0)
            {
                continue;
            }

            var x = X(fill.Time, plot);
            var tip = priceY(100.0 / fill.Price);
            var merged = false;

            foreach (var mark in marks)
            {
                // Example: two backs at x 100 and 110 (within 14.4 px) with tips 8 px apart
                // (within 13) merge into one mark. A back and a lay never merge.
                if (mark.IsBack == fill.IsBack && Math.Abs(mark.X - x) < FillHalf * 2 && Math.Abs(mark.Tip - tip) < FillHeight)
                {
                    mark.Fills.Add(fill);
                    merged = true;
                    break;
                }
            }

            if (!merged)
            {
                // A new mark starts a fresh list holding just this fill, which later fills may
                // join.
                marks.Add(new TennisChartFillMark(x, tip, fill.IsBack, [fill]));
            }
        }

        return marks;
    }

    // The fills as triangles pointing at their price — down for backs, up for lays — with a count when merged.
    private void DrawFills(DrawingContext context, List<TennisChartFillMark> marks)
    {
        foreach (var mark in marks)
        {
            // +1 puts a back's triangle below its price and −1 puts a lay's above, with the apex
            // always on the price.
            var sign = mark.IsBack ? 1.0 : -1.0;
            // Example: a back with its tip at y 100 has its base at 113 and its inner triangle
            // from 102.2 to 111.2. A lay mirrors this, upward.
            var baseY = mark.Tip + sign * FillHeight;
            context.DrawGeometry(FillEdgeBrush, null, Triangle(mark.X, mark.Tip, baseY, FillHalf));

            var innerTip = mark.Tip + sign * FillInset;
            var innerBase = innerTip + sign * FillInnerHeight;
            context.DrawGeometry(mark.IsBack ? FillBackBrush : FillLayBrush, null,
                                 Triangle(mark.X, innerTip, innerBase, FillInnerHalf));

            // Single fills show no count; merged marks show how many fills they hold, to the
            // right.
            if (mark.Fills.Count > 1)
            {
                var text = Format(mark.Fills.Count.ToString(CultureInfo.InvariantCulture), mark.IsBack ? BackLabelBrush : LayLabelBrush, FontWeight.Bold);
                // The count is vertically centred on the triangle's upper edge, whichever way it
                // points.
                var textTop = Math.Min(mark.Tip, baseY) - text.Height / 2;
                context.DrawText(text, new(mark.X + FillHalf + FillCountGap, textTop));
            }
        }
    }

    private static StreamGeometry Triangle(double x, double tip, double baseY, double half)
    {
        // A closed, filled triangle with its apex at (x, tip) and a base of 2 × half across at
        // `baseY`.
        var geometry = new StreamGeometry();
        using (var context = geometry.Open())
        {
            context.BeginFigure(new(x, tip), true);
            context.LineTo(new(x + half, baseY), true);
            context.LineTo(new(x - half, baseY), true);
            context.EndFigure(true);
        }

        return geometry;
    }

    // The middle of a fill's triangle.
    private static Point FillCenter(TennisChartFillMark mark)
    {
        // The centre sits halfway between apex and base, on the triangle's side of the price.
        var sense = mark.IsBack ? FillHeight / 2 : -FillHeight / 2;
        return new(mark.X, mark.Tip + sense);
    }

    // The fill mark nearest the pointer, within its ring.
    private static TennisChartFillMark? FillAt(List<TennisChartFillMark> marks, Point pointer)
    {
        TennisChartFillMark? nearest = null;
        var best = double.MaxValue;

        foreach (var mark in marks)
        {
            var center = FillCenter(mark);
            var dx = center.X - pointer.X;
            var dy = center.Y - pointer.Y;
            // Squared distances are compared against the squared ring, so no square root is
            // needed; a ring of 10 px allows up to 100.
            var distance = dx * dx + dy * dy;

            // Among marks within the ring, the nearest centre wins; on a tie, the earlier mark
            // wins.
            if (distance <= FillRing * FillRing && distance < best)
            {
                best = distance;
                nearest = mark;
            }
        }

        return nearest;
    }

    // A hovered fill mark: a ring round it and a box listing each of its fills.
    private void DrawFillTip(DrawingContext context, TennisChartFillMark mark, IBrush text)
    {
        var center = FillCenter(mark);
        var ring = mark.IsBack ? FillBackRingBrush : FillLayRingBrush;
        var edge = mark.IsBack ? FillBackRingEdge : FillLayRingEdge;
        context.DrawEllipse(ring, new Pen(edge, 1), center, FillRing, FillRing);

        var brush = Resource("SemiColorText0", Brushes.White);
        var accent = mark.IsBack ? BackLabelBrush : LayLabelBrush;
        var sections = new List<(string Stamp, string Verb, string Stake, string? Fee)>();
        var content = 0.0;
        var rowsCount = 0;

        foreach (var fill in mark.Fills)
        {
            var stamp = DateTimeOffset.FromUnixTimeMilliseconds(fill.Time).UtcDateTime
                                      .ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            // Maker or taker is appended only when the fill knows it.
            var heading = fill.IsMaker is { } maker ? stamp + (maker ? " · Maker" : " · Taker") : stamp;
            var verb = (fill.IsBack ? "Back" : "Lay") + " " + fill.Price.ToString("0.00", CultureInfo.InvariantCulture);
            // Stakes and fees are shown with a dollar sign and two decimals.
            var stake = "  $" + fill.Size.ToString("0.00", CultureInfo.InvariantCulture);
            string? fee = null;

            if (fill.Fee is { } paid)
            {
                fee = "fee $" + paid.ToString("0.00", CultureInfo.InvariantCulture);
            }

            sections.Add((heading, verb, stake, fee));
            content = Math.Max(content, Measure(heading).Width);
            // The verb is measured in bold, as drawn, plus the stake that follows it on the same
            // row.
            content = Math.Max(content, Format(verb, accent, FontWeight.Bold).Width + Measure(stake).Width);

            if (fee is not null)
            {
                content = Math.Max(content, Measure(fee).Width);
            }

            // Each fill takes two rows, or three with a fee.
            rowsCount += fee is null ? 2 : 3;
        }

        // Example: two fills, one with a fee, give 5 rows: 20 + 5 × 18 + 1 × 10 = 120 px.
        var height = 2 * TipPad + rowsCount * TipLine + (sections.Count - 1) * TipRule;
        var width = content + 2 * TipPad;
        var left = center.X + FillRing + FillTipGap;

        // The box opens right of the ring, or left of it when it would pass the control's right
        // edge.
        if (left + width > Bounds.Width)
        {
            left = center.X - FillRing - FillTipGap - width;
        }

        // Placed above the ring, or below it when it would go past the top.
        var top = center.Y - FillRing - height;

        if (top < 0)
        {
            top = center.Y + FillRing;
        }

        var rect = new Rect(left, top, width, height);

        var panel = Resource("WindowDefaultBackground", Brushes.Black);
        var border = Resource("SemiColorBorder", Brushes.DimGray);
        context.DrawRectangle(panel, new Pen(border, 1), rect, 6, 6);

        var y = rect.Top + TipPad;

        for (var index = 0; index < sections.Count; index++)
        {
            if (index > 0)
            {
                // Each separator is drawn halfway through its gap, between one fill's rows and the
                // next.
                y += TipRule / 2;
                context.DrawLine(new Pen(border, 1), new(rect.Left + TipPad, y), new(rect.Right - TipPad, y));
                y += TipRule / 2;
            }

            var (stamp, verb, stake, feeLine) = sections[index];
            DrawText(context, stamp, text, new(rect.Left + TipPad, y));
            y += TipLine;
            var bold = Format(verb, accent, FontWeight.Bold);
            context.DrawText(bold, new(rect.Left + TipPad, y));
            DrawText(context, stake, brush, new(rect.Left + TipPad + bold.Width, y));
            y += TipLine;

            if (feeLine is { } nested)
            {
                DrawText(context, nested, text, new(rect.Left + TipPad, y));
                y += TipLine;
            }
        }
    }

    // The resting orders: a dashed line at each price, the price on both margins and the size mid-plot.
    private void DrawOrders(DrawingContext context, IReadOnlyList<TennisChartOrder>? orders, Rect plot, Func<double, double> priceY)
    {
        if (orders is null)
        {
            return;
        }

        // The theme's panel fill behind each chip.
        var panel = Resource("WindowDefaultBackground", Brushes.Black);

        foreach (var order in orders)
        {
            if (order.Price <= 0)
            {
                continue;
            }

            // Orders are plotted at their odds' probability, and skipped when that lies outside
            // the plot.
            var y = priceY(100.0 / order.Price);

            if (y < plot.Top || y > plot.Bottom)
            {
                continue;
            }

            var fill = order.IsBack ? OrderBackBrush : FillLayBrush;
            var accent = order.IsBack ? BackLabelBrush : LayLabelBrush;

            // A dashed line across the plot at the order's price.
            var dash = new Pen(order.IsBack ? OrderBackLine : OrderLayLine, 1,
                               new DashStyle([4, 4], 0));
            context.DrawLine(dash, new(plot.Left, y), new(plot.Right, y));

            // The price on both margins.
            var label = Format(order.Price.ToString("0.00", CultureInfo.InvariantCulture), accent);
            // Chip width is the label plus 12 px; the text starts 6 px in.
            var width = label.Width + TipGap;

            var right = new Rect(plot.Right + 2, y - OrderChipHeight / 2, width, OrderChipHeight);
            var left = new Rect(plot.Left - width - 2, y - OrderChipHeight / 2, width, OrderChipHeight);

            context.DrawRectangle(panel, new Pen(fill, 1), right, OrderChipCorner, OrderChipCorner);
            context.DrawText(label, new(right.Left + OrderChipPad, y - label.Height / 2));

            context.DrawRectangle(panel, new Pen(fill, 1), left, OrderChipCorner, OrderChipCorner);
            context.DrawText(label, new(left.Left + OrderChipPad, y - label.Height / 2));

            // The size, centred on the line.
            var size = "$" + Compact(order.Size);
            var glyph = Format(size, accent, FontWeight.Bold);
            var block = glyph.Width + TipGap;
            // The size chip is centred across the plot on the order's line.
            var center = plot.Left + (plot.Width - block) / 2;

            context.DrawRectangle(panel, new Pen(fill, 1),
                                  new(center, y - OrderChipHeight / 2, block, OrderChipHeight),
                                  OrderChipCorner, OrderChipCorner);
            context.DrawText(glyph, new(center + OrderChipPad, y - glyph.Height / 2));
        }
    }

    // The traded volume, stacked back and lay per column, with its scale at the right edge.
    private void DrawVolume(DrawingContext context, IReadOnlyList<TennisChartTrade> trades, Rect pane, Pen grid, IBrush text)
    {
        // The volume pane's top rule sits 3 px above the pane, inside the gap under the price
        // plot.
        var baseline = pane.Top - 3;
        context.DrawLine(grid, new(pane.Left, baseline), new(pane.Right, baseline));

        if (pane.Height <= 0 || pane.Width <= 0)
        {
            return;
        }

        // One column per four pixels.
        var columns = (int)Math.Max(1, Math.Floor(pane.Width / VolumeBar));
        var back = new double[columns];
        var lay = new double[columns];

        foreach (var trade in trades)
        {
            if (trade.Time < _from || trade.Time > _to)
            {
                continue;
            }

            // Clamped because a trade exactly at `_to` would map to index `columns`, one past the
            // end.
            var column = (int)Math.Clamp(Math.Floor((X(trade.Time, pane) - pane.Left) / VolumeBar), 0, columns - 1);

            if (trade.IsBack)
            {
                back[column] += trade.Size;
            }
            else
            {
                lay[column] += trade.Size;
            }
        }

        var most = 0.0;

        for (var column = 0; column < columns; column++)
        {
            // The tallest back-plus-lay stack sets the scale, so it fills the pane's height.
            most = Math.Max(most, back[column] + lay[column]);
        }

        // With no volume in the window, no scale or bars are drawn, only the top rule.
        if (most <= 0)
        {
            return;
        }

        foreach (var value in VolumeTicks)
        {
            var cut = pane.Bottom - value * pane.Height;
            context.DrawLine(grid, new(pane.Left, cut), new(pane.Right, cut));
            // Scale labels are compact. Example: a tallest column of 3000 labels the half line
            // "1.5K" and the top "3K".
            DrawText(context, Compact(value * most), text, new(pane.Right + 8, cut - 7));
        }

        for (var column = 0; column < columns; column++)
        {
            var x = pane.Left + column * VolumeBar;
            // Back is drawn from the bottom and lay is stacked on top of it, both scaled by the
            // same tallest column.
            var backHeight = back[column] / most * pane.Height;
            var layHeight = lay[column] / most * pane.Height;

            if (backHeight > 0)
            {
                context.DrawRectangle(BackTradeBrush, null,
                                      new(x, pane.Bottom - backHeight, 3, backHeight));
            }

            if (layHeight > 0)
            {
                context.DrawRectangle(LayTradeBrush, null,
                                      new(x, pane.Bottom - backHeight - layHeight, 3, layHeight));
            }
        }
    }

    // The players' lanes: the games, a line at each new set, and the points won between score updates.
    private void DrawPlayers(DrawingContext context, TennisChartData data,
                             Rect home, Rect away, Rect plot, Pen strong)
    {
        var scores = data.Scores;

        // Game boxes go first so the set lines and point marks draw over them.
        DrawGames(context, data, home, away, plot);

        for (var i = 1; i < scores.Count; i++)
        {
            var after = scores[i];
            var before = scores[i - 1];

            // A change of set or games means the previous game ended at this update.
            if (!IsSameGame(before, after))
            {
                // A set line spans from the plot's top through both lanes, and only when the new
                // set starts in view.
                if (!IsSameSet(before, after) && after.Time >= _from && after.Time <= _to)
                {
                    var x = X(after.Time, plot);
                    context.DrawLine(strong, new(x, plot.Top), new(x, away.Bottom));
                }

                // The game's last point goes to whoever won the game.
                if (HasPoints(before))
                {
                    var homeWon = HomeWonGame(before, after);
                    DrawPoints(context, after.Time, homeWon ? 1 : 0, homeWon ? 0 : 1, home, away, plot);
                }

                continue;
            }

            // Within one game, the points score difference gives the points won since the last
            // update.
            var (homePoints, awayPoints) = PointsWon(before, after);
            DrawPoints(context, after.Time, homePoints, awayPoints, home, away, plot);
        }
    }

    // One box per game, the last running on to the end of the data or the window.
    private void DrawGames(DrawingContext context, TennisChartData data, Rect home, Rect away, Rect plot)
    {
        var scores = data.Scores;
        // Index of the first score in the game now being scanned.
        var gameStart = 0;

        for (var i = 1; i < scores.Count; i++)
        {
            var before = scores[i - 1];
            var after = scores[i];

            if (IsSameGame(before, after))
            {
                continue;
            }

            // The game that started at `gameStart` ends at the time of the update that changed the
            // games, and its winner is read from that change.
            DrawGame(context, scores, gameStart, i, after.Time, HomeWonGame(before, after), home, away, plot);
            gameStart = i;
        }

        if (scores.Count > 0)
        {
            // The last game is open: no winner shading, and it runs to the later of the data's end
            // and the window's end.
            DrawGame(context, scores, gameStart, scores.Count, Math.Max(data.To, _to), null, home, away, plot);
        }
    }

    // A game's box across both lanes: the score it started at, the winner's lane shaded and the server's ball.
    private void DrawGame(DrawingContext context, IReadOnlyList<TennisChartScore> scores, int start, int end,
                          double endTime, bool? homeWon, Rect home, Rect away, Rect plot)
    {
        var from = scores[start].Time;

        // Games wholly outside the window are skipped.
        if (endTime < _from || from > _to)
        {
            return;
        }

        var left = X(Math.Max(from, _from), plot);
        var right = X(Math.Min(endTime, _to), plot);
        // A 1 px gap separates neighbouring boxes, but only at edges that are inside the window,
        // so clipped edges meet the plot border.
        var first = from >= _from ? left + GameGap : left;
        var last = endTime <= _to ? right - GameGap : right;
        var width = Math.Max(0, last - first);

        var cell = new Rect(first, home.Top, width, away.Bottom - home.Top);
        var style = new Pen(Resource("SemiColorBorder", Brushes.DimGray), 1);

        var ballLeft = left + 3;
        var gutter = first;
        // The badge shows the games score going into this game.
        var homeGames = scores[start].HomeGames ?? 0;
        var awayGames = scores[start].AwayGames ?? 0;
        Rect? chip = null;

        // The games score as a badge at the box's start, when the game starts in view and fits one.
        if (from >= _from && homeGames + awayGames > 0)
        {
            var chipWidth = Math.Max(Measure(Num(homeGames)).Width, Measure(Num(awayGames)).Width) + BadgePad * 2;

            // The badge is drawn only if it leaves 4 px spare in the box; it then pushes the ball
            // and the shading to its right.
            if (chipWidth + 4 < width)
            {
                chip = new Rect(first + 1, cell.Top + 1, chipWidth, cell.Height - 2);
                gutter = chip.Value.Right + 1;
                ballLeft = chip.Value.Right + 3;
            }
        }

        if (homeWon is { } won)
        {
            // The winner's lane is shaded from after the badge to the box's end.
            var flag = won ? home : away;
            context.DrawRectangle(Resource("SemiColorFill1", Brushes.DimGray), null,
                                  new(gutter, flag.Top, Math.Max(0, first + width - gutter), flag.Height), GameCorner, GameCorner);
        }

        context.DrawRectangle(null, style, cell, GameCorner, GameCorner);

        if (chip is { } badge)
        {
            context.DrawRectangle(null, style, badge, GameCorner, GameCorner);
            var color = Resource("SemiColorText0", Brushes.White);
            Centered(context, Num(homeGames), color, badge.Left, badge.Width, home.Top + (home.Height - 14) / 2);
            Centered(context, Num(awayGames), color, badge.Left, badge.Width, away.Top + (away.Height - 14) / 2);
        }

        string? serve = null;

        // The server is the first recognised serve value among this game's updates.
        for (var i = start; i < end; i++)
        {
            if (scores[i].Serve == HomeServes || scores[i].Serve == AwayServes)
            {
                serve = scores[i].Serve;
                break;
            }
        }

        // No ball for a game that starts off-screen, or one narrower than 14 px.
        if (serve is null || from < _from || right - left < 14)
        {
            return;
        }

        var row = serve == HomeServes ? home : away;
        context.DrawEllipse(BallBrush, null, new(ballLeft + BallRadius, row.Top + row.Height / 2), BallRadius, BallRadius);
    }

    private static bool HomeWonGame(TennisChartScore ended, TennisChartScore next)
    {
        // A set win resets the games, so the sets are also checked. When neither count rose for
        // home, the away player is taken as the winner.
        return (next.HomeGames ?? 0) > (ended.HomeGames ?? 0) || (next.HomeSets ?? 0) > (ended.HomeSets ?? 0);
    }

    // The points won at a score update: a filled bar in the winner's lane and an outline in the other's.
    private void DrawPoints(DrawingContext context, double time, int homePoints, int awayPoints, Rect home, Rect away, Rect plot)
    {
        // Nothing is drawn for a zero-point update, or one outside the window.
        if (homePoints + awayPoints == 0 || time < _from || time > _to)
        {
            return;
        }

        // Marks end just left of the update's time and stack leftward. Example: 2 home and 1 away
        // give bars at `mark`, `mark` − 4 and `mark` − 8, the first two filled in the home lane.
        var mark = X(time, plot) - PointWidth - 1;
        var color = Resource("SemiColorText2", Brushes.Gray);
        var faint = new Pen(color, 1);

        for (var point = 0; point < homePoints + awayPoints; point++)
        {
            var homeTurn = point < homePoints;
            var possessing = homeTurn ? home : away;
            var missing = homeTurn ? away : home;
            var x = mark - point * PointStep;

            context.DrawRectangle(PointBrush, null,
                                  new(x, possessing.Top + (possessing.Height - PointHeight) / 2, PointWidth, PointHeight));
            context.DrawRectangle(null, faint,
                                  new(x, missing.Top + (missing.Height - PointHeight) / 2, PointWidth, PointHeight));
        }
    }

    // The points each side won between two scores of the same game, losing an advantage counting as a point to the other.
    private static (int Home, int Away) PointsWon(TennisChartScore before, TennisChartScore after)
    {
        // A tiebreak is assumed when the new score is 6–6 in games; its points are then plain
        // integers.
        var tiebreak = after.HomeGames == 6 && after.AwayGames == 6;

        // Any score that cannot be read, including an empty one, makes the whole update count as
        // no points.
        if (Rank(before.HomePoints, tiebreak) is not { } homeBefore
            || Rank(before.AwayPoints, tiebreak) is not { } awayBefore
            || Rank(after.HomePoints, tiebreak) is not { } homeAfter
            || Rank(after.AwayPoints, tiebreak) is not { } awayAfter)
        {
            return (0, 0);
        }

        // Falls are counted as well as rises. Example: 40–AD (3, 4) to 40–40 (3, 3) gives home 1
        // and away 0; 30–15 to 40–15 gives home 1.
        var home = Math.Max(homeAfter - homeBefore, 0) + Math.Max(awayBefore - awayAfter, 0);
        var away = Math.Max(awayAfter - awayBefore, 0) + Math.Max(homeBefore - homeAfter, 0);
        return (home, away);
    }

    // A points score as a count: tiebreak points as they are, otherwise 0, 15, 30, 40 and advantage.
    private static int? Rank(string points, bool tiebreak)
    {
        if (tiebreak)
        {
            // Tiebreak points are parsed as invariant integers; anything else gives null.
            return int.TryParse(points, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : null;
        }

        // Case-insensitive, so "ad" and "a" both read as an advantage, as does "50".
        return points.ToUpperInvariant() switch
        {
            "0" => 0,
            "15" => 1,
            "30" => 2,
            "40" => 3,
            "AD" or "50" or "A" => Advantage,
            _ => null,
        };
    }

    private static bool HasPoints(TennisChartScore score)
    {
        // True when either side shows any points text.
        return score.HomePoints.Length > 0 || score.AwayPoints.Length > 0;
    }

    private static bool IsSameSet(TennisChartScore one, TennisChartScore other)
    {
        // The same set means the set number and both sets counts match; `IsSameGame` also requires
        // both games counts to match.
        return one.Set == other.Set && one.HomeSets == other.HomeSets && one.AwaySets == other.AwaySets;
    }

    private static bool IsSameGame(TennisChartScore one, TennisChartScore other)
    {
        return IsSameSet(one, other) && one.HomeGames == other.HomeGames && one.AwayGames == other.AwayGames;
    }

    // A dashed line at the kick-off, labelled.
    private void DrawKickoff(DrawingContext context, TennisChartData data, Rect plot, double bottom)
    {
        if (data.Kickoff is not { } kickoff || kickoff < _from || kickoff > _to)
        {
            return;
        }

        var x = X(kickoff, plot);
        // The dashed line runs from the plot's top through the lanes to the time axis.
        var pen = new Pen(KickoffBrush, 1, new DashStyle([4, 3], 0));
        context.DrawLine(pen, new(x, plot.Top), new(x, bottom));
        DrawText(context, "KO", KickoffBrush, new(x + 4, plot.Top + 2));
    }

    // The header: its rule, the LIVE and NEXT toggles, and the legend laid out from the right.
    private void DrawHeader(DrawingContext context, TennisChartData data, IBrush text)
    {
        var rule = new Pen(Resource("SemiColorBorder", Brushes.DimGray), 1);
        // A full-width rule under the header band.
        context.DrawLine(rule, new(0, Legend), new(Bounds.Width, Legend));

        DrawLiveButton(context, text);

        if (ShowPlayers)
        {
            DrawNextButton(context, text);
        }

        // y 11 matches the toggles' top, so the legend lines up with them.
        var y = 11.0;
        var right = Bounds.Width - HeaderPad;

        // Entries are laid out from the right edge leftward, so BACK ends up leftmost and serve
        // rightmost.
        if (ShowPlayers)
        {
            right = LegendEntry(context, right, y, "serve", text, LegendKind.Serve);
            right = LegendEntry(context, right, y, "point won", text, LegendKind.Point);
        }

        right = LegendEntry(context, right, y, "trade lay", text, LegendKind.TradeLay);
        right = LegendEntry(context, right, y, "trade back", text, LegendKind.TradeBack);

        if (ShowPlayers)
        {
            right = LegendEntry(context, right, y, "model", text, LegendKind.Fair);
        }

        right = LegendEntry(context, right, y, "LAY", text, LegendKind.Lay);
        LegendEntry(context, right, y, "BACK", text, LegendKind.Back);
    }

    private Rect LiveButton()
    {
        // The same rectangle is used to draw the toggle and to hit-test it: a 14 px icon, a 6 px
        // gap and the label's width.
        return new(HeaderPad, 11, LiveSize + LiveGap + Measure(LiveLabel).Width, LiveSize);
    }

    private Rect NextButton()
    {
        var live = LiveButton();
        // Placed 18 px after LIVE on the same row.
        return new(live.Right + ButtonGap, live.Top, LiveSize + LiveGap + Measure(NextLabel).Width, LiveSize);
    }

    // The NEXT toggle: a band icon, lit while the model's band shows.
    private void DrawNextButton(DrawingContext context, IBrush text)
    {
        var button = NextButton();
        var icon = new Rect(button.Left, button.Top, LiveSize, LiveSize);
        // The icon and label use the model's colour while the band shows, and the muted text
        // colour otherwise.
        var brush = _next ? FairBrush : text;
        var pen = new Pen(brush, 1.2);
        context.DrawLine(pen, new(icon.Left + 1, icon.Top + 3), new(icon.Right - 1, icon.Top + 3));
        context.DrawLine(pen, new(icon.Left + 1, icon.Bottom - 3), new(icon.Right - 1, icon.Bottom - 3));
        context.DrawLine(new Pen(brush, 1.5, new DashStyle([2, 1], 0)),
                         new(icon.Left + 1, icon.Top + icon.Height / 2), new(icon.Right - 1, icon.Top + icon.Height / 2));
        DrawText(context, NextLabel, brush, new(icon.Right + LiveGap, icon.Top));
    }

    // The LIVE toggle: an arrow to an end bar, lit while following the feed.
    private void DrawLiveButton(DrawingContext context, IBrush text)
    {
        var button = LiveButton();
        var icon = new Rect(button.Left, button.Top, LiveSize, LiveSize);
        // Lit while following the feed, and muted otherwise.
        var brush = _live ? PointBrush : text;
        var pen = new Pen(brush, 1.5);
        var middle = icon.Top + icon.Height / 2;
        var end = icon.Right - 1;
        context.DrawLine(pen, new(icon.Left + 1, middle), new(end - 3, middle));
        context.DrawLine(pen, new(end - 7, middle - 4), new(end - 3, middle));
        context.DrawLine(pen, new(end - 7, middle + 4), new(end - 3, middle));
        context.DrawLine(pen, new(end, icon.Top + 2), new(end, icon.Bottom - 2));
        DrawText(context, LiveLabel, brush, new(icon.Right + LiveGap, icon.Top));
    }

    // One legend entry ending at the given right edge; returns the right edge for the next.
    private double LegendEntry(DrawingContext context, double right, double y, string label, IBrush text, LegendKind kind)
    {
        var width = Measure(label).Width;
        var textLeft = right - width;
        DrawText(context, label, text, new(textLeft, y));

        // The mark sits 4 px left of the label and is 14 px wide.
        var markLeft = textLeft - 4 - LegendMark;
        // 7 px below the text's top, roughly its middle for the 11 pt font.
        var middle = y + 7;

        switch (kind)
        {
            case LegendKind.Back:
                context.DrawLine(new Pen(BackBrush, 1.5), new(markLeft, middle), new(markLeft + LegendMark, middle));
                break;
            case LegendKind.Fair:
                context.DrawLine(new Pen(FairBrush, 1.5), new(markLeft, middle), new(markLeft + LegendMark, middle));
                break;
            case LegendKind.Lay:
                context.DrawLine(new Pen(LayBrush, 1.5), new(markLeft, middle), new(markLeft + LegendMark, middle));
                break;
            case LegendKind.Point:
                context.DrawRectangle(PointBrush, null,
                                      new(markLeft + LegendMark / 2 - PointWidth / 2, middle - PointHeight / 2, PointWidth, PointHeight));
                break;
            case LegendKind.TradeBack:
                context.DrawEllipse(BackTradeBrush, null, new(markLeft + LegendMark / 2, middle), BallRadius, BallRadius);
                break;
            case LegendKind.TradeLay:
                context.DrawEllipse(LayTradeBrush, null, new(markLeft + LegendMark / 2, middle), BallRadius, BallRadius);
                break;
            case LegendKind.Serve:
                context.DrawEllipse(BallBrush, null, new(markLeft + LegendMark / 2, middle), BallRadius, BallRadius);
                break;
        }

        // The next entry ends 14 px left of this one's mark.
        return markLeft - LegendGap;
    }

    // The players' surnames in the left margin, the favourite starred.
    private void DrawNames(DrawingContext context, TennisChartData data, Rect home, Rect away)
    {
        var brush = Resource("SemiColorText0", Brushes.White);
        // The favourite is matched by surname, case-insensitively, so two players with the same
        // surname would both be starred.
        var favourite = Surname(data.Favourite);
        DrawName(context, data.HomeName, home, brush, favourite);
        DrawName(context, data.AwayName, away, brush, favourite);
    }

    private static void DrawName(DrawingContext context, string? name, Rect row, IBrush brush, string favourite)
    {
        var surname = Surname(name);

        // A name with no surname draws nothing, not even the star.
        if (surname.Length == 0)
        {
            return;
        }

        var y = row.Top + (row.Height - 14) / 2;
        var x = 4.0;

        // Room for the star is reserved on both rows whenever a favourite is known, so the two
        // names stay aligned.
        if (favourite.Length > 0)
        {
            if (string.Equals(surname, favourite, StringComparison.OrdinalIgnoreCase))
            {
                DrawText(context, FavouriteMark, KickoffBrush, new(x, y));
            }

            x += Measure(FavouriteMark).Width + 2;
        }

        // Trimmed to fit the margin.
        var room = 50 - x;

        // Trimmed one character at a time, keeping at least one, until it fits.
        while (surname.Length > 1 && Measure(surname).Width > room)
        {
            surname = surname[..^1];
        }

        DrawText(context, surname, brush, new(x, y));
    }

    private static string Surname(string? name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return string.Empty;
        }

        // The last space-separated word counts as the surname; names that are null or only spaces
        // give an empty string.
        var parts = name.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return parts[^1];
    }

    // The replayer's playhead.
    private void DrawMark(DrawingContext context, Rect plot, double bottom)
    {
        if (MarkTime is not { } mark || mark < _from || mark > _to)
        {
            return;
        }

        var x = X(mark, plot);
        // Runs from the plot's top through the volume pane and lanes to the time axis.
        context.DrawLine(new Pen(MarkBrush, 1.5), new(x, plot.Top), new(x, bottom));
    }

    private static double TradeRadius(TennisChartTrade trade)
    {
        // Radius grows with the log of the stake. Example: size 0 gives 1.5, raised to 2; size 99
        // gives 3.5; size 1000000 gives about 7.5, capped at 7.
        return Math.Clamp(1.5 + Math.Log10(1 + trade.Size), 2, 7);
    }

    // The trade nearest the pointer, within a few pixels of its dot.
    private TennisChartTrade? TradeAt(TennisChartData data, Point pointer, Rect plot, Func<double, double> priceY)
    {
        TennisChartTrade? nearest = null;
        var best = double.MaxValue;

        foreach (var trade in data.Trades)
        {
            if (trade.Time < _from || trade.Time > _to || trade.Price <= 0)
            {
                continue;
            }

            var dx = X(trade.Time, plot) - pointer.X;
            var dy = priceY(100.0 / trade.Price) - pointer.Y;
            var distance = dx * dx + dy * dy;
            // The hit reach is the dot's radius plus 3 px, so a size-99 trade reacts within 6.5
            // px.
            var reach = TradeRadius(trade) + TradeHit;

            if (distance <= reach * reach && distance < best)
            {
                best = distance;
                nearest = trade;
            }
        }

        return nearest;
    }

    // A dashed line at the pointer's height, with its odds on both margins.
    private void DrawPriceCursor(DrawingContext context, Point pointer, Rect plot, double probability)
    {
        // Shown only while the pointer is over the price plot itself, not the volume pane or the
        // lanes.
        if (pointer.Y < plot.Top || pointer.Y > plot.Bottom || probability <= 0)
        {
            return;
        }

        var muted = Resource("SemiColorText2", Brushes.Gray);
        context.DrawLine(new Pen(muted, 1, new DashStyle([2, 2], 0)), new(plot.Left, pointer.Y), new(plot.Right, pointer.Y));

        // The probability under the pointer is shown as odds; for example, 40 reads "2.50".
        var label = (100 / probability).ToString("0.00", CultureInfo.InvariantCulture);
        var width = Measure(label).Width + 8;
        var fill = Resource("SemiColorFill2", Brushes.DimGray);
        var ink = Resource("SemiColorText0", Brushes.White);
        var left = new Rect(plot.Left - width - 2, pointer.Y - 9, width, 18);
        var right = new Rect(plot.Right + 2, pointer.Y - 9, width, 18);
        context.DrawRectangle(fill, null, left, 3, 3);
        context.DrawRectangle(fill, null, right, 3, 3);
        DrawText(context, label, ink, new(left.Left + 4, left.Top + 1));
        DrawText(context, label, ink, new(right.Left + 4, right.Top + 1));
    }

    // A dashed line at the pointer's time and, over a trade or the lanes, a box with the time, the set,
    // the server, the score by set, the quotes and the trade.
    private void DrawCrosshair(DrawingContext context, TennisChartData data, Point pointer, Rect plot, double bottom,
                               IBrush text, Func<double, double> priceY, Rect rows)
    {
        var time = Time(pointer.X, plot);
        context.DrawLine(new Pen(text, 1, new DashStyle([2, 2], 0)), new(pointer.X, plot.Top), new(pointer.X, bottom));

        var trade = TradeAt(data, pointer, plot, priceY);
        var overRows = pointer.Y >= rows.Top && pointer.Y <= rows.Bottom;

        // With neither a trade nor the lanes under the pointer, only the vertical line is drawn.
        if (trade is null && !overRows)
        {
            return;
        }

        if (trade is { } hit)
        {
            // Over a trade, the readout snaps to the trade's time instead of the pointer's.
            time = hit.Time;
        }

        TennisTick? tick = null;

        // Finds the last tick at or before the readout time; the scan stops at the first later
        // tick.
        foreach (var candidate in data.Ticks)
        {
            if (candidate.Time > time)
            {
                break;
            }

            tick = candidate;
        }

        TennisChartScore? score = null;
        var sets = new List<(int Home, int Away)>();

        for (var i = 0; i < data.Scores.Count; i++)
        {
            var current = data.Scores[i];

            if (current.Time > time)
            {
                break;
            }

            // Each set boundary seen so far adds the finished set's games, including the game that
            // won it.
            if (i > 0 && !IsSameSet(data.Scores[i - 1], current))
            {
                sets.Add(SetGames(data.Scores[i - 1], current));
            }

            score = current;
        }

        var ink = Resource("SemiColorText0", Brushes.White);
        var title = DateTimeOffset.FromUnixTimeMilliseconds((long)time).UtcDateTime
                                  .ToString("HH:mm:ss", CultureInfo.InvariantCulture);

        if (score is { } now)
        {
            // Uses the score's own set number, or else counts finished sets plus one.
            title += " · SET " + Num(now.Set ?? sets.Count + 1);
            var server = now.Serve == HomeServes ? Surname(data.HomeName)
                       : now.Serve == AwayServes ? Surname(data.AwayName)
                       : string.Empty;

            if (server.Length > 0)
            {
                title += " · " + server + " serves";
            }
        }

        title = title.ToUpperInvariant();

        var tradeLine = string.Empty;

        if (trade is { } traded)
        {
            var verb = traded.IsBack ? "Back" : "Lay";
            tradeLine = $"{verb} {traded.Price.ToString("0.00", CultureInfo.InvariantCulture)} × {traded.Size.ToString("0.##", CultureInfo.InvariantCulture)}";
        }

        // One column per finished set, plus the current set's games.
        var columns = score is null ? 0 : sets.Count + 1;
        var names = Math.Max(Measure(Surname(data.HomeName)).Width, Measure(Surname(data.AwayName)).Width);
        var table = TipBall + names + TipGap + columns * TipColumn + TipGap + TipPoints;
        var back = Odds(tick?.Back);
        var lay = Odds(tick?.Lay);
        var quotes = Measure(back + " / " + lay).Width;
        var width = Math.Max(Math.Max(Math.Max(Measure(title).Width, table), quotes), Measure(tradeLine).Width) + 2 * TipPad;
        var scoreRows = score is null ? 0 : 3;
        // 28 px for the title and padding, plus a row for a trade, three rows for the score table
        // and 28 px for the quote line with its rule.
        var height = 28 + (trade is null ? 0 : TipLine) + scoreRows * TipLine + (tick is null ? 0 : 28) + TipPad;
        // The box flips left of or above the pointer when it would pass the right or bottom edge;
        // its top is kept at 0 or below.
        var left = pointer.X + TipOffset + width > Bounds.Width ? pointer.X - width - TipOffset : pointer.X + TipOffset;
        var top = pointer.Y + TipOffset + height > Bounds.Height ? pointer.Y - height - TipOffset : pointer.Y + TipOffset;
        var rect = new Rect(left, Math.Max(0, top), width, height);

        context.DrawRectangle(Resource("WindowDefaultBackground", Brushes.Black),
                              new Pen(Resource("SemiColorBorder", Brushes.DimGray), 1), rect, 6, 6);

        var y = rect.Top + TipPad;
        DrawText(context, title, text, new(rect.Left + TipPad, y));
        y += TipLine;

        if (score is { } shown)
        {
            var nameLeft = rect.Left + TipPad + TipBall;
            var setsLeft = nameLeft + names + TipGap;
            var pointsLeft = rect.Right - TipPad - TipPoints;

            for (var column = 0; column < columns; column++)
            {
                Centered(context, $"S{column + 1}", text, setsLeft + column * TipColumn, TipColumn, y);
            }

            Centered(context, "PTS", text, pointsLeft, TipPoints, y);
            y += TipLine;

            for (var row = 0; row < 2; row++)
            {
                var isHome = row == 0;

                if (shown.Serve == (isHome ? HomeServes : AwayServes))
                {
                    context.DrawEllipse(BallBrush, null, new(rect.Left + TipPad + BallRadius, y + 8), BallRadius, BallRadius);
                }

                DrawText(context, Surname(isHome ? data.HomeName : data.AwayName), ink, new(nameLeft, y));

                for (var column = 0; column < columns; column++)
                {
                    // Finished sets show their final games, and the last column shows the current
                    // games.
                    var games = column < sets.Count
                        ? (isHome ? sets[column].Home : sets[column].Away)
                        : (isHome ? shown.HomeGames ?? 0 : shown.AwayGames ?? 0);
                    Centered(context, games.ToString(CultureInfo.InvariantCulture), ink, setsLeft + column * TipColumn, TipColumn, y);
                }

                var points = isHome ? shown.HomePoints : shown.AwayPoints;
                context.DrawRectangle(Resource("SemiColorFill1", Brushes.DimGray), null, new(pointsLeft, y, TipPoints, 16), 3, 3);
                // An empty points score shows a dash.
                Centered(context, points.Length > 0 ? points : "—", ink, pointsLeft, TipPoints, y);
                y += TipLine;
            }
        }

        if (tick is not null)
        {
            y += TipRule / 2;
            context.DrawLine(new Pen(Resource("SemiColorBorder", Brushes.DimGray), 1),
                             new(rect.Left + TipPad, y), new(rect.Right - TipPad, y));
            y += TipRule / 2;

            var layWidth = Measure(lay).Width;
            var slash = " / ";
            var slashWidth = Measure(slash).Width;
            var layLeft = rect.Right - TipPad - layWidth;
            DrawText(context, lay, LayBrush, new(layLeft, y));
            DrawText(context, slash, text, new(layLeft - slashWidth, y));
            DrawText(context, back, BackBrush, new(layLeft - slashWidth - Measure(back).Width, y));
            y += TipLine;
        }

        if (trade is { } shownTrade)
        {
            DrawText(context, tradeLine, shownTrade.IsBack ? BackTradeBrush : LayTradeBrush, new(rect.Left + TipPad, y));
        }
    }

    private static void Centered(DrawingContext context, string label, IBrush brush, double left, double width, double y)
    {
        DrawText(context, label, brush, new(left + (width - Measure(label).Width) / 2, y));
    }

    // A finished set's games, counting the game that won it.
    private static (int Home, int Away) SetGames(TennisChartScore ended, TennisChartScore next)
    {
        var home = ended.HomeGames ?? 0;
        var away = ended.AwayGames ?? 0;

        // Example: ended at 5–4 with the home sets rising gives 6–4. With no sets change, the
        // games are returned as they were.
        if ((next.HomeSets ?? 0) > (ended.HomeSets ?? 0))
        {
            home++;
        }
        else if ((next.AwaySets ?? 0) > (ended.AwaySets ?? 0))
        {
            away++;
        }

        return (home, away);
    }

    private static string Odds(double? probability)
    {
        // A missing or non-positive probability shows a dash instead of odds.
        if (probability is not { } p || p <= 0)
        {
            return "—";
        }

        return (100 / p).ToString("0.00", CultureInfo.InvariantCulture);
    }

    private static string Compact(double value)
    {
        // Examples: 2400000 gives "2.4M", 1500 gives "1.5K" and 950 gives "950".
        if (value >= 1_000_000)
        {
            return (value / 1_000_000).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        }

        if (value >= 1_000)
        {
            return (value / 1_000).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        }

        return value.ToString("0", CultureInfo.InvariantCulture);
    }

    private static string Num(int? value)
    {
        // A null value shows as "0".
        return value?.ToString(CultureInfo.InvariantCulture) ?? "0";
    }

    private static void DrawText(DrawingContext context, string text, IBrush brush, Point origin)
    {
        context.DrawText(Format(text, brush), origin);
    }

    private static Size Measure(string text)
    {
        // The brush does not affect size; it is needed only to build the formatted text.
        var formatted = Format(text, Brushes.White);
        return new(formatted.Width, formatted.Height);
    }

    private static FormattedText Format(string text, IBrush brush)
    {
        // Every text uses the invariant culture, the default typeface and the 11 pt size, so
        // measurements match what is drawn.
        return new(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, Typeface.Default, FontSize, brush);
    }

    private static FormattedText Format(string text, IBrush brush, FontWeight weight)
    {
        return new(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                   new Typeface(FontFamily.Default, FontStyle.Normal, weight, FontStretch.Normal), FontSize, brush);
    }

    // A brush from the current theme, or the fallback.
    private IBrush Resource(string key, IBrush fallback)
    {
        // Looked up for the control's current theme variant; a missing key or a non-brush value
        // falls back.
        if (this.TryFindResource(key, ActualThemeVariant, out var value) && value is IBrush brush)
        {
            return brush;
        }

        return fallback;
    }

    // The mark a legend entry draws beside its label.
    private enum LegendKind { Back, Lay, Fair, TradeBack, TradeLay, Point, Serve }
}
