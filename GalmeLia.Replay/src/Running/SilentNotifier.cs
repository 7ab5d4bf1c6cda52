using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Notifications;
using GalmeLia.Engine.Orders;

namespace GalmeLia.Replay.Running;

/// <summary>
/// Discards the engine's order announcements; a replay has nowhere to post them.
/// </summary>
public sealed class SilentNotifier : IEngineNotifier
{
    /// <summary>
    /// Holds no state, so one shared instance serves every replay.
    /// </summary>
    public static readonly SilentNotifier Instance = new();

    /// <summary>Nothing to post.</summary>
    public void OrderPlaced(EngineExecutor executor, EngineOrder order) { }

    /// <summary>Nothing to post.</summary>
    public void OrderRejected(EngineExecutor executor, EngineOrder order, string reason) { }
}
