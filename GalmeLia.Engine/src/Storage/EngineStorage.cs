using Microsoft.Extensions.Logging;

using GalmeLia.Engine.Executors;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;


namespace GalmeLia.Engine.Storage;

/// <summary>
/// A market.
/// </summary>
public sealed record StoredMarket
{
    /// <summary>The unique identifier.</summary>
    public long Id { get; init; }

    /// <summary>The stock the market is for.</summary>
    public required StockType Stock { get; init; }

    /// <summary>The market id.</summary>
    public required string MarketId { get; init; }

    /// <summary>The name.</summary>
    public string Name { get; init; } = "";

    /// <summary>The event id.</summary>
    public string EventId { get; init; } = "";

    /// <summary>The event name.</summary>
    public string EventName { get; init; } = "";

    /// <summary>The sport id.</summary>
    public string SportId { get; init; } = "";

    /// <summary>The sport name.</summary>
    public string SportName { get; init; } = "";

    /// <summary>The game id.</summary>
    public string GameId { get; init; } = "";

    /// <summary>The state.</summary>
    public StockMarketState State { get; init; } = StockMarketState.Open;

    /// <summary>The in-play state.</summary>
    public bool InPlay { get; init; }

    /// <summary>When the market is due to start.</summary>
    public DateTime? StartAt { get; init; }

    /// <summary>When the market went to live.</summary>
    public DateTime? LiveAt { get; init; }

    /// <summary>The runners.</summary>
    public IReadOnlyList<StoredRunner> Runners { get; init; } = Array.Empty<StoredRunner>();
}

/// <summary>
/// A book.
/// </summary>
public sealed record StoredBook
{
    /// <summary>The id of the market.</summary>
    public long StockMarketId { get; init; }

    /// <summary>The id of the runner.</summary>
    public string RunnerId { get; init; } = "";

    /// <summary>The level.</summary>
    public int Level { get; init; }

    /// <summary>The time of publication.</summary>
    public long TimePublish { get; init; }

    /// <summary>The time of receipt.</summary>
    public long TimeReceived { get; init; }

    /// <summary>The in-play state.</summary>
    public bool InPlay { get; init; }

    /// <summary>The back price.</summary>
    public decimal BackPrice { get; init; } = StockBookEntry.MarketClosedBackPrice;

    /// <summary>The back size.</summary>
    public decimal BackSize { get; init; }

    /// <summary>The lay price.</summary>
    public decimal LayPrice { get; init; } = StockBookEntry.MarketClosedLayPrice;

    /// <summary>The lay size.</summary>
    public decimal LaySize { get; init; }

    /// <summary>The state.</summary>
    public int State { get; init; } = StockMarketBook.NoneState;
}

/// <summary>
/// An executor.
/// </summary>
public sealed record StoredExecutor
{
    /// <summary>The unique identifier.</summary>
    public long Id { get; init; }

    /// <summary>The unique identifier of the worker, if any.</summary>
    public long WorkerId { get; init; }

    /// <summary>The market id.</summary>
    public string MarketId { get; init; } = "";

    /// <summary>The runner id.</summary>
    public string RunnerId { get; init; } = "";

    /// <summary>The type.</summary>
    public EngineExecutorType Type { get; init; } = EngineExecutorType.Runner;

    /// <summary>The strategy role.</summary>
    public EngineExecutorRole Role { get; init; }

    /// <summary>The finish action name.</summary>
    public string Setting { get; init; } = "";

    /// <summary>Keep in-play.</summary>
    public bool KeepInPlay { get; init; }

    /// <summary>The side.</summary>
    public StockSide Side { get; init; } = StockSide.Back;

    /// <summary>The price.</summary>
    public decimal Price { get; init; } = 1.00M;

    /// <summary>The size.</summary>
    public decimal Size { get; init; } = 2.00M;

    /// <summary>The average price matched.</summary>
    public decimal? AvgPriceMatched { get; init; }

    /// <summary>The size matched.</summary>
    public decimal? SizeMatched { get; init; }

    /// <summary>The status.</summary>
    public EngineExecutorStatus Status { get; init; } = EngineExecutorStatus.Pending;

    /// <summary>The reason for the state.</summary>
    public EngineExecutorReason Reason { get; init; } = EngineExecutorReason.Ok;

    /// <summary>The timestamp of creation.</summary>
    public long CreatedAt { get; init; }
}
