using Avalonia.Data;
using Avalonia.Data.Converters;
using System;
using System.Globalization;

namespace GalmeLia.App.Converters;

/// <summary>True when the bound enum value equals the converter parameter (a radio-button choice).</summary>
public class EnumEqualsConverter : IValueConverter
{
    /// <summary>
    /// Compares names as text, so the parameter can be a plain string from markup.
    /// </summary>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value != null && parameter != null && string.Equals(value.ToString(), parameter.ToString(), StringComparison.Ordinal);

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Only when the option is selected — the 2-way binding fires an unselected option's ConvertBack(False),
        // and parsing the parameter then would overwrite the shared model with this option.
        if (value is not true || parameter is null)
            return BindingOperations.DoNothing;

        // A nullable enum target is parsed as its underlying enum type.
        var enumType = Nullable.GetUnderlyingType(targetType) ?? targetType;
        // An unknown parameter name makes Enum.Parse throw.
        return Enum.Parse(enumType, parameter.ToString()!);
    }
}
