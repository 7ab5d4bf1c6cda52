using Avalonia.Collections;
using Avalonia.Controls.Shapes;
using Avalonia.Interactivity;
using Avalonia.Media;

namespace GalmeLia.Themes.Charts;

/// <summary>
/// One chart observation: the instant the value describes and the two rails at that instant. Kept as a pair
/// rather than a midpoint because the back and lay series are separate values.
/// </summary>
public readonly record struct ChartTick(long Time, double Back, double Lay);

/// <summary>
/// The kinds of event a chart's event line can mark.
/// </summary>
public enum ChartEventKind { Goal, RedCard, Substitution }

/// <summary>
/// A single event reference: the moment it happened, the value it was recorded at, its kind and its label.
/// </summary>
public sealed record ChartEvent(long Time, double Price, ChartEventKind Kind, string Text);

/// <summary>
/// A suspended interval, from one instant to another.
/// </summary>
public readonly record struct ChartBand(long From, long To);

/// <summary>
/// Everything a temporal chart is asked to draw: the two rails, a handful of event lines, any suspended spells,
/// the kickoff and optional single-value lines. A plain immutable record, so it is replaced rather than mutated.
/// </summary>
public sealed record ChartData(
    IReadOnlyList<ChartTick> Ticks,
    IReadOnlyList<ChartEvent> Events,
    IReadOnlyList<ChartBand> Suspended,
    long? Kickoff,
    IReadOnlyList<ChartPoint>? Line = null,
    string? LineLabel = null,
    IReadOnlyList<ChartPoint>? Secondary = null,
    string? SecondaryLabel = null,
    double? SecondaryReference = null);

/// <summary>
/// One observation on a point-series line: the instant, and the value at that instant. Unlike <see cref="ChartTick"/>
/// there is one value rather than a back/lay pair.
/// </summary>
public readonly record struct ChartPoint(long Time, double Value);
