using GalmeLia.Engine.Storage;
using GalmeLia.Replay.Exchange;
using GalmeLia.Replay.Records;

namespace GalmeLia.Replay.Running;

/// <summary>
/// What one replayed hour did: every order the engine sent, every fill it drew,
/// and the hour's result — fees, profit or loss, and how much stake it put up.
///
/// <para><see cref="Workers"/> is the engine's own record of how the grid spent
/// the hour, read from the store once the replay ended.</para>
/// </summary>
public sealed class HourResult
{
  public HourResult(RecordedMarket market, IReadOnlyList<ReplayOrder> orders,
    IReadOnlyList<ReplayFill> fills, string? error = null,
    IReadOnlyList<StoredWorker>? workers = null)
  {
    Market = market;
    Workers = workers ?? [];
    Orders = orders;
    Fills = fills;
    Error = error;
    // Empty fills give zero fees, zero stake and zero profit or loss.
    Fees = fills.Sum(f => f.Fee);
    Stake = fills.Sum(f => f.Size);

    // A market without a winner has nothing to settle the fills against.
    var winner = market.Winner;
    // Without a winner the profit or loss is zero even when there are fills.
    Pnl = winner is null
      ? 0m
      : fills.Sum(f => f.Pnl(f.RunnerId == winner));

    // Position is the hour's net exposure signed by direction: buys add, sells
    // subtract, and Down flips the sign.
    foreach (var fill in fills)
    {
      var sign = fill.Side == Stock.Orders.StockSide.Bid ? 1m : -1m;
      // A fill whose runner id is not in the market, or whose title is anything but exactly
      // "Down", counts as Up.
      var down = market.Runners.FirstOrDefault(r => r.Id == fill.RunnerId)?.Title == "Down";
      // For example, a 10-share bid on Down adds -10, and a 5-share ask on Up adds -5, for a
      // position of -15.
      Position += down ? -sign * fill.Shares : sign * fill.Shares;
    }
  }

  public RecordedMarket Market { get; }
  public IReadOnlyList<ReplayOrder> Orders { get; }
  public IReadOnlyList<ReplayFill> Fills { get; }
  public string? Error { get; }

  /// <summary>The engine's worker ledger, read once the replay ended.</summary>
  public IReadOnlyList<StoredWorker> Workers { get; }
  public decimal Fees { get; }
  public decimal Stake { get; }
  public decimal Pnl { get; }

  /// <summary>Net exposure the hour ended with, in Up (or Down) shares.</summary>
  public decimal Position { get; }
}
