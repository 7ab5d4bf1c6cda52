/*
 * Keeps the current stock's positions, open orders and trade history, polling all three every 30
 * seconds once Start runs and on demand through the refresh calls. Every read goes through
 * ReadAsync, which holds a one-slot semaphore so reads never overlap, swaps in the new list, and
 * raises Changed before and after the read so views can show a loading state. Changed is always
 * delivered on the UI thread. Stop cancels the loop and empties the lists, and a finished redeem
 * rereads the positions.
 */
using Avalonia.Threading;
using NLog;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Orders;
using StockTrade = GalmeLia.Stock.Account.StockTrade;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Services.Portfolio
{
    public sealed class PortfolioService : IPortfolioService
    {
        public event EventHandler<PortfolioChangedEventArgs>? Changed;

        /// <summary>
        /// Gap between poll passes; the first pass runs straight away on Start.
        /// </summary>
        public static readonly TimeSpan Interval = TimeSpan.FromSeconds(30);

        private readonly IStockSession _session;
        private readonly ISettingManager _settings;
        private readonly ILogger _logger;

        private CancellationTokenSource? _cts;
        /// <summary>
        /// One flag per part; IsLoading indexes this map, so a part missing here would throw.
        /// </summary>
        private readonly Dictionary<PortfolioPart, bool> _loading = new()
        {
            [PortfolioPart.Positions] = false,
            [PortfolioPart.OpenOrders] = false,
            [PortfolioPart.Trades] = false
        };

        /// <summary>
        /// Serialises every read, polled or manual, so a refresh waits for a running poll read
        /// instead of racing it.
        /// </summary>
        private readonly SemaphoreSlim _gate = new(1, 1);

        /// <summary>
        /// Each list is replaced whole, never edited in place, so a caller holding the old
        /// reference keeps a consistent list.
        /// </summary>
        private IReadOnlyList<StockPosition> _positions = Array.Empty<StockPosition>();
        private IReadOnlyList<StockOrderUpdate> _openOrders = Array.Empty<StockOrderUpdate>();
        private IReadOnlyList<StockTrade> _trades = Array.Empty<StockTrade>();

        public IReadOnlyList<StockPosition> Positions => _positions;

        public IReadOnlyList<StockOrderUpdate> OpenOrders => _openOrders;

        public IReadOnlyList<StockTrade> Trades => _trades;

        public PortfolioService(IStockSession session, ISettingManager settings, ILogger logger)
        {
            _session = session;
            _settings = settings;
            _logger = logger;
        }

        public int TradeDepth
        {
            get => _settings.Settings.History.TradeDepth;

            set
            {
                // An unchanged depth does nothing: no save and no reread.
                if (_settings.Settings.History.TradeDepth == value) { return; }

                _settings.Settings.History.TradeDepth = value;
                _settings.Save(AppSettingType.History);

                // Fire and forget, because a setter cannot await. ReadAsync reports its own
                // failures through Changed.
                _ = RefreshAsync(PortfolioPart.Trades);
            }
        }

        /// <summary>
        /// The trades count is today's trades only, not the fetched list's length; any part other
        /// than orders and trades counts positions.
        /// </summary>
        public int Count(PortfolioPart part) => part switch
        {
            PortfolioPart.OpenOrders => _openOrders.Count,
            PortfolioPart.Trades => TradesToday,
            _ => _positions.Count
        };

        // Today means today, not the last N the depth asked for. The dates
        // are filtered here, against the device clock.
        public int TradesToday
        {
            get
            {
                // MatchedAt is compared by local date (an unknown time counts nowhere). At UTC+2, a trade
                // matched at 23:30 UTC counts on the next local day.
                DateTime today = DateTimeOffset.Now.Date;
                int count = 0;

                foreach (StockTrade trade in _trades)
                {
                    if (trade.MatchedAt?.ToLocalTime().Date == today) { count++; }
                }

                return count;
            }
        }

        public bool IsLoading(PortfolioPart part) => _loading[part];

        public void Start()
        {
            // A second Start while polling is already running is ignored.
            if (_cts is not null) { return; }

            _cts = new();
            _ = PollAsync(_cts.Token);
        }

        public void Stop()
        {
            // Cancelling ends PollAsync through its OperationCanceledException catch, and clearing
            // _cts lets a later Start begin a fresh loop.
            _cts?.Cancel();
            _cts?.Dispose();
            _cts = null;

            // The last session's rows must not survive a sign-out.
            _positions = Array.Empty<StockPosition>();
            _openOrders = Array.Empty<StockOrderUpdate>();
            _trades = Array.Empty<StockTrade>();

            // Every part is reported idle with no error, so listeners can reread the emptied
            // lists.
            foreach (PortfolioPart part in _loading.Keys)
            {
                Raise(part, false, false);
            }
        }

        public Task RefreshAsync(PortfolioPart part, bool manual = true)
        {
            // Manual reads run with no token, so Stop does not cut them short.
            return ReadAsync(part, CancellationToken.None, manual);
        }

        public bool CanRedeem => _session.Current?.Supports(StockCapability.Account) ?? false;

        public async Task<StockRedeem> RedeemAsync(string marketId)
        {
            IStock? stock = _session.Current;

            if (stock is null || !stock.Supports(StockCapability.Account))
            {
                // No stock, or one without account support, is reported as a status rather than
                // thrown.
                return StockRedeem.Of(StockRedeemStatus.NotLoggedIn);
            }

            _logger.Info($"[PFS][RedeemAsync] Redeem {marketId} requested");

            StockRedeem result;
            try
            {
                result = await stock.RedeemAsync(marketId, CancellationToken.None);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"[PFS][RedeemAsync] Redeem {marketId} threw");
                // A throw is folded into a Failed result carrying the message, so the caller gets
                // a result instead of the exception.
                result = StockRedeem.Of(StockRedeemStatus.Failed, ex.Message);
            }

            _logger.Info($"[PFS][RedeemAsync] Redeem {marketId}: {result.Status} {result.TransactionHash ?? "-"} {result.Error ?? string.Empty}");

            // Positions are what a redeem moves; a submitted one has not moved it yet.
            if (result.IsDone)
            {
                await ReadAsync(PortfolioPart.Positions, CancellationToken.None, true);
            }

            return result;
        }

        public async Task RefreshAllAsync()
        {
            // One part after another, each taking the gate in turn.
            await ReadAsync(PortfolioPart.Positions, CancellationToken.None, true);
            await ReadAsync(PortfolioPart.OpenOrders, CancellationToken.None, true);
            await ReadAsync(PortfolioPart.Trades, CancellationToken.None, true);
        }

        private async Task PollAsync(CancellationToken ct)
        {
            using PeriodicTimer timer = new(Interval);

            try
            {
                // Reads once before the first tick, so the lists fill without a 30-second wait.
                await ReadAllAsync(ct);

                while (await timer.WaitForNextTickAsync(ct))
                {
                    await ReadAllAsync(ct);
                }
            }
            catch (OperationCanceledException)
            {
                // Stopped.
            }
        }

        private async Task ReadAllAsync(CancellationToken ct)
        {
            await ReadAsync(PortfolioPart.Positions, ct);
            await ReadAsync(PortfolioPart.OpenOrders, ct);
            await ReadAsync(PortfolioPart.Trades, ct);
        }

        private async Task ReadAsync(PortfolioPart part, CancellationToken ct, bool manual = false)
        {
            // With no current stock the read is skipped silently: no event, and the lists stay as
            // they are.
            IStock? stock = _session.Current;

            if (stock is null) { return; }

            // A cancellation during this wait throws out before any event is raised; in the poll
            // loop that ends the loop.
            await _gate.WaitAsync(ct);

            // Raised only after the gate is taken, so loading true means this read is actually
            // running.
            Raise(part, true, manual);

            try
            {
                switch (part)
                {
                    case PortfolioPart.OpenOrders:
                        _openOrders = await stock.GetOpenOrdersAsync(ct);
                        break;

                    case PortfolioPart.Trades:
                        // The depth is read at call time, so a TradeDepth change applies to this
                        // very read.
                        _trades = await stock.GetTradeHistoryAsync(
                            _settings.Settings.History.TradeDepth, ct);
                        break;

                    default:
                        _positions = await stock.GetPositionsAsync(ct);
                        break;
                }

                Raise(part, false, manual);
            }
            catch (OperationCanceledException)
            {
                // A cancelled read still clears its loading flag, with no error, and keeps the
                // previous list.
                Raise(part, false, manual);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"[PFS][ReadAsync] Failed to read {part} for the portfolio");

                // The previous list stays; only the error travels to listeners.
                Raise(part, false, manual, ex);
            }
            finally
            {
                _gate.Release();
            }
        }

        private void Raise(PortfolioPart part, bool loading, bool manual, Exception? error = null)
        {
            // The flag changes at once on the calling thread, even when the event itself is
            // posted.
            _loading[part] = loading;

            PortfolioChangedEventArgs args = new()
            {
                Part = part,
                IsLoading = loading,
                Manual = manual,
                Error = error
            };

            // Already on the UI thread, handlers run before Raise returns; from any other thread
            // the event is queued.
            if (Dispatcher.UIThread.CheckAccess())
            {
                Changed?.Invoke(this, args);
            }
            else
            {
                Dispatcher.UIThread.Post(() => Changed?.Invoke(this, args));
            }
        }
    }
}
