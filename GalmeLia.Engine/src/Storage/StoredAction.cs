/*
 * One flat record of a logged action, tying a time, market, worker, task and runner to back and
 * lay prices, order, executor, fill and position figures. Everything beyond the core identifiers
 * is nullable, so a row can leave out the parts that don't apply.
 */
namespace GalmeLia.Engine.Storage;

public sealed record StoredAction
{
    public long Id { get; init; }

    public long Time { get; init; }

    public long StockMarketId { get; init; }

    public long WorkerId { get; init; }

    public long TaskId { get; init; }

    /// <summary>
    /// Defaults to an empty string rather than null, unlike the optional columns below.
    /// </summary>
    public string RunnerId { get; init; } = string.Empty;

    public int ActionType { get; init; }

    public int MarketState { get; init; }

    public decimal? Back { get; init; }

    public decimal? Lay { get; init; }

    public long? OrderId { get; init; }

    public int? Side { get; init; }

    public decimal? OrderPrice { get; init; }

    public decimal? OrderSize { get; init; }

    public int? OrderStatus { get; init; }

    public long? ExecutorId { get; init; }

    public int? Role { get; init; }

    public int? Kind { get; init; }

    public int? Reason { get; init; }

    public decimal? ExecutorPrice { get; init; }

    public decimal? ExecutorSize { get; init; }

    public decimal? FillMatched { get; init; }

    public decimal? FillAvgPrice { get; init; }

    public decimal? PosBackStake { get; init; }

    public decimal? PosBackValue { get; init; }

    public decimal? PosLayStake { get; init; }

    public decimal? PosLayValue { get; init; }

    /// <summary>
    /// Book is a nullable text column with no set format.
    /// </summary>
    public string? Book { get; init; }
}
