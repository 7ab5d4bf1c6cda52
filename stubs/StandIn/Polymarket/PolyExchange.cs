// Stands in for Polymarket's exchange state behind its servers: the Gamma catalogue (events, markets, tags,
// sports), the CLOB's accounts, order books and matching, the Data API's tape and positions, and the relayer's
// deposit-wallet nonces and transactions. Everything is kept in memory, loaded from Polymarket/seed.json.
using System.Globalization;
using System.Numerics;
using System.Text.Json;

namespace StandIn.Polymarket;

internal sealed class PolySeed
{
    public long ChainId { get; init; }
    public string ExchangeV2 { get; init; } = "";
    public string NegRiskExchangeV2 { get; init; } = "";
    public string ExchangeV3 { get; init; } = "";
    public string DepositWalletFactory { get; init; } = "";
    public string DepositWalletImplementation { get; init; } = "";
    public string CtfCollateralAdapter { get; init; } = "";
    public string NegRiskCtfCollateralAdapter { get; init; } = "";
    public decimal StartingBalance { get; init; }
    public List<string> RelayerKeys { get; init; } = [];
    public List<Grant> Grants { get; init; } = [];
    public List<Legacy> LegacyAccounts { get; init; } = [];
    public List<Tag> Tags { get; init; } = [];
    public Dictionary<string, List<string>> RelatedTags { get; init; } = [];
    public List<Sport> Sports { get; init; } = [];
    public List<Event> Events { get; init; } = [];

    public sealed record Grant(string Token, decimal Shares);
    public sealed record Legacy(string Owner, string Wallet, int SignatureType, decimal Balance);
    public sealed record Tag(string Id, string Label, string Slug, bool Published);
    public sealed record Sport(string Name, string Tags, long PrimaryTagId, string Resolution, string Image);
    public sealed record Team(string Name, string Ordering, string? Logo);

    public sealed class Event
    {
        public string Id { get; init; } = "";
        public string Title { get; init; } = "";
        public List<string> Tags { get; init; } = [];
        public string? GameId { get; init; }
        public string? League { get; init; }
        public string? Sport { get; init; }
        public bool Live { get; set; }
        public bool Ended { get; init; }
        public string? Score { get; set; }
        public string? Period { get; set; }
        public int Elapsed { get; set; }
        public double StartInHours { get; init; }
        public decimal Volume { get; init; }
        public string? Icon { get; init; }
        public List<Team> Teams { get; init; } = [];
        public List<Market> Markets { get; init; } = [];
        public DateTimeOffset Start;
    }

    public sealed class Market
    {
        public string ConditionId { get; init; } = "";
        public string Question { get; init; } = "";
        public string? GroupItemTitle { get; init; }
        public List<string> Outcomes { get; init; } = [];
        public List<string> Tokens { get; init; } = [];
        public decimal Price { get; init; } = 0.5m;
        public string? SportsMarketType { get; init; }
        public bool NegRisk { get; init; }
        public string? Version { get; init; }
        public decimal FeeRate { get; init; }
        public decimal OrderMinSize { get; init; } = 5;
        public decimal TickSize { get; init; } = 0.01m;
        public bool Closed { get; init; }
        public string? Winner { get; init; }
        public decimal Volume { get; init; }
        public Event Event = null!;
    }
}

internal sealed class PolyOrder
{
    public required string Id, Key, Wallet, Token, Side, Outcome;
    public required PolySeed.Market Market;
    public decimal Price, Original, Matched;
    public string Status = "LIVE";
    public long CreatedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    public long Seq;
    public List<string> Trades = [];
    public decimal Remaining => Original - Matched;
}

internal sealed class PolyAccount
{
    public required string Owner, Wallet, ApiKey, Secret, Passphrase;
    public decimal Balance;
    public int SignatureType = 3;
    public Dictionary<string, decimal> Shares = [];
    public Dictionary<string, decimal> Cost = [];
    public BigInteger Nonce;
    public long FirstEntry = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
}

internal sealed record PolyLeg(string OrderId, string Key, string Wallet, decimal Amount, decimal Price, string Token, string Side, string Outcome);

internal sealed record PolyTrade(string Id, string TakerOrderId, PolySeed.Market Market, string Token, string Side, decimal Size,
    decimal Price, long MatchTime, string TakerKey, string TakerWallet, string Outcome, string TxHash, List<PolyLeg> Legs);

/// <summary>What one change sends out: user-channel frames per API key, market-channel frames per token.</summary>
internal sealed class PolyPush
{
    public readonly List<(string Key, object Frame)> User = [];
    public readonly List<(string Token, object Frame)> Market = [];
}

internal sealed class PolyExchange
{
    public const string HouseKey = "house";
    private const string HouseWallet = "0x000000000000000000000000000000000000dEaD";
    public readonly object Gate = new();
    public readonly PolySeed Seed;
    public readonly Dictionary<string, PolySeed.Market> Markets = new(StringComparer.OrdinalIgnoreCase);
    public readonly Dictionary<string, PolySeed.Market> TokenMarket = [];
    public readonly Dictionary<string, List<PolyOrder>> Bids = [], Asks = [];
    public readonly Dictionary<string, PolyOrder> Orders = [];
    public readonly Dictionary<string, PolyAccount> ByOwner = new(StringComparer.OrdinalIgnoreCase);
    public readonly Dictionary<string, PolyAccount> ByKey = [];
    public readonly Dictionary<string, PolyAccount> ByWallet = new(StringComparer.OrdinalIgnoreCase);
    public readonly HashSet<string> Deployed = new(StringComparer.OrdinalIgnoreCase);
    public readonly List<PolyTrade> Trades = [];
    public readonly Dictionary<string, (string Hash, string State)> Transactions = [];
    public readonly Dictionary<string, decimal> LastPrice = [];
    private long _seq;

    public PolyExchange(string seedPath)
    {
        Seed = JsonSerializer.Deserialize<PolySeed>(File.ReadAllText(seedPath), new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!;
        var now = DateTimeOffset.UtcNow;
        foreach (var e in Seed.Events)
        {
            e.Start = now.AddHours(e.StartInHours);
            foreach (var m in e.Markets)
            {
                m.Event = e;
                Markets[m.ConditionId] = m;
                for (var i = 0; i < m.Tokens.Count; i++)
                {
                    var token = m.Tokens[i];
                    TokenMarket[token] = m;
                    Bids[token] = [];
                    Asks[token] = [];
                    if (m.Closed) continue;
                    // House liquidity around the market's price: the first token at p, the second at 1 - p.
                    var p = i == 0 ? m.Price : 1 - m.Price;
                    foreach (var step in new[] { 1, 2 })
                    {
                        Rest(House(m, token, "BUY", p - step * 5 * m.TickSize));
                        Rest(House(m, token, "SELL", p + step * 5 * m.TickSize));
                    }
                    // A short public tape the house made before the stand-in started.
                    for (var t = 0; t < 3; t++)
                        Trades.Add(new PolyTrade(NewId("t"), NewId("o"), m, token, t % 2 == 0 ? "BUY" : "SELL", 20 + 10 * t,
                            p + (t - 1) * m.TickSize, now.AddMinutes(-30 + t).ToUnixTimeSeconds(), HouseKey, HouseWallet,
                            m.Outcomes[i], TxHash(), []));
                }
                App.MarketHistory.Polymarket(this, m);
            }
        }
        foreach (var legacy in Seed.LegacyAccounts)
            Deployed.Add(legacy.Wallet);
    }

    private PolyOrder House(PolySeed.Market m, string token, string side, decimal price) => new()
    {
        Id = NewId("0x"), Key = HouseKey, Wallet = HouseWallet, Token = token, Side = side, Market = m,
        Outcome = m.Outcomes[m.Tokens.IndexOf(token)], Price = price, Original = 1000,
    };

    public static string NewId(string prefix) => prefix + Convert.ToHexStringLower(Guid.NewGuid().ToByteArray()) + Convert.ToHexStringLower(Guid.NewGuid().ToByteArray());
    public static string TxHash() => NewId("0x");
    public static string Base6(decimal v) => decimal.Round(v * 1_000_000m, 0).ToString(CultureInfo.InvariantCulture);
    public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    // ── accounts ─────────────────────────────────────────────────────────

    /// <summary>The account an L1-authenticated signer creates: its deposit wallet, deployed, funded from the seed.</summary>
    public PolyAccount Create(string owner)
    {
        var legacy = Seed.LegacyAccounts.FirstOrDefault(l => PolySigning.Same(l.Owner, owner));
        var wallet = legacy?.Wallet ?? PolySigning.DepositWallet(owner, Seed.DepositWalletFactory, Seed.DepositWalletImplementation);
        var account = new PolyAccount
        {
            Owner = owner, Wallet = wallet, ApiKey = Guid.NewGuid().ToString(), Secret = PolySigning.NewSecret(),
            Passphrase = Convert.ToHexStringLower(Guid.NewGuid().ToByteArray()),
            Balance = legacy?.Balance ?? Seed.StartingBalance, SignatureType = legacy?.SignatureType ?? 3,
        };
        if (legacy is null)
            foreach (var grant in Seed.Grants)
            {
                account.Shares[grant.Token] = grant.Shares;
                account.Cost[grant.Token] = grant.Shares / 2;
            }
        ByOwner[owner] = account;
        ByKey[account.ApiKey] = account;
        ByWallet[wallet] = account;
        Deployed.Add(wallet);
        return account;
    }

    private decimal Reserved(PolyAccount a, string side, string? token = null) => Orders.Values
        .Where(o => o.Key == a.ApiKey && o.Status == "LIVE" && o.Side == side && (token is null || o.Token == token))
        .Sum(o => side == "BUY" ? o.Remaining * o.Price : o.Remaining);

    // ── books ────────────────────────────────────────────────────────────

    private void Rest(PolyOrder o)
    {
        o.Seq = ++_seq;
        Orders[o.Id] = o;
        var book = o.Side == "BUY" ? Bids[o.Token] : Asks[o.Token];
        book.Add(o);
        book.Sort((a, b) => a.Price != b.Price
            ? (o.Side == "BUY" ? b.Price.CompareTo(a.Price) : a.Price.CompareTo(b.Price))
            : a.Seq.CompareTo(b.Seq));
    }

    public static IEnumerable<(decimal Price, decimal Size)> Levels(List<PolyOrder> side) =>
        side.GroupBy(o => o.Price).Select(g => (g.Key, g.Sum(o => o.Remaining)));

    public object BookFrame(string token)
    {
        var m = TokenMarket[token];
        return new
        {
            event_type = "book", asset_id = token, market = m.ConditionId,
            bids = Levels(Bids[token]).OrderBy(l => l.Price).Select(l => new { price = l.Price, size = l.Size }),
            asks = Levels(Asks[token]).OrderByDescending(l => l.Price).Select(l => new { price = l.Price, size = l.Size }),
            timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), hash = TxHash(),
        };
    }

    private object PriceChange(string token, IEnumerable<(string Side, decimal Price)> touched)
    {
        var m = TokenMarket[token];
        var bestBid = Bids[token].FirstOrDefault()?.Price;
        var bestAsk = Asks[token].FirstOrDefault()?.Price;
        return new
        {
            event_type = "price_change", market = m.ConditionId, timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            price_changes = touched.Distinct().Select(t => new
            {
                asset_id = token, price = t.Price, side = t.Side, hash = TxHash(),
                size = (t.Side == "BUY" ? Bids[token] : Asks[token]).Where(o => o.Price == t.Price).Sum(o => o.Remaining),
                best_bid = bestBid?.ToString(CultureInfo.InvariantCulture), best_ask = bestAsk?.ToString(CultureInfo.InvariantCulture),
            }).ToList(),
        };
    }

    public decimal CurrentPrice(string token)
    {
        var m = TokenMarket[token];
        if (m.Closed) return PolySigning.Same(m.Winner, token) ? 1 : 0;
        if (LastPrice.TryGetValue(token, out var last)) return last;
        var i = m.Tokens.IndexOf(token);
        return i == 0 ? m.Price : 1 - m.Price;
    }

    // ── orders ───────────────────────────────────────────────────────────

    /// <summary>Checks, keeps and matches one signed order; returns the CLOB answer, or the refusal text.</summary>
    public (object? Answer, string? Refusal) Place(PolyAccount account, JsonElement order, PolyPush push)
    {
        var token = order.GetProperty("tokenId").GetString()!;
        if (!TokenMarket.TryGetValue(token, out var market)) return (null, "market not found for token " + token);
        if (market.Closed) return (null, "the market is not accepting orders");
        var maker = order.GetProperty("maker").GetString()!;
        if (!PolySigning.Same(maker, account.Wallet)) return (null, "maker address not allowed, please use the deposit wallet of this api key");
        var type = order.GetProperty("signatureType").GetInt32();
        if (type is 1 or 2) return (null, "maker address not allowed: legacy proxy wallets do not trade");
        if (type == 3 && !PolySigning.Same(order.GetProperty("signer").GetString(), maker))
            return (null, "signer address has to be the deposit wallet for POLY_1271 orders");

        var (version, exchange) = market.Version == "v2" ? ("3", Seed.ExchangeV3) : ("2", market.NegRisk ? Seed.NegRiskExchangeV2 : Seed.ExchangeV2);
        string signer;
        try { signer = PolySigning.OrderSigner(order, PolySigning.ExchangeDomain(Seed.ChainId, version, exchange), Seed.ChainId); }
        catch (Exception e) when (e is InvalidOperationException or FormatException or ArgumentException or IndexOutOfRangeException)
        { return (null, e is InvalidOperationException ? e.Message : "invalid signature"); }
        if (!PolySigning.Same(signer, account.Owner)) return (null, "invalid signature: the order signer does not match the api key owner");

        var side = order.GetProperty("side").GetString()!;
        var makerAmount = decimal.Parse(order.GetProperty("makerAmount").GetString()!, CultureInfo.InvariantCulture) / 1_000_000m;
        var takerAmount = decimal.Parse(order.GetProperty("takerAmount").GetString()!, CultureInfo.InvariantCulture) / 1_000_000m;
        var shares = side == "BUY" ? takerAmount : makerAmount;
        if (shares <= 0) return (null, "invalid order amounts");
        var price = decimal.Round((side == "BUY" ? makerAmount : takerAmount) / shares, 6);
        if (price <= 0 || price >= 1 || decimal.Round(price / market.TickSize) * market.TickSize != price)
            return (null, $"invalid price ({price}), min tick size: {market.TickSize}");
        if (shares < market.OrderMinSize) return (null, $"Size ({shares}) lower than the minimum: {market.OrderMinSize}");
        // Only the balance net of this account's live buy orders is checked and no on-chain
        // allowance is read, whereas the CLOB also requires the exchange to hold an allowance.
        if (side == "BUY" && account.Balance - Reserved(account, "BUY") < shares * price)
            return (null, "not enough balance / allowance");
        if (side == "SELL" && account.Shares.GetValueOrDefault(token) - Reserved(account, "SELL", token) < shares)
            return (null, "not enough balance / allowance: the order size exceeds the shares held");

        var own = new PolyOrder
        {
            Id = "0x" + Convert.ToHexStringLower(PolySigning.OrderHash(order)),
            Key = account.ApiKey, Wallet = account.Wallet, Token = token, Side = side, Market = market,
            Outcome = market.Outcomes[market.Tokens.IndexOf(token)], Price = price, Original = shares,
        };
        if (Orders.ContainsKey(own.Id)) return (null, "order already exists: " + own.Id);

        var opposite = side == "BUY" ? Asks[token] : Bids[token];
        var legs = new List<PolyLeg>();
        var touched = new List<(string Side, decimal Price)>();
        foreach (var rest in opposite.ToList())
        {
            if (own.Remaining <= 0 || (side == "BUY" ? rest.Price > price : rest.Price < price)) break;
            if (rest.Key == account.ApiKey) continue;
            var qty = Math.Min(own.Remaining, rest.Remaining);
            var value = qty * rest.Price;
            // Settlement moves only qty shares and value collateral, with no fee, even on markets
            // whose FeeRate is above zero, and every fee_rate_bps sent out is "0", whereas
            // Polymarket charges fees on markets that have them enabled.
            Settle(account, token, side, qty, value);
            if (ByKey.TryGetValue(rest.Key, out var restOwner)) Settle(restOwner, token, rest.Side, qty, value);
            own.Matched += qty;
            rest.Matched += qty;
            touched.Add((rest.Side, rest.Price));
            legs.Add(new PolyLeg(rest.Id, rest.Key, rest.Wallet, qty, rest.Price, token, rest.Side, rest.Outcome));
            if (rest.Remaining <= 0) { rest.Status = "MATCHED"; opposite.Remove(rest); }
            if (rest.Key != HouseKey)
                push.User.Add((rest.Key, OrderFrame(rest, "UPDATE")));
        }

        var tradeIds = new List<string>();
        if (legs.Count > 0)
        {
            var matched = legs.Sum(l => l.Amount);
            var trade = new PolyTrade(NewId("t"), own.Id, market, token, side, matched, legs[0].Price, Now, account.ApiKey,
                account.Wallet, own.Outcome, TxHash(), legs);
            Trades.Add(trade);
            App.MarketHistory.Trade("Polymarket", market.ConditionId, token, side == "BUY", App.MarketHistory.Odds(trade.Price), matched * trade.Price);
            tradeIds.Add(trade.Id);
            own.Trades.Add(trade.Id);
            LastPrice[token] = trade.Price;
            // Both statuses are pushed at once because settlement here is immediate, whereas on
            // Polymarket a trade moves from MATCHED to CONFIRMED only after its transaction is
            // mined and can also end as RETRYING or FAILED.
            foreach (var status in new[] { "MATCHED", "CONFIRMED" })
                foreach (var key in legs.Select(l => l.Key).Append(account.ApiKey).Where(k => k != HouseKey).Distinct())
                    push.User.Add((key, TradeFrame(trade, ByKey[key], status)));
            push.Market.Add((token, new
            {
                event_type = "last_trade_price", asset_id = token, market = market.ConditionId, price = trade.Price, size = matched,
                fee_rate_bps = "0", side, timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), transaction_hash = trade.TxHash,
            }));
        }

        // Any unfilled remainder rests as a live order whatever order type the client asked for,
        // whereas Polymarket also offers fill-or-kill and fill-and-kill orders that never rest.
        if (own.Remaining > 0)
        {
            Rest(own);
            touched.Add((side, price));
        }
        else
        {
            own.Status = "MATCHED";
            Orders[own.Id] = own;
        }
        push.User.Insert(0, (account.ApiKey, OrderFrame(own, "PLACEMENT")));
        if (touched.Count > 0) push.Market.Add((token, PriceChange(token, touched)));
        App.MarketHistory.Polymarket(this, market);

        var filled = own.Matched;
        var spent = legs.Sum(l => l.Amount * l.Price);
        return (new
        {
            success = true, orderID = own.Id, status = own.Remaining > 0 ? "live" : "matched",
            makingAmount = Base6(side == "BUY" ? spent : filled), takingAmount = Base6(side == "BUY" ? filled : spent),
            transactionsHashes = Trades.Where(t => tradeIds.Contains(t.Id)).Select(t => t.TxHash).ToList(),
            tradeIDs = tradeIds, errorMsg = "",
        }, null);
    }

    private static void Settle(PolyAccount a, string token, string side, decimal qty, decimal value)
    {
        if (side == "BUY")
        {
            a.Balance -= value;
            a.Shares[token] = a.Shares.GetValueOrDefault(token) + qty;
            a.Cost[token] = a.Cost.GetValueOrDefault(token) + value;
        }
        else
        {
            var held = a.Shares.GetValueOrDefault(token);
            if (held > 0) a.Cost[token] = a.Cost.GetValueOrDefault(token) * (held - qty) / held;
            a.Balance += value;
            a.Shares[token] = held - qty;
        }
    }

    /// <summary>Cancels a live own order; returns the not-canceled reason otherwise.</summary>
    public string? Cancel(PolyAccount account, string orderId, PolyPush push)
    {
        if (!Orders.TryGetValue(orderId, out var o) || o.Key != account.ApiKey) return "order not found";
        if (o.Status != "LIVE") return "order is already canceled or matched";
        o.Status = "CANCELED";
        (o.Side == "BUY" ? Bids[o.Token] : Asks[o.Token]).Remove(o);
        App.MarketHistory.Polymarket(this, o.Market);
        push.User.Add((account.ApiKey, OrderFrame(o, "CANCELLATION")));
        push.Market.Add((o.Token, PriceChange(o.Token, [(o.Side, o.Price)])));
        return null;
    }

    // ── JSON shapes ──────────────────────────────────────────────────────

    public object OpenOrder(PolyOrder o) => new
    {
        id = o.Id, status = o.Status, owner = o.Key, maker_address = o.Wallet, market = o.Market.ConditionId, asset_id = o.Token,
        side = o.Side, original_size = o.Original, size_matched = o.Matched, price = o.Price, outcome = o.Outcome,
        expiration = "0", order_type = "GTC", associate_trades = o.Trades, created_at = o.CreatedAt,
    };

    private object OrderFrame(PolyOrder o, string type) => new
    {
        event_type = "order", id = o.Id, owner = o.Key, market = o.Market.ConditionId, asset_id = o.Token, side = o.Side,
        original_size = o.Original, size_matched = o.Matched, price = o.Price, outcome = o.Outcome, type, status = o.Status,
        created_at = o.CreatedAt, associate_trades = o.Trades, timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
    };

    private static object Legs(PolyTrade t) => t.Legs.Select(l => new
    {
        order_id = l.OrderId, owner = l.Key, maker_address = l.Wallet, matched_amount = l.Amount, price = l.Price,
        fee_rate_bps = "0", asset_id = l.Token, outcome = l.Outcome, side = l.Side,
    }).ToList();

    private static object TradeFrame(PolyTrade t, PolyAccount viewer, string status) => new
    {
        event_type = "trade", type = "TRADE", id = t.Id, taker_order_id = t.TakerOrderId, market = t.Market.ConditionId,
        asset_id = t.Token, side = t.Side, size = t.Size, price = t.Price, fee_rate_bps = "0", status, match_time = t.MatchTime,
        outcome = t.Outcome, owner = t.TakerKey, trader_side = t.TakerKey == viewer.ApiKey ? "TAKER" : "MAKER",
        maker_orders = Legs(t), transaction_hash = t.TxHash, timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
    };

    public object UserTrade(PolyTrade t, PolyAccount viewer) => new
    {
        id = t.Id, taker_order_id = t.TakerOrderId, market = t.Market.ConditionId, asset_id = t.Token, side = t.Side, size = t.Size,
        fee_rate_bps = "0", price = t.Price, status = "CONFIRMED", match_time = t.MatchTime, last_update = t.MatchTime.ToString(),
        outcome = t.Outcome, bucket_index = 0, owner = t.TakerKey, maker_address = t.TakerWallet, transaction_hash = t.TxHash,
        maker_orders = Legs(t), trader_side = t.TakerKey == viewer.ApiKey ? "TAKER" : "MAKER",
    };

    public object Tag(string id)
    {
        var t = Seed.Tags.FirstOrDefault(x => x.Id == id) ?? new PolySeed.Tag(id, id, id, false);
        return new { id = t.Id, label = t.Label, slug = t.Slug, publishedAt = t.Published ? "2024-01-01T00:00:00Z" : null };
    }

    public static string Iso(DateTimeOffset t) => t.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

    public object GammaMarket(PolySeed.Market m, bool withEvent) => new
    {
        conditionId = m.ConditionId, question = m.Question, groupItemTitle = m.GroupItemTitle, icon = m.Event.Icon, image = m.Event.Icon,
        outcomes = JsonSerializer.Serialize(m.Outcomes), clobTokenIds = JsonSerializer.Serialize(m.Tokens),
        gameStartTime = m.Event.GameId is null ? null : m.Event.Start.UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss+00", CultureInfo.InvariantCulture),
        eventStartTime = Iso(m.Event.Start), active = true, closed = m.Closed, archived = false, acceptingOrders = !m.Closed,
        feesEnabled = m.FeeRate > 0, negRisk = m.NegRisk, umaResolutionStatus = m.Closed ? "resolved" : null, version = m.Version,
        feeSchedule = new { rate = m.FeeRate, exponent = 1, takerOnly = true, rebateRate = 0 }, orderMinSize = m.OrderMinSize,
        volumeNum = m.Volume, sportsMarketType = m.SportsMarketType,
        events = withEvent ? new[] { new { id = m.Event.Id, title = m.Event.Title, slug = m.Event.Id, gameId = m.Event.GameId } } : null,
    };

    public object GammaEvent(PolySeed.Event e) => new
    {
        id = e.Id, title = e.Title, slug = e.Id, startDate = Iso(e.Start), endDate = Iso(e.Start.AddHours(3)), volume = e.Volume,
        markets = e.Markets.Select(m => GammaMarket(m, false)).ToList(), tags = e.Tags.Select(Tag).ToList(), gameId = e.GameId,
        icon = e.Icon, live = e.Live, ended = e.Ended, score = e.Score, period = e.Period,
        teams = e.Teams.Select(t => new { name = t.Name, ordering = t.Ordering, logo = t.Logo }).ToList(),
        eventMetadata = e.League is null ? null : new { league = e.League },
    };

    public object Game(PolySeed.Event e) => new
    {
        gameId = e.GameId, leagueAbbreviation = e.League, homeTeam = e.Teams.FirstOrDefault(t => t.Ordering == "home")?.Name,
        awayTeam = e.Teams.FirstOrDefault(t => t.Ordering == "away")?.Name, status = e.Ended ? "Final" : e.Live ? "InProgress" : "Scheduled",
        live = e.Live, ended = e.Ended, score = e.Score, period = e.Period, elapsed = e.Elapsed > 0 ? e.Elapsed.ToString() : null,
        eventState = new { type = e.Sport },
    };

    /// <summary>
    /// realized_pnl and percent_realized_pnl are always zero and mergeable is always false here,
    /// whereas Polymarket's Data API reports the profit already taken from sales.
    /// </summary>
    public object Position(PolyAccount a, string token, decimal size)
    {
        var m = TokenMarket[token];
        var i = m.Tokens.IndexOf(token);
        var price = CurrentPrice(token);
        var cost = a.Cost.GetValueOrDefault(token);
        var value = size * price;
        return new
        {
            proxy_wallet = a.Wallet, token_id = token, condition_id = m.ConditionId, current_size = size, avg_price = size > 0 ? decimal.Round(cost / size, 6) : 0,
            entry_cost_usdc = cost, entry_fees_usdc = 0m, total_cost_usdc = cost, current_price = price, current_value = value, total_size = size,
            realized_pnl = 0m, unrealized_pnl = value - cost, total_pnl = value - cost, percent_pnl = cost > 0 ? decimal.Round((value - cost) / cost * 100, 2) : 0,
            percent_realized_pnl = 0m, status = m.Closed ? "resolved" : "open", redeemable = m.Closed, mergeable = false, negative_risk = m.NegRisk,
            archived = false, title = m.Question, slug = m.ConditionId, icon = m.Event.Icon ?? "", event_id = m.Event.Id, event_slug = m.Event.Id,
            event_title = m.Event.Title, group_item_title = m.GroupItemTitle ?? "", outcome = m.Outcomes[i], outcome_index = i,
            opposite_outcome = m.Outcomes[1 - i], opposite_token_id = m.Tokens[1 - i], end_date = Iso(m.Event.Start.AddHours(3)),
            last_event_at = Now, first_entry_at = a.FirstEntry, name = "", profile_image = "", verified = false,
        };
    }

    public object TapeTrade(PolyTrade t) => new
    {
        proxy_wallet = t.TakerWallet, side = t.Side, token_id = t.Token, condition_id = t.Market.ConditionId, size = t.Size, price = t.Price,
        timestamp = t.MatchTime, title = t.Market.Question, slug = t.Market.ConditionId, icon = t.Market.Event.Icon ?? "",
        event_slug = t.Market.Event.Id, outcome = t.Outcome, outcome_index = t.Market.Tokens.IndexOf(t.Token), name = "", pseudonym = "",
        bio = "", profile_image = "", profile_image_optimized = "", transaction_hash = t.TxHash,
    };
}
