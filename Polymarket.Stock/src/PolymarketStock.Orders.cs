using Microsoft.Extensions.Logging;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using Polymarket.Net;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;
using Polymarket.Net.Signing;
using Polymarket.Stock.Account;
using Polymarket.Stock.Market;
using Polymarket.Stock.Orders;
using Polymarket.Stock.Prices;
using Polymarket.Stock.Stream;

namespace Polymarket.Stock;

/// Stock for Polymarket.
public sealed partial class PolymarketStock : BetStock
{
    // Emits one snapshot PriceUpdate with the full levels of every token of the market.
    private void EmitMarketSnapshot(string conditionId, long? stockTime = null, long? receivedTime = null)
    {
        List<StockPriceLevel> levels = [];
        // The levels are copied under the lock and the event fires after it is released, so
        // handlers never run holding the book lock.
        lock (_bookLock)
        {
            // An unsubscribed market emits nothing. A subscribed token with no book yet adds no
            // levels.
            if (!_conditionTokens.TryGetValue(conditionId, out var tokens))
            {
                Logger.LogDebug("ACT Snapshot dropped market={Market}: not subscribed", conditionId);
                return;
            }
            foreach (var tokenId in tokens)
            {
                if (_books.TryGetValue(tokenId, out var book))
                {
                    levels.AppendBook(tokenId, StockSide.Back, book.Bids);
                    levels.AppendBook(tokenId, StockSide.Lay, book.Asks);
                }
            }
        }
        PriceUpdated?.Invoke(new StockPriceUpdate
        {
            MarketId = conditionId,
            StockTime = stockTime,
            ReceivedTime = receivedTime ?? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            IsSnapshot = true,
            Levels = levels
        });
    }

    // ── Order placement (signed EIP-712 + CLOB POST) ──────────────────────
    public async Task<StockOrderResult> PlaceOrderAsync(StockRunner runner, StockOrderRequest request, CancellationToken ct = default)
    {
        if (_privateKey == null || Account == null)
            throw new InvalidOperationException(
                "Polymarket order needs a signer key (apiKey slot) and an authenticated session.");

        // Odds of 1 or less would give a probability of 1 or more.
        if (request.Price <= 1 || request.Size <= 0)
            return PolyOrderResults.Refuse("BAD_ORDER");

        // The stake in shares, rounded toward zero to two decimals.

        decimal shares = decimal.Round(request.Size * request.Price, 2, MidpointRounding.ToZero);

        // A replacement rounds the shares to the nearest hundredth.

        if (request.Replaces != null)
            shares = decimal.Round(request.Size * request.Price, 2);

        // A lay the runner's own free shares cannot cover is placed as a back on the mirror runner instead.

        if (request.Side == StockSide.Lay)
        {
            var sellable = SellableShares(runner, request.Replaces);
            // A negative sellable count also switches to the mirror; this happens when live lays
            // exceed the holding. Without a mirror, the lay goes out as a sell of the full shares.
            if (sellable < shares && runner.Market.Mirror(runner.Id) is { } mirror)
            {
                Logger.LogInformation($"[PM][PlaceOrder] lay {shares} of {runner.Id}: {sellable} shares free to sell, backing {mirror.Id} instead");
                // The shares worked out above carry over unchanged. The side and price used below
                // come from the mirrored request.
                runner = mirror;
                request = request.Mirror();
            }
        }

        var conditionId = runner.Market.Id;

        var clobMarket = KnownClobMarket(conditionId);
        // The neg-risk flag is signed into the order, so an unknown market or a missing flag
        // refuses the order rather than guessing.
        if (clobMarket?.NegRisk is not { } negRisk)
        {
            Logger.LogWarning("[PM][PlaceOrder] market " + conditionId + ": neg-risk flag not known, order refused");
            return PolyOrderResults.Refuse("MARKET");
        }

        // The exchange version — only v1, v2 or none are supported.

        if (clobMarket.Version is not ("v1" or "v2" or null))
        {
            Logger.LogWarning($"[PM][PlaceOrder] market {conditionId}: version {clobMarket.Version} not supported, order refused");
            return PolyOrderResults.Refuse("MARKET");
        }
        // Both v1 and no version build the non-v2 order.
        var isV2 = clobMarket.Version == "v2";

        var side = request.Side.ToPolySide();

        // Decimal odds to probability, four decimals.

        var priceProb = decimal.Round(1 / request.Price, 4);
        // The four-decimal rounding can push extreme odds out of range. Odds of 1.00001 give
        // 1.0000 and odds of 30000 give 0.0000, and both are refused.
        if (priceProb <= 0 || priceProb >= 1)
        {
            return PolyOrderResults.Refuse("BAD_ORDER");
        }

        // ── Build + Sign + Submit ─────────────────────────────────────────

        var payload = _clob.BuildOrder(
            _privateKey,
            _funder!,
            runner.Id,
            side,
            shares,
            priceProb,
            negRisk,
            PolyAccountKinds.DepositWallet,
            _network,
            OurBuilderCode,
            _sessionSigner,
            isV2);

        // Good-till-cancelled: any unmatched rest of the order stays on the book.
        var response = await _clob.PostOrderAsync(payload, PolyOrderType.Gtc, ct);
        if (!response.IsSuccess || response.Data is not { } placeResponse)
        {
            return PolyOrderResults.Explain(response.ErrorCode, response.Error);
        }

        // The HTTP call can succeed while the venue refuses the order. Without an error code, the
        // refusal reads "REFUSED".
        if (!placeResponse.Success)
            return PolyOrderResults.Explain(response.ErrorCode ?? "REFUSED", placeResponse.ErrorMsg);

        // ── Emit OrderUpdate ──────────────────────────────────────────────
        // The matched shares are the taking amount of a buy and the making amount of a sell.

        var matchedDecimal = side == PolySide.Buy ? placeResponse.TakingAmount : placeResponse.MakingAmount;
        // Shares times probability gives the stake again: 25 shares at 0.4 (odds 2.5) give 10.
        var origSize = shares * priceProb;
        // Only the amount matched at placement is subtracted, so later fills are not reflected in
        // this result.
        var matchedValue = PolyUnits.ToShares(matchedDecimal) * priceProb;

        // The reported price is derived back from the rounded probability, so it can differ
        // slightly from the requested odds. PlacedAt is the local clock, not the venue's.
        return new StockOrderResult
        {
            Order = new StockOrderUpdate
            {
                OrderId = placeResponse.OrderID,
                CustomOrderId = request.CustomOrderId,
                MarketId = conditionId,
                RunnerId = runner.Id,
                Side = request.Side,
                Status = placeResponse.Status.ToStockStatus(),
                Price = PolyOdds.FromProb(priceProb).GetValueOrDefault(),
                Size = origSize,
                PlacedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                SizeRemaining = origSize - matchedValue,
            }
        };
    }

    /// A runner's own shares free to sell: its outright less the potential of every live lay; the replaced order is not counted.

    private static decimal SellableShares(StockRunner runner, string? replaces)
    {
        decimal laid = 0;
        foreach (var order in runner.Orders)
            if (order.Side == StockSide.Lay && order.Status.IsLive() && order.OrderId != replaces)
                laid += (order.Size - order.Matched) * order.Price;

        // Each live lay holds back its unmatched stake times its odds. A stake of 10 with 4
        // matched at odds 2.5 keeps 15 shares back.
        return runner.IfWin - runner.IfLose - laid;
    }

    public async Task<StockOrderResult> CancelOrderAsync(string orderId, CancellationToken ct = default)
    {
        // The client is assumed to exist here; only the key and the session are checked.
        if (_privateKey == null || !_clob!.IsAuthenticated)
            throw new InvalidOperationException(
                "Polymarket cancel needs a signer key (apiKey slot) and an authenticated session.");

        var response = await _clob.CancelOrderAsync(orderId, ct);

        // A successful response counts only when it lists this order as canceled.
        if (response.IsSuccess && response.Data?.Canceled.Contains(orderId) == true)
            return new StockOrderResult();

        // The reason is taken in this order: the venue's per-order reason, then the response
        // error, then a fixed text.
        var reason = response.Data?.NotCanceled?.TryGetValue(orderId, out var perOrder) == true
            ? perOrder
            : response.Error ?? "Cancel refused.";

        // An order that is already closed counts as cancelled, so repeated cancels succeed.
        if (PolyOrderStatuses.IsAlreadyGone(reason)) // the order is already closed
            return new StockOrderResult();

        return PolyOrderResults.Refuse(reason);
    }

    // ── Rest fetch: one order ─────────────────────────────────────────────

    /// Order snapshot by the venue's own order id; null when the read fails.
    public async Task<StockOrderUpdate?> GetOrderAsync(string orderId, CancellationToken ct = default)
    {
        if (_privateKey == null || !_clob!.IsAuthenticated)
            throw new InvalidOperationException("Polymarket order fetch needs a signer key (apiKey slot) and an authenticated session.");

        var response = await _clob.GetOrderAsync(orderId, ct);
        if (!response.IsSuccess || response.Data is not { } order)
            return null;

        return ToOrderUpdate(order, []);
    }

    // ── Rest fetch: open orders ───────────────────────────────────────────

    public async Task<IReadOnlyList<StockOrderUpdate>> GetOpenOrdersAsync(CancellationToken ct = default)
    {
        // Without a session this returns empty rather than throwing, so an unauthenticated caller
        // looks the same as an account with no orders.
        if (!_clob!.IsAuthenticated) return [];

        List<StockOrderUpdate> result = [];
        var fetch = await _clob.FetchOpenOrdersAsync(null, ct);
        // A failed read also returns empty, after a warning.
        if (!fetch.IsSuccess || fetch.Data is not { } orders)
        {
            Logger.LogWarning("[PM][GetOpenOrdersAsync] open orders not read: " + fetch.Error);
            return result;
        }

        foreach (var o in orders)
        {
            result.Add(ToOrderUpdate(o, []));
        }

        return result;
    }

    /// One open order of the venue as an order update, sizes in stake.
    private StockOrderUpdate ToOrderUpdate(PolyOpenOrder o, IReadOnlyList<StockTradeUpdate> trades) => new()
    {
        OrderId = o.Id,
        MarketId = o.Market,
        RunnerId = o.AssetId,
        Side = o.Side.ToStockSide(),
        Status = o.Status.ToStockStatus(),
        Price = PolyOdds.FromProb(o.Price).GetValueOrDefault(),
        Size = o.OriginalSize * o.Price,
        Matched = o.SizeMatched * o.Price,

        // Creation time in seconds, to milliseconds.

        PlacedAt = o.CreatedAt * 1000,
        Trades = trades,
    };

    // ── Rest fetch: order history ─────────────────────────────────────────

    /// Open orders with their own fills, plus closed orders built from the remaining fills.
    public async Task<IReadOnlyList<StockOrderUpdate>> GetOrderHistoryAsync(string marketId, CancellationToken ct = default)
    {
        if (!_clob!.IsAuthenticated) return [];

        var openFetch = await _clob.FetchOpenOrdersAsync(marketId, ct);
        var openOrders = openFetch.Data;
        if (!openFetch.IsSuccess || openOrders == null)
        {
            Logger.LogWarning("[PM][OrderHistory] " + marketId + ": " + openFetch.Error);
            // With no open orders, every fill group becomes a closed order below, including the
            // groups of orders that are still open.
            openOrders = []; // the fills still stand on their own
        }

        // Own fills grouped by order id.

        var fills = await ReadOwnFillsAsync(marketId, ct);

        var fillsByOrder = new Dictionary<string, List<StockFillUpdate>>(StringComparer.Ordinal);
        foreach (var fill in fills)
        {
            if (!fillsByOrder.TryGetValue(fill.OrderId, out var list))
            {
                list = [];
                fillsByOrder.Add(fill.OrderId, list);
            }
            list.Add(fill);
        }

        List<StockOrderUpdate> result = [];
        foreach (var o in openOrders)
        {
            List<StockTradeUpdate> trades = [];
            // Removing the entry claims its fills, so only fills of orders no longer open remain
            // for the closed-order pass.
            if (fillsByOrder.Remove(o.Id, out var own))
                foreach (var fill in own) trades.Add(fill.Trade);

            var update = ToOrderUpdate(o, trades);
            Logger.LogDebug($"[PM][OrderHistory] open order {update}: {string.Join(", ", trades.Select(t => t))}");
            result.Add(update);
        }

        var openCount = result.Count;

        // Fills of orders no longer open make closed orders: side and price of the earliest fill, the matched total as size.

        foreach (var group in fillsByOrder.Values)
        {
            // Never null: every group was created with at least one fill.
            var first = group.MinBy(f => f.Trade.MatchedAt)!;
            List<StockTradeUpdate> trades = [];
            decimal matched = 0;
            foreach (var f in group)
            {
                trades.Add(f.Trade);
                matched += f.Trade.Size;
            }

            // Every order built from fills is reported Filled, with the matched total as its size,
            // whatever its original size was.
            var update = new StockOrderUpdate
            {
                OrderId = first.OrderId,
                MarketId = marketId,
                RunnerId = first.RunnerId,
                Side = first.Trade.Side,
                Status = StockOrderStatus.Filled,
                Price = first.Trade.Price,
                Size = matched,
                Trades = trades,
            };
            Logger.LogDebug($"[PM][OrderHistory] closed order {update}: {string.Join(", ", trades.Select(t => t))}");
            result.Add(update);
        }

        Logger.LogInformation($"[PM][OrderHistory] market {marketId}: {openCount} open orders, {result.Count - openCount} closed orders built from fills");

        return result;
    }

    // ── Rest fetch: positions ─────────────────────────────────────────────

    /// The account's positions; those with no shares or no current value are not reported.
    public async Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default)
    {
        if (Account?.Address is not { Length: > 0 } wallet)
            return [];

        var positions = await FetchAllPositionsAsync(wallet, ct);
        // Any failed page drops the whole list, so a partial set is never reported.
        if (positions == null)
            return [];

        List<StockPosition> result = new(positions.Count);
        foreach (var position in positions)
        {
            if (position.CurrentSize == 0 || position.CurrentValue <= 0)
                continue;

            result.Add(position.ToStockPosition());
        }

        return result;
    }

    /// Every position the data API has for the wallet, page by page; null when a page read fails.

    private async Task<List<PolyDataPosition>?> FetchAllPositionsAsync(string wallet, CancellationToken ct)
    {
        List<PolyDataPosition> all = [];
        string? cursor = null;
        while (true)
        {
            var response = await _data!.FetchPositionsAsync(wallet, 1000, cursor, ct);
            if (!response.IsSuccess || response.Data is not { } page)
                return null;

            all.AddRange(page.Data);

            // A missing cursor also stops the loop, even when more pages are announced.
            if (!page.Pagination.HasMore || page.Pagination.NextCursor == null)
                return all;

            cursor = page.Pagination.NextCursor;
        }
    }

    // ── Relayer (PM.Relayer) ──────────────────────────────────────────────
    public bool HasRelayerKey => _relayerApiKey != null;

    /// Stores the trimmed relayer key; a blank one clears it.
    public void SetRelayerKey(string? apiKey) => _relayerApiKey = string.IsNullOrWhiteSpace(apiKey) ? null : apiKey.Trim();

    // ── Rest fetch: ladder ────────────────────────────────────────────────

    public async Task<StockLadder?> GetLadderAsync(string marketId, CancellationToken ct = default)
    {
        // 1. Market metadata → builds ladder from tick size

        var market = (await ClobMarketAsync(marketId, ct));

        // The tick must lie strictly between 0 and 1 to build a ladder.
        if (market?.MinimumTickSize is not { } tickSize || tickSize <= 0 || tickSize >= 1)
            return null;

        return PolyTicks.Ladder(marketId, tickSize);
    }

    // ── Rest fetch: price ──────────────────────────────────────────────────
    public async Task<StockPriceUpdate?> GetBookAsync(string marketId, CancellationToken ct = default)
    {
        var conditionId = marketId;

        // 1. Market metadata → token IDs

        var market = (await ClobMarketAsync(conditionId, ct));

        if (market?.Tokens is not { } tokens)
            return null;

        // 2. Book per token

        List<StockPriceLevel> levels = [];

        foreach (var tokenMeta in tokens)
        {
            if (tokenMeta.TokenId is not { } tokenId) continue;

            var bookFetch = await _clob!.FetchBookAsync(tokenId, ct);
            // Tokens without an id, or whose book read fails, are skipped, so the snapshot can be
            // partial or empty.
            if (!bookFetch.IsSuccess || bookFetch.Data is not { } book)
                continue;

            levels.AppendLevels(tokenId, StockSide.Back, book.Bids);
            levels.AppendLevels(tokenId, StockSide.Lay, book.Asks);
        }

        return new StockPriceUpdate
        {
            MarketId = marketId,
            ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            IsSnapshot = true,
            Levels = levels
        };
    }

    public async Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync(string marketId, CancellationToken ct = default)
    {
        Dictionary<(string Token, decimal Price), decimal> byKey = [];

        var market = (await ClobMarketAsync(marketId, ct));
        if (market == null || market.MinimumTickSize is not { } tick || tick <= 0 || tick >= 1
            || market.Tokens is not { } tokenList)
        {
            Logger.LogWarning("[PM][GetTradedAsync] market " + marketId + ": market or tick size not read");
            return [];
        }
        List<string> tokens = [];
        foreach (var token in tokenList)
            if (token.TokenId is { } tokenId)
                tokens.Add(tokenId);

        string? cursor = null;
        var scanned = 0;

        // The limit is checked only between pages, so up to 499 trades past it can still be read.
        while (scanned < TradedScanLimit)
        {
            var pageFetch = await _data!.FetchTradesAsync(marketId, 500, cursor, ct);
            if (!pageFetch.IsSuccess || pageFetch.Data is not { } page) break;
            foreach (var t in page.Data)
            {
                // Trades at a price of 0 or 1, trades of no size, and trades on tokens outside
                // this market are left out.
                if (t.Price <= 0 || t.Price >= 1 || t.Size <= 0 || !tokens.Contains(t.TokenId))
                    continue;
                var key = (t.TokenId, PolyTicks.OnTick(t.Price, tick));
                byKey[key] = byKey.GetValueOrDefault(key) + t.Size;
            }
            scanned += page.Data.Count;
            if (!page.Pagination.HasMore || page.Pagination.NextCursor == null) break;
            cursor = page.Pagination.NextCursor;
        }

        // In a two-outcome market a trade at p on one token counts as a trade at 1−p on the other.

        if (tokens.Count == 2)
        {
            // The pairs are copied first because the loop adds to the dictionary, and entries
            // added here are not inverted again. A bucket of 100 shares at 0.35 on one token adds
            // 100 shares at 0.65 on the other.
            foreach (var ((token, price), size) in byKey.ToList())
            {
                var opposite = tokens[0] == token ? tokens[1] : tokens[0];
                var invertedKey = (opposite, PolyTicks.OnTick(1m - price, tick));
                byKey[invertedKey] = byKey.GetValueOrDefault(invertedKey) + size;
            }
        }

        List<StockTradedLevel> result = new(byKey.Count);
        foreach (var ((token, price), size) in byKey)
        {
            // Size goes out as stake, shares times probability: 100 shares at 0.65 count as 65. A
            // probability with no odds is dropped.
            if (PolyOdds.FromProb(price) is { } odds)
                result.Add(new StockTradedLevel { RunnerId = token, Price = odds, Size = size * price });
        }
        return result;
    }

    // ── Session signers ───────────────────────────────────────────────────
    /// The owner wallet, null in session mode, which has no signer private key.
    public string? OwnerAddress => _isSessionLogin ? null : _privateKey == null ? null : _clob!.SignerAddress;

    /// The session signing key, null outside session mode.
    public string? SessionSigner => _isSessionLogin ? _sessionSigner : null;

    /// The CLOB credentials, null outside session mode.
    public PolyApiCreds? SessionCredentials => _isSessionLogin ? _clob!.Credentials : null;

    /// Proof that the caller owns the wallet: a signature over (address, timestamp) by the owner's private key.
    public string SignOwnerProof(long timestamp)
        => OwnerAddress != null && Account?.Address is { Length: > 0 } address
            ? PolyOwnerProof.Sign(address, timestamp, _privateKey!)
            : throw new InvalidOperationException("Only the wallet owner, logged in, can prove ownership.");

    /// The owner's session signers — null in session mode or when the venue read fails, empty when none is bound.
    public async Task<IReadOnlyList<PolySessionSigner>?> GetSessionSignersAsync(CancellationToken ct = default)
    {
        // Returns null in session mode or without a signer key, before any request is made.
        if (OwnerAddress == null) return null;
        var result = await _clob!.FetchSessionSignersAsync(ct);
        if (!result.IsSuccess || result.Data is not { } response)
        {
            Logger.LogWarning("Polymarket session-signers failed: {Error} code={Code}", result.Error, result.ErrorCode);
            return null;
        }
        // A missing list from the venue reads as no signers bound.
        return response.Signers ?? [];
    }
}
