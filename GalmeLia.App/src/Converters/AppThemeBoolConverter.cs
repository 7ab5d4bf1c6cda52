/*
 * Converts between an AppTheme setting and a bool for a checked state: only Dark gives true, and
 * anything else, including null, gives false.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;

namespace GalmeLia.App.Converters;

/// <summary>Bind a RadioButton's IsChecked to an AppTheme path: checked maps to Dark.</summary>
public class AppThemeBoolConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is GalmeLia.App.Settings.General.AppTheme t && t == GalmeLia.App.Settings.General.AppTheme.Dark;

    /// <summary>
    /// Any value but true, including false or null, becomes Light.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is true ? GalmeLia.App.Settings.General.AppTheme.Dark : GalmeLia.App.Settings.General.AppTheme.Light;
}
