using NLog;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;
using System.Collections.Concurrent;

namespace GalmeLia.App.Services.Markets
{
    public sealed class MarketCatalog : IMarketCatalog
    {
        private readonly IStockSession _session;
        private readonly ILogger _logger;
        /// <summary>
        /// Market ids and event ids share this map, since IconOf also looks an event id up here.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _icons = new(StringComparer.Ordinal);

        public MarketCatalog(IStockSession session, ILogger logger)
        {
            _session = session;
            _logger = logger;
        }

        public StockMarket? Peek(string marketId)
        {
            if (marketId is null || marketId.Length == 0) { return null; }

            return _session.Markets?.GetMarket(marketId);
        }

        public void LearnIcon(string marketId, string url)
        {
            // An empty url is never stored, so any hit carries a url.
            if (marketId is null || marketId.Length == 0
                || url is null || url.Length == 0)
            {
                return;
            }

            // A later url for the same id replaces the earlier one.
            _icons[marketId] = url;
        }

        // Tennis reads the icon off the event, not the market, and a Bf runner
        // passes its market id - so the lookup falls back from the market to
        // its event, and from the event to any of its markets.
        public string? IconOf(string marketId)
        {
            if (marketId is null || marketId.Length == 0) { return null; }

            if (_icons.TryGetValue(marketId, out string? icon)) { return icon; }

            StockMarket? market = Peek(marketId);
            if (market is null) { return null; }

            if (_icons.TryGetValue(market.Event.Id, out icon)) { return icon; }

            // The first sibling with an icon wins, in the event's market order.
            foreach (StockMarket sibling in market.Event.Markets)
            {
                if (_icons.TryGetValue(sibling.Id, out icon)) { return icon; }
            }

            return null;
        }

        public void Clear() => _icons.Clear();

        // The event's own markets, whatever made them - cached away, or read
        // by Open Market.
        public IReadOnlyList<StockMarket> OfEvent(string? eventId)
        {
            // A null or empty id, no session, or an unknown event all give an empty list.
            StockEvent? @event = eventId is { Length: > 0 } ? _session.Markets?.GetEvent(eventId) : null;

            return @event?.Markets ?? Array.Empty<StockMarket>();
        }
    }
}
