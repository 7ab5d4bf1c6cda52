using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Windows.TennisWindows.Models;

/// <summary>one column of the tennis actions grid — an observable width, a
/// header and an optional lamp brush</summary>
public sealed partial class TennisColumn : ObservableObject
{
    public const double MinWidth = 8;

    public TennisColumn(double width, string header = "", string? lamp = null)
    {
        _width = width;
        Header = header;
        if (lamp is not null)
        {
            // Color.Parse throws on a malformed string, so a bad lamp colour fails at
            // construction.
            Lamp = new SolidColorBrush(Color.Parse(lamp));
        }
    }

    /// <summary>
    /// The generated Width raises PropertyChanged so bound widths follow resizes; the constructor
    /// writes the field and raises nothing.
    /// </summary>
    [ObservableProperty]
    private double _width;

    public string Header { get; }

    // section lamp colour, if any
    public IBrush? Lamp { get; }

    public bool HasLamp => Lamp is not null;
}
