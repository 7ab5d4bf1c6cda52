using System;
using System.Globalization;
using Avalonia.Data.Converters;

namespace GalmeLia.App.Converters;

/// <summary>True → the theme Back tint, false → the theme Lay tint.</summary>
public sealed class BackLayBrushConverter : IValueConverter
{
    /// <summary>
    /// Any value that is not exactly boolean true, null included, gets the Lay tint.
    /// </summary>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        ThemeBrush.Get(value is true ? "Draft.Back" : "Draft.Lay");

    /// <summary>
    /// One-way only.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
