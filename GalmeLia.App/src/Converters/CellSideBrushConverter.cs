/*
 * Picks a price cell's background brush by testing its flags in order: gap first, then side, then
 * best, then size.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media;
using GalmeLia.App.Windows.GridWindows.GridViews;

namespace GalmeLia.App.Converters;

/// <summary>Cell background tint from the PriceCellViewModel's state flags.</summary>
public sealed class CellSideBrushConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Anything that isn't a cell, null included, stays transparent.
        if (value is not PriceCellViewModel cell)
            return Brushes.Transparent;
        if (cell.IsGap)          return ThemeBrush.Get("Cell.Gap");
        // Best outranks size, so an empty best cell still gets the best tint, and any cell that is
        // neither gap nor back takes the lay keys.
        if (cell.IsBack)         return ThemeBrush.Get(cell.IsBest ? "Cell.BackBest" : cell.HasSize ? "Cell.Back" : "Cell.BackEmpty");
        /* lay */                return ThemeBrush.Get(cell.IsBest ? "Cell.LayBest" : cell.HasSize ? "Cell.Lay" : "Cell.LayEmpty");
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
