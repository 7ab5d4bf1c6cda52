using Avalonia;
using Avalonia.Controls;
using Avalonia.Platform;

namespace GalmeLia.App.Windows;

/// Places and sizes a child window relative to the main window in physical
/// pixels, so a non-primary monitor (scaling != 1.0) lays out identically. All
/// Avalonia geometry (bounds, size) is in device-independent units;
/// every screen/monitor value and window position is in physical pixels, hence the Scaling factor.
public sealed class WindowPlacement
{
    /// <summary>
    /// Converted to physical pixels with the screen's Scaling, e.g. 28 DIPs at 1.5 is 42 px.
    /// </summary>
    private const double CascadeStep = 28; // DIPs per used slot
    private const double FillLeastWidth = 900; // fill only if at least this wide

    /// Sets the window height (DIPs) to the main window's rendered height,
    /// capped to the main window's screen working-area height and never below
    /// the window's MinHeight. Size-only; the position is left unchanged.
    public void MatchMainHeight(Window window, Window main)
    {
        var screen = ScreenOf(main);
        if (screen == null) return;

        // Screen metrics are physical pixels; Avalonia geometry is DIPs
        // (logical), so the screen height must be converted to DIPs to be
        // comparable. At scaling 1.0 this is a no-op.
        var workHeight = screen.WorkingArea.Height / screen.Scaling;
        var actualHeight = main.Bounds.Height;
        // Bounds can be NaN or zero before the main window's first layout, so nothing is changed
        // then.
        if (double.IsNaN(actualHeight) || actualHeight <= 0 || workHeight <= 0) return;

        // Match the main window's rendered height, capped to the screen's
        // working area (in DIPs), with the window's MinHeight as the floor.
        double effectiveMin = 0;
        if (!double.IsNaN(window.MinHeight))
            effectiveMin = window.MinHeight;

        // MinHeight is applied last, so it wins even when it exceeds the working-area height.
        window.Height = System.Math.Max(effectiveMin,
            System.Math.Min(actualHeight, workHeight));
    }

    /// Positions <paramref name="window"/> beside <paramref name="main"/>, top
    /// edges aligned and no separator: right of main when the monitor has room,
    /// else hugging main's left edge, else at the working area's right edge.
    /// Sizes are converted to physical pixels with the screen's Scaling.
    ///
    /// <paramref name="cascadeSlot"/> is the child's slot index (0-based) among
    /// the currently-open child windows; each successive slot is offset
    /// down-right by a fixed DIP step, wrapping so the offset fits the room left
    /// on the monitor. Slot 0 is not offset.
    public void PlaceBesideMain(Window window, Window main, int cascadeSlot)
    {
        var screen = ScreenOf(main);
        if (screen == null) return;

        // Position and size are physical pixels; Avalonia geometry is DIPs, so
        // every extent is scaled by the screen's Scaling factor.
        var scaling = screen.Scaling;
        var usable = screen.WorkingArea;

        // Window size is DIPs; a 400 DIP width at scaling 1.5 is 600 physical pixels.
        var childWidth = (int)(window.Width * scaling);
        var childHeight = (int)(window.Height * scaling);

        var mainWidth = (int)(main.Bounds.Width * scaling);

        // Preferred: to the right of main, top edges aligned. Falls
        // back to the left of main if right overflows and left fits, else
        // aligns to the working area's right edge.
        var x = main.Position.X + mainWidth;
        // Right side first, then left of main, then flush to the right edge, with x never left of
        // the working area.
        if (x + childWidth > usable.X + usable.Width)
        {
            if (main.Position.X - childWidth >= usable.X)
                x = main.Position.X - childWidth;   // hug main's left edge
            else
                x = usable.X + System.Math.Max(0, usable.Width - childWidth);
        }

        var y = main.Position.Y;
        // Chrome is measured on main and assumed the same for the child window.
        var chromeHeight = (int)(ChromeHeight(main) * scaling);
        var totalHeight = childHeight + chromeHeight;

        // Clamp the top edge so the window including its title bar stays
        // inside the working area, then apply the cascade offset.
        y = System.Math.Clamp(
            y,
            usable.Y,
            usable.Y + System.Math.Max(0, usable.Height - totalHeight));

        // At least 1 px, because Shift divides by the step.
        var stepPhys = System.Math.Max(1, (int)(CascadeStep * scaling));
        // Room is measured after placement, so the cascade never pushes the window past the
        // working area's right or bottom edge.
        x += Shift(cascadeSlot, stepPhys, usable.X + usable.Width - (x + childWidth));
        y += Shift(cascadeSlot, stepPhys, usable.Y + usable.Height - (y + totalHeight));

        window.WindowStartupLocation = WindowStartupLocation.Manual;
        window.Position = new PixelPoint(x, y);
    }

    /// Fills the space from the main window's right edge to the working area's
    /// right and bottom edges, top aligned with main.
    /// False (and no change) when that space is too narrow or too short.
    public bool FillBesideMain(Window window, Window main)
    {
        var screen = ScreenOf(main);
        if (screen == null) return false;

        var scaling = screen.Scaling;
        var usable = screen.WorkingArea;
        var rightEdge = main.Position.X + (int)(main.Bounds.Width * scaling);
        // Top is kept inside the working area even when main sits partly off-screen.
        var top = System.Math.Clamp(main.Position.Y, usable.Y, usable.Y + usable.Height);

        // Free width in DIPs, e.g. right edge 1920, main's right edge 1000 at scaling 1.0 gives
        // 920, enough to fill.
        var width = (usable.X + usable.Width - rightEdge) / scaling;
        var height = (usable.Y + usable.Height - top) / scaling - ChromeHeight(main);
        if (width < FillLeastWidth || height < window.MinHeight || height <= 0)
            return false;

        window.Width = width;
        window.Height = height;
        window.WindowStartupLocation = WindowStartupLocation.Manual;
        // Position stays physical pixels while the size above is DIPs.
        window.Position = new PixelPoint(rightEdge, top);
        return true;
    }

    private Avalonia.Platform.Screen? ScreenOf(Window main)
        => main.Screens.ScreenFromWindow(main) ?? main.Screens.Primary;

    // Frame height beyond the client area, in DIPs, from the main
    // window's frame size.
    private double ChromeHeight(Window main)
    {
        // Without a frame size the chrome height is 0.
        var extra = main.FrameSize?.Height ?? main.Bounds.Height;
        return extra - main.Bounds.Height;
    }

    // Offset of slot * step, wrapping the slot so the offset never exceeds `room`.
    private int Shift(int slot, int step, int room)
    {
        // Room 100 px with step 28 allows 3 offsets, so slot 5 wraps to slot 1 (28 px); zero or
        // negative room gives no offset.
        var maxSlots = room / step;
        return maxSlots <= 0 ? 0 : (slot % (maxSlots + 1)) * step;
    }
}
