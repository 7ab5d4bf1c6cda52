/*
 * Tracks the link state of the session's current stock and raises Changed when the watched stock
 * is swapped or its link moves. Watch must be called again after the session's stock changes: it
 * unhooks the old stock's LinkChanged, hooks the new one and raises Changed at once on the calling
 * thread, while link changes reported by the stock are posted to the UI thread.
 */
using Avalonia.Threading;
using NLog;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.Stock;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Services.Links
{
    public sealed class LinkService : ILinkService
    {
        /// <summary>
        /// Dead when the session has no current stock.
        /// </summary>
        public StockLink State => _session.Current?.Link ?? StockLink.Dead;

        public event EventHandler? Changed;

        private readonly IStockSession _session;
        private readonly ILogger _logger;

        private IStock? _stock;

        public LinkService(IStockSession session, ILogger logger)
        {
            _session = session;
            _logger = logger;
        }

        public void Watch()
        {
            IStock? stock = _session.Current;

            // The same stock as before needs no rewiring, so no log and no event.
            if (ReferenceEquals(stock, _stock)) { return; }

            if (_stock is not null) { _stock.LinkChanged -= OnLink; }

            _stock = stock;

            if (_stock is not null) { _stock.LinkChanged += OnLink; }

            _logger.Info($"[LKS][Watch] LINK watch {_session.LoggedInTo?.ToString() ?? "no stock"}: {State}");

            Changed?.Invoke(this, EventArgs.Empty);
        }

        // The marshal is the whole point: a LINK that dies on the delivery
        // thread must not raise the event there.
        private void OnLink(StockLink link)
        {
            _logger.Info($"[LKS][OnLink] LINK {_session.LoggedInTo?.ToString() ?? "no stock"} changed: {link}");
            Dispatcher.UIThread.Post(() => Changed?.Invoke(this, EventArgs.Empty));
        }
    }
}
