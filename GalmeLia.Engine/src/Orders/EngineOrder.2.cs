/*
 * Keeps one venue bet's engine-side state and its fills in step with the venue. Create or Reject
 * stores the first placement, and Restore rebuilds the order from a storage row. After that,
 * Update applies order-stream messages and Reconcile catches up with the venue's live view. Every
 * fill goes through Book, which appends to Trades, applies it to Executor.Fill and writes a trade
 * row. Other state changes are persisted through SaveState, which logs store failures instead of
 * throwing. _seen holds the stream trade ids already booked, so a replayed update books nothing
 * twice.
 */
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Storage;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Orders
{
    /// <summary>
    /// A bet's engine-side record: what the executor asked for, the venue's answer, and
    /// whatever came back through the order stream since.
    /// </summary>
    public sealed class EngineOrder
    {
        /// <summary>
        /// Ordinal comparison, so trade ids that differ only in case count as distinct fills.
        /// </summary>
        private readonly HashSet<string> _seen = new(StringComparer.Ordinal);
        private string _betId = string.Empty;

        public EngineOrder(EngineExecutor executor)
        {
            Executor = executor;
            ExecutorId = executor.Id;
            // Restore overwrites this clock reading with the stored PlacedAt.
            PlacedAt = executor.Context.Runtime.NowMilliseconds;
        }

        /// <summary>
        /// The bet's fills, each booked exactly once.
        /// </summary>
        public List<EngineTrade> Trades { get; } = new List<EngineTrade>();

        public EngineExecutor Executor { get; }
        public long Id { get; set; }
        public long ExecutorId { get; set; }

        /// <summary>
        /// The venue's bet id. Setting a non-empty id registers the order with the owning executor.
        /// </summary>
        public string BetId
        {
            get => _betId;
            set
            {
                _betId = value;
                // Reject never sets BetId, so a rejected order keeps the empty id and is not
                // indexed here.
                if (value.Length > 0)
                {
                    Executor.Index(this);
                }
            }
        }

        public EngineOrderStatus Status { get; set; }
        public decimal Price { get; set; }
        public decimal Size { get; set; }
        public decimal? AvgPriceMatched { get; set; }
        public decimal? SizeMatched { get; set; }
        public decimal? SizeRemaining { get; set; }
        public decimal? SizeCancelled { get; set; }
        public string? Error { get; set; }
        public string? RejectCode { get; set; }
        public long PlacedAt { get; set; }

        private string Tag([CallerMemberName] string method = "") =>
            $"[{Executor.Worker.TaskBase.Id}][{Executor.Worker.Id}][{Executor.Id}][{method}]";

        /// <summary>
        /// Rebuild an order — and its trades, in insert order — from its storage row, without the store round trips
        /// <see cref="Create"/> performs. Indexes the bet through its setter so updates recover after a restart.
        /// </summary>
        internal static EngineOrder Restore(EngineExecutor executor, StoredOrder row)
        {
            // BetId is the last initializer, so Executor.Index runs only after every other field
            // has been copied from the row.
            var order = new EngineOrder(executor)
            {
                Id = row.Id,
                ExecutorId = row.ExecutorId,
                Status = row.Status,
                Price = row.Price,
                Size = row.Size,
                AvgPriceMatched = row.AvgPriceMatched,
                SizeMatched = row.SizeMatched,
                SizeRemaining = row.SizeRemaining,
                SizeCancelled = row.SizeCancelled,
                Error = row.Error,
                RejectCode = row.RejectCode,
                PlacedAt = row.PlacedAt,
                BetId = row.BetId
            };

            // Ordering by Id restores insert order. Trades are added directly rather than through
            // Book, so no fill is re-applied and no store row is written. Fills from Create or
            // Reconcile carry no TradeId, so they return to Trades but not to _seen.
            foreach (StoredTrade stored in row.Trades.OrderBy(t => t.Id))
            {
                order.Trades.Add(StorageMapping.ToTrade(stored));
                if (stored.TradeId.Length > 0)
                {
                    order._seen.Add(stored.TradeId);
                }
            }

            return order;
        }

        /// <summary>
        /// Build a placed order from the venue's answer, store it, and book an immediate
        /// fill.
        /// </summary>
        public async Task Create(StockOrder result)
        {
            // Adopt is called before the BetId setter runs Executor.Index.
            Executor.Adopt(this);
            BetId = result.BetId;
            AvgPriceMatched = result.AvgPriceMatched;
            SizeMatched = result.SizeMatched;
            // Example: Size 10 with a venue-reported SizeMatched of 4 and no SizeRemaining gives
            // 6. If both are null, the result is 10.
            SizeRemaining = result.SizeRemaining ??
                            Size - (result.SizeMatched ?? 0m);
            Status = EngineOrderStatusMapping.ToStatus(result.Status);

            // The stored id is awaited first so the immediate fill's OrderId points at the stored
            // row.
            Id = await Executor.Context.Store.AddOrderAsync(StorageMapping.ToStored(this))
                .ConfigureAwait(false);

            decimal? sizeMatched = result.SizeMatched;
            // A null SizeMatched compares false, so no trade is booked. A missing average falls
            // back to the order's own Price.
            if (sizeMatched > 0m)
            {
                Book(new EngineTrade
                {
                    OrderId = Id,
                    Size = sizeMatched.Value,
                    Price = result.AvgPriceMatched ?? Price,
                    Time = Executor.Context.Runtime.NowMilliseconds
                });
            }

            Executor.Context.Journal.RecordOrder(Executor, this, Status);
        }

        /// <summary>
        /// Record a placement the venue refused, store it, and journal it.
        /// </summary>
        public async Task Reject(string error, string? rejectCode = null)
        {
            // The order joins Executor.Orders directly instead of through Adopt, and no bet id is
            // indexed.
            Executor.Orders.Add(this);
            Status = EngineOrderStatus.Rejected;
            // Example: a 150-character error is stored as its first 100 characters; a null error
            // stays null.
            Error = Clip(error);
            RejectCode = rejectCode;

            Id = await Executor.Context.Store.AddOrderAsync(StorageMapping.ToStored(this))
                .ConfigureAwait(false);

            Executor.Context.Journal.RecordOrder(Executor, this, Status);
        }

        /// <summary>
        /// The venue cancelled the unmatched remainder.
        /// </summary>
        public void Cancelled(decimal? sizeCancelled)
        {
            // Status is left as it is; only the cancelled size is recorded and persisted.
            SizeCancelled = sizeCancelled;
            SaveState();
        }

        public void RejectCancel(string error)
        {
            Error = Clip(error);
            SaveState();
            // The journal entry says CancelRejected while the order's own Status stays unchanged.
            Executor.Context.Journal.RecordOrder(Executor, this, EngineOrderStatus.CancelRejected);
        }

        /// <summary>
        /// Apply one stream update: book fills we have not seen yet, adopt the venue's
        /// progress figures and status. Returns true only when something changed, so
        /// replays write nothing.
        /// </summary>
        public bool Update(StockOrderUpdate update)
        {
            EngineOrderStatus before = Status;
            EngineTrade? booked = null;
            foreach (StockOrderTrade stockTrade in update.Trades)
            {
                // The size check runs before _seen.Add, so a zero-size trade does not use up its
                // id. A later positive trade under the same id still books. A repeated id makes
                // Add return false and is skipped.
                if (stockTrade.Size <= 0m || !_seen.Add(stockTrade.TradeId))
                {
                    continue;
                }

                var trade = new EngineTrade
                {
                    OrderId = Id,
                    TradeId = stockTrade.TradeId,
                    Price = stockTrade.Price,
                    Size = stockTrade.Size,
                    Time = stockTrade.MatchedAt?.ToUnixTimeMilliseconds() ??
                           Executor.Context.Runtime.Now.ToUnixTimeMilliseconds()
                };

                booked = Book(trade);
            }

            // Totals come from all Trades, including fills without ids. Example: 2 at 3.0 and 3 at
            // 4.0 give matched 5 and an average of (6 + 12) / 5 = 3.6.
            decimal matched = Trades.Sum(t => t.Size);
            decimal? sizeMatched = matched > 0m ? matched : null;
            decimal? avgPriceMatched = matched > 0m
                ? Trades.Sum(t => t.Size * t.Price) / matched
                : null;
            decimal sizeRemaining = update.SizeRemaining;

            EngineOrderStatus mapped = EngineOrderStatusMapping.ToStatus(update.Status);
            // A still-open bet with any matched size is reported as Traded.
            if (mapped == EngineOrderStatus.Executable && sizeMatched > 0m)
            {
                mapped = EngineOrderStatus.Traded;
            }

            // The comparison uses the values from before the assignments below. AvgPriceMatched is
            // not compared, so a change to it alone does not count.
            bool changed = booked != null || Status != mapped || SizeMatched != sizeMatched ||
                           SizeRemaining != sizeRemaining;

            Status = mapped;
            SizeMatched = sizeMatched;
            // With no trades, the previous average is kept.
            AvgPriceMatched = avgPriceMatched ?? AvgPriceMatched;
            SizeRemaining = sizeRemaining;

            if (!changed)
            {
                return false;
            }

            // The journal entry is written only for a status change or a new fill. A change in the
            // figures alone is saved without one.
            if (Status != before || booked != null)
            {
                Executor.Context.Journal.RecordOrder(Executor, this, Status);
            }

            SaveState();
            return true;
        }

        /// <summary>
        /// Bring the bet up to the venue's truth: book the fills that arrived while the
        /// engine was down, and replace the local view.
        /// </summary>
        public void Reconcile(StockOrder live)
        {
            decimal venueMatched = live.SizeMatched ?? 0m;
            decimal localMatched = Trades.Sum(t => t.Size);

            // A catch-up fill is booked only when the venue reports more matched size and gives an
            // average price. Example: local 4 at 2.0 (spend 8) against venue 10 at 2.6 gives delta
            // 6 at (26 − 8) / 6 = 3.0. When the venue reports less, no trade is booked, but
            // SizeMatched still takes the venue's figure.
            if (venueMatched > localMatched && live.AvgPriceMatched is { } venueAvg)
            {
                decimal delta = venueMatched - localMatched;
                decimal localSpend = Trades.Sum(t => t.Size * t.Price);

                Book(new EngineTrade
                {
                    OrderId = Id,
                    Size = delta,
                    Price = (venueMatched * venueAvg - localSpend) / delta,
                    Time = Executor.Context.Runtime.NowMilliseconds
                });

                Executor.Logger.LogInformation("{Tag} bet {BetId}: +{Delta} matched while down",
                    Tag(), BetId, delta);
            }

            SizeMatched = venueMatched > 0m ? venueMatched : null;
            AvgPriceMatched = live.AvgPriceMatched ?? AvgPriceMatched;
            // A missing SizeRemaining becomes 0 here, whereas Create derives it from Size.
            SizeRemaining = live.SizeRemaining ?? 0m;
            Status = EngineOrderStatusMapping.ToStatus(live.Status);

            SaveState();
            Executor.Context.Journal.RecordReconciled(Executor, this);
            Executor.Logger.LogInformation("{Tag} bet {BetId} {Status} matched={Matched}",
                Tag(), BetId, Status, venueMatched);
        }

        private EngineTrade Book(EngineTrade trade)
        {
            // The steps run in this order: list, fill, then store. An exception from AddTrade
            // reaches the caller after Trades and the fill are already updated.
            Trades.Add(trade);
            Executor.Fill.Apply(trade);
            Executor.Context.Store.AddTrade(StorageMapping.ToStored(trade));

            Executor.Logger.LogInformation("{Tag} bet={BetId} price={Price} size={Size}",
                Tag(), BetId, trade.Price, trade.Size);

            return trade;
        }

        private void SaveState()
        {
            try
            {
                // The whole order row is written from the current in-memory fields.
                Executor.Context.Store.SaveOrder(StorageMapping.ToStored(this));
            }
            catch (Exception ex)
            {
                // State already applied; only the store write failed.
                Executor.Logger.LogError(ex, "{Tag} order could not be stored", Tag());
            }
        }

        /// <summary>
        /// Bounded to 100 characters.
        /// </summary>
        private static string? Clip(string? error) =>
            error?.Length > 100 ? error[..100] : error;
    }
}
