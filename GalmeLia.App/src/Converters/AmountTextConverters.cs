using System;
using System.Globalization;
using Avalonia.Data.Converters;

namespace GalmeLia.App.Converters;

/// <summary>Book depth and traded volume on the ladder: blank for nothing, whole units, K above a thousand.</summary>
public sealed class DepthTextConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var amount = value is decimal d ? d : value is double f ? (decimal)f : 0m;
        // 0 shows nothing, 950 "950", 12500 "12.5K".
        if (amount <= 0) return string.Empty;
        return amount >= 10_000
            ? (amount / 1000).ToString("0.#", CultureInfo.InvariantCulture) + "K"
            : amount.ToString("0", CultureInfo.InvariantCulture);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}

/// <summary>A stake or size: at most two decimals, blank for nothing.</summary>
public sealed class SizeTextConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var amount = value is decimal d ? d : value is double f ? (decimal)f : 0m;
        return amount <= 0 ? string.Empty : amount.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
