using System.Collections.Generic;

namespace GalmeLia.Themes.Charts;

/// <summary>One of this strategy's own fills, drawn on the chart as a marker at the time and price
/// the order filled.
/// <param name="Size">The size this fill matched.</param>
/// <param name="IsBack">True for a back, false for a lay.</param>
/// <param name="IsMaker">True for a maker fill, false for a taker order. Null when the trace does not carry it.</param>
/// <param name="Fee">Commission paid on this fill. Null when not traced.</param></summary>
public readonly record struct TennisChartFill(long Time, double Price, double Size, bool IsBack,
                                              bool? IsMaker, double? Fee);

/// <summary>One maker quote this strategy left resting during the run.
/// <param name="Size">The maker order's size.</param>
/// <param name="IsBack">True for a resting back, false for a resting lay.</param></summary>
public readonly record struct TennisChartOrder(double Price, double Size, bool IsBack);

/// <summary>One cluster of fills that share a pixel column, drawn as a single marker in the
/// side's colour.</summary>
internal readonly record struct TennisChartFillMark(double X, double Tip, bool IsBack, List<TennisChartFill> Fills);
