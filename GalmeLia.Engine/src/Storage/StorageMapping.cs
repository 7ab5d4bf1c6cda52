/*
 * Converts the engine's runtime objects (markets, tasks, workers, executors, orders and trades)
 * into flat stored rows, and turns stored trades back into engine trades. Each extension method
 * builds a new row by copying fields from the source object. Settings and scope are not copied as
 * objects: each source turns them into a value through its own Serialize method. Trades are the
 * only type here that maps in both directions.
 */
using GalmeLia.Stock;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Workers;
using GalmeLia.Stock.Orders;

namespace GalmeLia.Engine.Storage;

/// <summary>
/// Mappers between engine objects and stored rows.
/// </summary>
internal static class StorageMapping
{
    /// <summary>
    /// The caller supplies the stock type, since it is written as given rather than read from the
    /// market. Missing name, event and game texts become empty strings. StartAt holds Unix
    /// milliseconds and becomes a UTC DateTime, or null when absent. Each runner's SortOrder is its
    /// position in market.Runners, so the third runner gets 2 and the stored list keeps the source
    /// order.
    /// </summary>
    public static StoredMarket ToStored(this Markets.EngineMarket instrument, StockType stock)
    {
        var market = instrument.Market;
        return new StoredMarket
        {
            Id = instrument.Id,
            Stock = stock,
            MarketId = market.Id,
            Name = market.Name ?? string.Empty,
            EventId = market.EventId ?? string.Empty,
            EventName = market.EventName ?? string.Empty,
            SportId = market.SportId,
            SportName = market.SportName,
            GameId = market.Event.GameId ?? string.Empty,
            State = market.State,
            InPlay = market.InPlay,
            StartAt = market.StartAt is long start ? DateTimeOffset.FromUnixTimeMilliseconds(start).UtcDateTime : null,
            LiveAt = instrument.LiveAt,
            Runners = market.Runners
                .Select((runner, index) => new StoredRunner
                {
                    RunnerId = runner.Id,
                    Title = runner.Title ?? string.Empty,
                    SortOrder = index
                })
                .ToList()
        };
    }

    /// <summary>
    /// Stock and account come from the task's context rather than from the task itself, and the
    /// setting is stored in the form returned by SerializeSetting.
    /// </summary>
    public static StoredTask ToStored(this Tasks.EngineTask task)
    {
        return new StoredTask
        {
            Id = task.Id,
            Stock = task.Context.StockType,
            Account = task.Context.Account,
            Type = task.Type,
            Name = task.Name,
            Status = task.Status,
            StopReason = task.StopReason,
            IsActive = task.IsActive,
            Setting = task.SerializeSetting(),
            DateCreated = task.DateCreated,
            ClosedAt = task.ClosedAt
        };
    }

    /// <summary>
    /// IsActive is not copied from the worker but computed from its status, so a row whose status
    /// counts as finished is always stored as inactive. MarketRowId is the worker's instrument id,
    /// which is kept separately from the market id.
    /// </summary>
    public static StoredWorker ToStored(this EngineWorker worker)
    {
        return new StoredWorker
        {
            Id = worker.Id,
            TaskId = worker.TaskBase.Id,
            MarketRowId = worker.InstrumentId,
            MarketId = worker.MarketId,
            Status = worker.Status,
            Reason = worker.Reason,
            IsActive = !worker.Status.IsFinished(),
            Pnl = worker.Pnl,
            ClosedAt = worker.ClosedAt,
            Scope = worker.SerializeScope(),
            Setting = worker.SerializeSetting()
        };
    }

    /// <summary>
    /// The matched average price and matched size are read from the executor's Fill at call time,
    /// so the row shows the fill as it stood when mapped. WorkerId is what links the row to its
    /// worker.
    /// </summary>
    public static StoredExecutor ToStored(this Executors.EngineExecutor executor)
    {
        return new StoredExecutor
        {
            Id = executor.Id,
            WorkerId = executor.Worker.Id,
            MarketId = executor.MarketId,
            RunnerId = executor.RunnerId,
            Type = executor.Type,
            Role = executor.Role,
            Setting = executor.SerializeSetting(),
            KeepInPlay = executor.KeepInPlay,
            Side = executor.Side,
            Price = executor.Price,
            Size = executor.Size,
            AvgPriceMatched = executor.Fill.AvgPriceMatched,
            SizeMatched = executor.Fill.SizeMatched,
            Status = executor.Status,
            Reason = executor.Reason,
            CreatedAt = executor.CreatedAt
        };
    }

    /// <summary>
    /// The size fields are copied as they are, so the row keeps whatever balance between matched,
    /// remaining and cancelled sizes the order holds at that moment.
    /// </summary>
    public static StoredOrder ToStored(this EngineOrder order)
    {
        return new StoredOrder
        {
            Id = order.Id,
            ExecutorId = order.ExecutorId,
            BetId = order.BetId,
            Status = order.Status,
            Price = order.Price,
            Size = order.Size,
            AvgPriceMatched = order.AvgPriceMatched,
            SizeMatched = order.SizeMatched,
            SizeRemaining = order.SizeRemaining,
            SizeCancelled = order.SizeCancelled,
            Error = order.Error,
            RejectCode = order.RejectCode,
            PlacedAt = order.PlacedAt
        };
    }

    public static StoredTrade ToStored(this EngineTrade trade)
    {
        return new StoredTrade
        {
            Id = trade.Id,
            OrderId = trade.OrderId,
            TradeId = trade.TradeId,
            Time = trade.Time,
            Price = trade.Price,
            Size = trade.Size
        };
    }

    /// <summary>
    /// The reverse of the trade mapping above: the same six fields are copied back, so storing a
    /// trade and reading it back gives equal values.
    /// </summary>
    public static EngineTrade ToTrade(this StoredTrade row)
    {
        return new EngineTrade
        {
            Id = row.Id,
            OrderId = row.OrderId,
            TradeId = row.TradeId,
            Time = row.Time,
            Price = row.Price,
            Size = row.Size
        };
    }
}
