using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Orders;

namespace GalmeLia.Engine.Notifications;

/// <summary>
/// Where the engine announces the orders it placed and the ones the exchange refused.
/// </summary>
public interface IEngineNotifier
{
    void OrderPlaced(EngineExecutor executor, EngineOrder order);

    void OrderRejected(EngineExecutor executor, EngineOrder order, string reason);
}
