using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Svg.Skia;

namespace GalmeLia.App.Converters;

/// <summary>
/// An avares:// asset path to an image: an .svg becomes an SvgImage, anything else a Bitmap. A
/// null, empty or missing path gives null, so the Image shows nothing.
/// </summary>
public sealed class AssetPathToBitmapConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is not string { Length: > 0 } path)
            return null;

        var uri = new Uri(path);
        if (!AssetLoader.Exists(uri))
            return null;

        if (path.EndsWith(".svg", StringComparison.OrdinalIgnoreCase))
            return new SvgImage { Source = SvgSource.Load(path, null) };

        using var stream = AssetLoader.Open(uri);
        return new Bitmap(stream);
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
