using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using NLog;

using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Managers;

/// <summary>
///  One stock's bets as the listings agree on them: the orders still resting and
///  the fills already made. It is read once for the whole window, so a listing
///  asks the service instead of reading on its own.
/// </summary>
/// <param name="Orders">Unmatched remainders.</param>
/// <param name="Trades">Fills the feed exposes.</param>
public sealed record OwnState(
    IReadOnlyList<StockOrder> Orders,
    IReadOnlyList<StockTrade> Trades)
{
    /// <summary>Nothing read yet; what a new window shows before its first listing asks.</summary>
    public static readonly OwnState Empty =
        new([], []);
}

/// <summary>
///  Reads a stock's own bets once and lets every listing of them share the result.
///  A listing asks <see cref="SnapshotAsync"/>, which reads again only when the
///  last read is older than <see cref="Freshness"/>.
/// </summary>
public sealed class OwnStateService(IStockSession session, ILogger logger) : IOwnStateService
{
    /// <summary>
    ///  How old a snapshot may be before a listing asks again.
    /// </summary>
    public static readonly TimeSpan Freshness = TimeSpan.FromSeconds(10);

    // One read at a time: a listing that waited here finds the fresh answer and
    // does not read again.
    private readonly SemaphoreSlim _gate = new(1, 1);

    private OwnState _state = OwnState.Empty;

    // When the last read finished; MinValue means the next ask reads.
    private DateTimeOffset _readAt = DateTimeOffset.MinValue;

    /// <inheritdoc/>
    public async Task<OwnState> SnapshotAsync(CancellationToken ct = default)
    {
        // Checked without the gate. Example: after a read that finished at 12:00:00, asks get the
        // stored snapshot until just before 12:00:10; from then on the next ask reads.
        return DateTimeOffset.UtcNow - _readAt < Freshness
            ? _state
            : await RefreshAsync(ct);
    }

    /// <inheritdoc/>
    public async Task<OwnState> RefreshAsync(CancellationToken ct = default)
    {
        // With no stock, Empty is returned and the stored snapshot is left as it was.
        if (session.Current is not { } stock)
            return OwnState.Empty;
        // The wait sits outside the try, so a cancelled wait neither reaches the catch nor
        // releases a gate it never took.
        await _gate.WaitAsync(ct);
        try
        {
            // Rechecked after the wait: a caller queued behind a read takes that answer instead of
            // reading again.
            if (DateTimeOffset.UtcNow - _readAt < Freshness)
                return _state;
            // Each list is read on its own; a failed read leaves that list empty, yet the snapshot
            // is still stored and counts as fresh.
            var orders = (IReadOnlyList<StockOrder>)[];
            var trades = (IReadOnlyList<StockTrade>)[];
            try
            {
                orders = await stock.GetOpenOrdersAsync(ct);
            }
            catch (Exception err) when (err is not OperationCanceledException || !ct.IsCancellationRequested)
            {
                logger.Warn(err, "Failed to read resting orders");
            }
            try
            {
                trades = await stock.GetTradeHistoryAsync(100, ct);
            }
            catch (Exception err) when (err is not OperationCanceledException || !ct.IsCancellationRequested)
            {
                logger.Warn(err, "Failed to read own fills");
            }
            _state = new OwnState(orders, trades);
            _readAt = DateTimeOffset.UtcNow;
            return _state;
        }
        catch (OperationCanceledException)
        {
            // The last committed snapshot still holds what was worth showing.
            return _state;
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <inheritdoc/>
    public void Invalidate() => _readAt = DateTimeOffset.MinValue;

    /// <summary>Nothing to show for a session that is not logged in.</summary>
    public void Clear()
    {
        // Resetting the time makes the next ask read instead of returning Empty as a fresh answer.
        _state = OwnState.Empty;
        _readAt = DateTimeOffset.MinValue;
    }
}
