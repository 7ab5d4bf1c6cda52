/*
 * Keeps a running matched size and volume-weighted average price. Trades are folded in as they
 * arrive.
 */
using GalmeLia.Engine.Orders;

namespace GalmeLia.Engine.Executors;

public sealed class EngineExecutorFill
{
  /// <summary>
  /// Average and size are swapped together as one immutable record, so a reader never sees one
  /// value updated without the other.
  /// </summary>
  private volatile Progress _progress = new(null, null);

  public decimal? AvgPriceMatched => _progress.AvgPriceMatched;
  public decimal? SizeMatched => _progress.SizeMatched;

  public void Apply(EngineTrade trade)
  {
    var progress = _progress;

    var size = (progress.SizeMatched ?? 0m) + trade.Size;
    // Example: 10 matched at 2.0 plus a trade of 5 at 3.0 gives size 15 and total 35, so the
    // average is about 2.333.
    var total = ((progress.SizeMatched ?? 0m) * (progress.AvgPriceMatched ?? 0m))
              + trade.Size * trade.Price;

    _progress = new Progress(size > 0m ? total / size : null, size);
  }

  public void Restore(decimal? avgPriceMatched, decimal? sizeMatched) =>
    _progress = new Progress(avgPriceMatched, sizeMatched);

  private sealed record Progress(decimal? AvgPriceMatched, decimal? SizeMatched);
}
