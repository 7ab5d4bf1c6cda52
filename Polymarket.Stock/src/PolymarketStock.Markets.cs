using Microsoft.Extensions.Logging;
using GalmeLia.Net.Sockets.Models;
using GalmeLia.Stock;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Stream;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Stock.Browse;
using Polymarket.Stock.Market;
using Polymarket.Stock.Orders;
using Polymarket.Stock.Stream;

namespace Polymarket.Stock;

/// <summary>
/// Events and markets as the venue gives them, their fee terms, and the market websocket that feeds the books.
/// </summary>
public sealed partial class PolymarketStock : BetStock
{
    // ── CLOB markets and their terms ──────────────────────────────────────

    /// <summary>The CLOB record of a market already read, or null.</summary>
    private ClobMarket? KnownClobMarket(string conditionId)
    {
        lock (_eventLock) return _clobMarkets.GetValueOrDefault(conditionId);
    }

    /// <summary>The CLOB record of a market, read once and then kept; null when the read fails.</summary>
    private async Task<ClobMarket?> ClobMarketAsync(string conditionId, CancellationToken ct)
    {
        if (KnownClobMarket(conditionId) is { } known) return known;
        var read = await _clob.FetchMarketAsync(conditionId, ct);
        if (!read.IsSuccess || read.Data is not { } market)
        {
            Logger.LogWarning("[PM][ClobMarket] {Market} not read: {Error}", conditionId, read.Error);
            return null;
        }
        lock (_eventLock) _clobMarkets[conditionId] = market;
        return market;
    }

    /// <summary>Keeps what the market charges, for the fees of its fills.</summary>
    private void RememberTerms(GammaMarket market)
    {
        if (market.ConditionId is not { Length: > 0 } id) return;
        lock (_eventLock)
        {
            _terms[id] = MarketTerms.From(market);
            _termsMissed.Remove(id);
        }
    }

    /// <summary>The market's remembered terms, or <see cref="MarketTerms.Unknown"/>.</summary>
    private MarketTerms Terms(string marketId)
    {
        lock (_eventLock) return _terms.GetValueOrDefault(marketId, MarketTerms.Unknown);
    }

    /// <summary>
    /// Reads the terms of the markets not yet known; a market Gamma did not answer for is asked again
    /// only after <see cref="TermsRetry"/>.
    /// </summary>
    private async Task WarmTermsAsync(IEnumerable<string> marketIds, CancellationToken ct)
    {
        var now = DateTimeOffset.UtcNow;
        List<string> wanted;
        lock (_eventLock)
            wanted = marketIds.Distinct().Where(id => !_terms.ContainsKey(id)
                && !(_termsMissed.TryGetValue(id, out var missed) && now - missed < TermsRetry)).ToList();
        foreach (var id in wanted)
        {
            var read = await _gamma.FetchMarketByConditionAsync(id, ct);
            if (read.Data?.FirstOrDefault() is { } market)
                RememberTerms(market);
            else
                lock (_eventLock) _termsMissed[id] = now;
        }
    }

    // ── events and markets ────────────────────────────────────────────────

    /// <summary>One browse node for a game: the events sharing one base title, ids joined by ','.</summary>
    private StockNode ToNode(List<GammaEvent> game, StockMarketFilter filter) => new()
    {
        Id = StockNodeId.Make("e", string.Join(EventIdSeparator, game.Select(e => e.Id))),
        Name = game.GameName(),
        Level = StockNodeLevel.Event,
        ParentId = filter.ParentId,
        HasChildren = true,
        StartAt = game.Select(e => e.EventStart()).Min()?.ToUnixTimeMilliseconds(),
        InPlay = game.Any(e => e.IsLive()),
        Volume = game.MainVolume() ?? game.Sum(e => e.Volume ?? 0),
        Country = CountryOfEvent(game[0]),
        LogoUrl = game[0].Icon,
    };

    /// <summary>The Gamma events behind an event id (a game node joins several with ','); their terms are kept.</summary>
    private async Task<List<GammaEvent>> FetchGameEventsAsync(string eventId, CancellationToken ct)
    {
        List<GammaEvent> events = [];
        foreach (var id in eventId.Split(EventIdSeparator, StringSplitOptions.RemoveEmptyEntries))
        {
            var read = await _gamma.FetchEventByIdAsync(id, ct);
            if (!read.IsSuccess || read.Data is not { } e)
            {
                Logger.LogWarning("[PM][GetEvent] {Event} not read: {Error}", id, read.Error);
                continue;
            }
            foreach (var market in e.Markets) RememberTerms(market);
            events.Add(e);
        }
        return events;
    }

    public async Task<StockEvent?> GetEventAsync(string eventId, CancellationToken ct = default)
    {
        var events = await FetchGameEventsAsync(eventId, ct);
        return events.Count == 0 ? null : events[0].ToStockEvent();
    }

    /// <summary>The markets of the event's Gamma events, added to the event.</summary>
    public async Task<IReadOnlyList<StockMarket>> GetEventMarketsAsync(StockEvent stockEvent, CancellationToken ct = default)
    {
        var events = await FetchGameEventsAsync(stockEvent.Id, ct);
        if (events.Count == 0) return [];
        var owner = stockEvent as PolymarketEvent ?? events[0].ToStockEvent();
        List<StockMarket> markets = [];
        foreach (var market in events.SelectMany(e => e.Markets).Where(m => m.ConditionId is { Length: > 0 }))
        {
            var stockMarket = market.ToStockMarket(owner);
            owner.Add(stockMarket);
            markets.Add(owner.GetMarket(stockMarket.Id) ?? stockMarket);
        }
        return markets;
    }

    /// <summary>The visited market, read from the CLOB (tokens, tick, neg-risk flag) and added to its event.</summary>
    public async Task<StockMarket?> GetMarketAsync(StockEvent stockEvent, string marketId, CancellationToken ct = default)
    {
        if (await ClobMarketAsync(marketId, ct) is not { } clobMarket) return null;
        if (stockEvent.GetMarket(marketId) is { } held) return held;
        await WarmTermsAsync([marketId], ct);
        var owner = stockEvent as PolymarketEvent
            ?? new PolymarketEvent { Id = stockEvent.Id, Name = stockEvent.Name, StartAt = stockEvent.StartAt, GameId = stockEvent.GameId };
        var market = clobMarket.ToStockMarket(Terms(marketId).FeeRate, owner);
        stockEvent.Add(market);
        return stockEvent.GetMarket(marketId) ?? market;
    }

    // ── the market websocket ──────────────────────────────────────────────

    /// <summary>Feeds the books of these markets' tokens from the market websocket, opened on first use.</summary>
    public async Task SubscribeMarketsAsync(IReadOnlyCollection<string> marketIds, CancellationToken ct = default)
    {
        List<string> assets = [];
        foreach (var marketId in marketIds)
        {
            if (await ClobMarketAsync(marketId, ct) is not { Tokens: { } tokens }) continue;
            var ids = tokens.Select(t => t.TokenId).OfType<string>().ToList();
            lock (_bookLock)
            {
                _conditionTokens[marketId] = ids;
                foreach (var id in ids)
                {
                    _tokenToCondition[id] = marketId;
                    _books.TryAdd(id, new TokenBook());
                }
            }
            assets.AddRange(ids);
        }
        if (assets.Count > 0)
            EnsureMarketStream().SubscribeAssets(assets);
    }

    private PolymarketStreamClient EnsureMarketStream()
    {
        lock (_streamLock)
        {
            if (_stream is not null) return _stream;
            var stream = new PolymarketStreamClient(new FastWebOptions
            {
                Uri = MarketStreamUri,
                HeartbeatOptions = new FastWebHeartbeatOptions { Enabled = true },
                Logger = new FastWebLogger("[Polymarket market WS] ",
                    m => Logger.LogInformation("{Message}", m),
                    (m, ex) => Logger.LogError(ex, "{Message}", m), LogRaw)
            });
            // Handlers are attached before connecting, so the first books find their listener.
            stream.BookReceived += OnBook;
            stream.PriceChangeReceived += OnPriceChange;
            stream.LastTradeReceived += OnLastTrade;
            stream.StatusChanged += status => OnSocketStatus(status, "market");
            _stream = stream;
            _ = stream.ConnectAsync();
            return stream;
        }
    }

    /// <summary>A token's whole book: both sides replaced, then the market's snapshot.</summary>
    private void OnBook(PolyBookMessage message)
    {
        string? conditionId;
        lock (_bookLock)
        {
            if (!_books.TryGetValue(message.AssetId, out var book)) return;
            book.Bids.Replace(message.Bids);
            book.Asks.Replace(message.Asks);
            conditionId = _tokenToCondition.GetValueOrDefault(message.AssetId);
        }
        if (conditionId is not null) EmitMarketSnapshot(conditionId, message.Timestamp);
    }

    /// <summary>Changed levels: a size of zero removes the level; then the market's snapshot.</summary>
    private void OnPriceChange(PolyPriceChangeMessage message)
    {
        lock (_bookLock)
            foreach (var change in message.PriceChanges)
            {
                if (!_books.TryGetValue(change.AssetId, out var book)) continue;
                var side = change.Side == PolySide.Buy ? book.Bids : book.Asks;
                if (change.Size <= 0) side.Remove(change.Price);
                else side[change.Price] = change.Size;
            }
        EmitMarketSnapshot(message.Market, message.Timestamp);
    }

    /// <summary>A trade on the public tape, as one public trade in stake at odds.</summary>
    private void OnLastTrade(PolyLastTradeMessage message)
    {
        if (PolyOdds.FromProb(message.Price) is not { } price) return;
        PriceUpdated?.Invoke(new StockPriceUpdate
        {
            MarketId = message.Market,
            StockTime = message.Timestamp,
            ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            PublicTrades = [new StockPublicTrade { RunnerId = message.AssetId, Side = message.Side.ToStockSide(), Price = price, Size = message.Size * message.Price }],
        });
    }
}
