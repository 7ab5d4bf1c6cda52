using System.Threading.Channels;

namespace GalmeLia.Engine;

/// <summary>
/// Shared option sets for the engine's per-worker and per-feed mailboxes.
/// </summary>
internal static class ChannelOption
{
    public static readonly BoundedChannelOptions ProcessSignal = new(1)
    {
        // Wakes are coalesced: a full mailbox drops the queued wake in favour of the new one.
        FullMode = BoundedChannelFullMode.DropOldest,
        SingleReader = true,
        SingleWriter = false,  // The feed and the Engine both Wake a Worker.
    };

    // Although the channel is used as a unidirectional mailbox, each Worker uses
    // a channel instance for both mails and answer
    public static readonly UnboundedChannelOptions OrderChannelOptions = new()
    {
        SingleReader = true,  // Only one Worker reads a mailbox.
        SingleWriter = false, // Reply can also be sent by another Worker through an Executor
    };

    /// <summary>
    /// Capacity 1 with DropOldest keeps only the newest market update, so a slow reader skips stale
    /// updates instead of queueing them.
    /// </summary>
    public static readonly BoundedChannelOptions MarketChannelOptions = new(1)
    {
        FullMode = BoundedChannelFullMode.DropOldest,
        SingleReader = true,  // One reader per InstrumentFeed.
        SingleWriter = false, // The StockMarket writes while a State Worker waits.
    };
}
