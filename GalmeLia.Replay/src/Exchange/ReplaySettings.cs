using System;

namespace GalmeLia.Replay.Exchange;

/// <summary>
/// The exchange's treatment of the activity its book feeds it, fixed for a
/// run so two runs of one file can be compared on the only thing that
/// differs between them - the book.
/// </summary>
public sealed record ReplaySettings
{
    /// <summary>
    /// The modelled request latency: how long after a placement's timestamp it
    /// first takes part in fills.
    /// </summary>
    public TimeSpan Latency { get; init; } = TimeSpan.FromMilliseconds(50);

    /// <summary>
    /// Taker fee as a fraction of the notional.
    /// </summary>
    public decimal TakerFeeRate { get; init; } = 0.07m;
}
