/*
 * Holds a window's saved size, position and screen index; each getter returns null unless both of
 * its values are set.
 */
using Avalonia;

namespace GalmeLia.App.Windows.WindowStates;

public class WindowSettings
{
    public int? Width { get; set; }

    public int? Height { get; set; }

    public int? X { get; set; }

    public int? Y { get; set; }

    public int ScreenIndex { get; set; }

    public PixelPoint? GetPosition() => X == null || Y == null ? null : new PixelPoint(X.Value, Y.Value);

    public PixelSize? GetClientSize() => Width == null || Height == null ? null : new PixelSize(Width.Value, Height.Value);
}
