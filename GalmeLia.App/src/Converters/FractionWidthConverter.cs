using System;
using System.Collections.Generic;
using Avalonia.Data.Converters;

namespace GalmeLia.App.Converters;

/// <summary>Bar width = min(max, fraction × max): a StackPanel cell is granted the remainder, so MaxWidth alone
/// would just stretch every bar to the tallest one's width.</summary>
public sealed class FractionWidthConverter : IMultiValueConverter
{
    public object Convert(IList<object?> values, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        // A missing or non-double max leaves the width untouched rather than forcing zero.
        if (values.Count < 2 || values[1] is not double max)
            return Avalonia.Data.BindingOperations.DoNothing;

        // An unknown fraction type becomes -1 so it is skipped like a missing value.
        var fraction = values[0] is decimal d ? (double)d : values[0] is double f ? f : -1;
        if (fraction < 0)
            return Avalonia.Data.BindingOperations.DoNothing;
        if (max <= 0 || fraction <= 0)
            return 0d;
        var w = fraction * max;
        // Clamped to max: fraction 1.5 with max 80 gives 80, fraction 0.25 gives 20.
        return w > max ? max : w;
    }
}
