/*
 * Maps a bool to a theme brush looked up by key: true gives the back tint, and anything else,
 * including null, gives the lay tint.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;
using GalmeLia.App.Themes;
using GalmeLia.App.Themes;

namespace GalmeLia.App.Converters;

/// <summary>True → the theme Back tint, false → the theme Lay tint.</summary>
public sealed class BackLayBrushConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        ThemeBrush.Get(value is true ? "Draft.Back" : "Draft.Lay");

    /// <summary>
    /// Binding is one-way only, so writing back throws.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
