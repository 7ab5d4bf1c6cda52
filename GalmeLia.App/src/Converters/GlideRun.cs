using System.Diagnostics;

namespace GalmeLia.App.Converters;

/// <summary>One in-flight eased scroll: the scroll runs from <see cref="From"/> to <see cref="To"/> on the shared
/// <see cref="LadderGlide"/> timer, timed by a clock that starts when the run is created.</summary>
public sealed class GlideRun(double from, double to)
{
    public double From { get; } = from;
    public double To { get; } = to;
    /// <summary>
    /// The clock starts at construction, so a run begins timing the moment Start is called.
    /// </summary>
    public Stopwatch Clock { get; } = Stopwatch.StartNew();
}
