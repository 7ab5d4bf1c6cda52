// Stands in for the SX Bet exchange's state behind api.sx.bet: markets, the signed orders kept and matched
// against the book, fills, balances and positions that follow the fills. Seeded from BetSx/seed.json.
using System.Globalization;
using System.Numerics;
using System.Text.Json;
using System.Text.Json.Nodes;
using GalmeLia.Crypto;

namespace StandIn.BetSx;

public sealed class SxAccount
{
    public string ApiKey = "", Owner = "";
    public string? Proxy;
    public bool Deployed;
    public decimal Available, Escrowed;
}

public sealed class SxRestingOrder
{
    public string Id = "", MarketHash = "", EventId = "", Maker = "", Status = "ACTIVE";
    public string? InactiveReason, ClientOrderId;
    public bool IsBettingOutcomeOne;
    public decimal PercentageOdds, TotalBetSize, RemainingSize;
    public DateTimeOffset CreatedAt = DateTimeOffset.UtcNow;

    public object Json() => new
    {
        id = Id, marketHash = MarketHash, eventId = EventId, isBettingOutcomeOne = IsBettingOutcomeOne,
        percentageOdds = PercentageOdds, totalBetSize = TotalBetSize, remainingSize = RemainingSize,
        status = Status, inactiveReason = InactiveReason, clientOrderId = ClientOrderId, createdAt = CreatedAt
    };
}

public sealed record SxFillRow(string Owner, string MatchId, string OrderId, string MarketHash, string? ClientOrderId,
    bool IsBettingOutcomeOne, bool IsMaker, decimal FillOdds, decimal FillAmount, decimal ReturnAmount, DateTimeOffset CreatedAt)
{
    public object Json() => new
    {
        matchId = MatchId, orderId = OrderId, marketHash = MarketHash, clientOrderId = ClientOrderId,
        isBettingOutcomeOne = IsBettingOutcomeOne, isParlay = false, isMaker = IsMaker, status = "MATCHED",
        fillOdds = FillOdds, fillAmount = FillAmount, returnAmount = ReturnAmount, netReturnAmount = ReturnAmount,
        createdAt = CreatedAt
    };
}

public sealed class BetSxExchange
{
    public const decimal Hundred = 100_000_000_000_000_000_000m;

    public readonly object Gate = new();
    public readonly JsonObject Metadata;
    public readonly List<SxAccount> Accounts = [];
    public readonly JsonArray Sports, Leagues, LiveScores;
    public readonly List<JsonObject> Markets = [];
    public readonly Dictionary<string, SxRestingOrder> Orders = new(StringComparer.OrdinalIgnoreCase);
    public readonly List<JsonObject> Trades = [];
    public readonly List<SxFillRow> Fills = [];
    public readonly Dictionary<string, int> FixtureStatus = [];
    public readonly Dictionary<string, string> Tokens = [];
    readonly Dictionary<string, long> _versions = new(StringComparer.OrdinalIgnoreCase);
    long _matches;

    /// <summary>Raised (channel, data) for every change the realtime socket pushes.</summary>
    public event Action<string, object>? Published;

    public BetSxExchange()
    {
        var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "BetSx", "seed.json")))!.AsObject();
        Metadata = seed["metadata"]!.AsObject();
        Sports = seed["sports"]!.AsArray();
        Leagues = seed["leagues"]!.AsArray();
        LiveScores = seed["liveScores"]!.AsArray();
        foreach (var a in seed["accounts"]!.AsArray())
            Accounts.Add(new SxAccount
            {
                ApiKey = (string)a!["apiKey"]!, Owner = (string)a["owner"]!, Proxy = (string?)a["proxy"],
                Deployed = (bool)a["deployed"]!, Available = Dec(a["balance"])
            });
        var now = DateTimeOffset.UtcNow;
        foreach (var node in seed["markets"]!.AsArray())
        {
            var m = node!.AsObject().DeepClone().AsObject();
            // Game times are set from startInHours against the clock at start-up, so the seeded
            // schedule shifts with each run instead of staying at fixed times.
            m["gameTime"] = now.AddHours((double)m["startInHours"]!).ToUnixTimeSeconds();
            m.Remove("startInHours");
            Markets.Add(m);
        }
        foreach (var o in seed["orders"]!.AsArray())
        {
            // Seeded orders carry no signature and get a random Guid-based id. On the exchange
            // every order is signed, and Place here likewise keeps only orders whose signature
            // recovers to the maker, using the order digest as the id.
            var order = new SxRestingOrder
            {
                Id = "0x" + Convert.ToHexStringLower(Guid.NewGuid().ToByteArray()) + "00000000000000000000000000000000",
                MarketHash = (string)o!["marketHash"]!, Maker = (string)o["maker"]!,
                IsBettingOutcomeOne = (bool)o["isBettingOutcomeOne"]!, PercentageOdds = Dec(o["percentageOdds"]),
                TotalBetSize = Dec(o["totalBetSize"]), CreatedAt = now.AddHours(-1)
            };
            order.RemainingSize = order.TotalBetSize;
            order.EventId = EventOf(order.MarketHash);
            Orders[order.Id] = order;
        }
        foreach (var m in Markets) App.MarketHistory.BetSx(this, (string)m["marketHash"]!);
        foreach (var t in seed["trades"]!.AsArray())
        {
            var trade = t!.AsObject().DeepClone().AsObject();
            trade["betTime"] = now.AddMinutes(-(double)trade["agoMinutes"]!);
            trade.Remove("agoMinutes");
            trade["isParlay"] = false;
            Trades.Add(trade);
        }
        foreach (var (id, status) in seed["fixtureStatus"]!.AsObject())
            FixtureStatus[id] = (int)status!;
    }

    static decimal Dec(JsonNode? node) => decimal.Parse(node!.ToString(), CultureInfo.InvariantCulture);

    public JsonObject? Market(string hash) =>
        Markets.FirstOrDefault(m => string.Equals((string?)m["marketHash"], hash, StringComparison.OrdinalIgnoreCase));

    string EventOf(string hash) => (string?)Market(hash)?["sportXeventId"] ?? "";

    public SxAccount? AccountOf(string? apiKey) => Accounts.FirstOrDefault(a => a.ApiKey == apiKey);

    public SxAccount? AccountByOwner(string address) =>
        Accounts.FirstOrDefault(a => string.Equals(a.Owner, address, StringComparison.OrdinalIgnoreCase));

    /// <summary>The resting orders of a market summed by outcome and odds, with a version that grows on every change.</summary>
    public object Book(string hash)
    {
        List<object> Side(bool one) => Orders.Values
            .Where(o => o.Status == "ACTIVE" && o.IsBettingOutcomeOne == one && string.Equals(o.MarketHash, hash, StringComparison.OrdinalIgnoreCase))
            .GroupBy(o => o.PercentageOdds).OrderByDescending(g => g.Key)
            .Select(g => (object)new { percentageOdds = g.Key, size = g.Sum(o => o.RemainingSize) }).ToList();
        return new { marketHash = hash, version = _versions.GetValueOrDefault(hash).ToString("D12"), outcomeOne = Side(true), outcomeTwo = Side(false) };
    }

    void BookChanged(string hash)
    {
        _versions[hash] = _versions.GetValueOrDefault(hash) + 1;
        App.MarketHistory.BetSx(this, hash);
        Published?.Invoke("orderbook_v3:" + hash, Book(hash));
    }

    void OrderChanged(SxRestingOrder order) =>
        Published?.Invoke("account:orders_v3_#" + order.Maker, new { order = order.Json() });

    /// <summary>Checks one signed order, keeps it and matches it against the other outcome's resting orders.</summary>
    public object Place(SxAccount account, JsonObject o, out string? errorCode)
    {
        errorCode = null;
        string hash = (string?)o["marketHash"] ?? "", maker = (string?)o["maker"] ?? "";
        decimal size = Dec(o["totalBetSize"]), odds = Dec(o["percentageOdds"]);
        if (size < Dec(Metadata["limits"]!["orderSizeMinimumBaseUnits"]))
        {
            errorCode = "TOTAL_BET_SIZE_TOO_LOW";
            return new { };
        }

        string id = EthCrypto.ToHex(Digest(o));
        string? signer = null;
        try { signer = EthCrypto.RecoverAddress(Digest(o), EthCrypto.FromHex((string?)o["orderSignature"] ?? "")); }
        catch (Exception e) when (e is FormatException or InvalidOperationException or ArgumentException) { }

        string? failure =
            signer == null || !string.Equals(signer, maker, StringComparison.OrdinalIgnoreCase) ? "BAD_SIGNATURE" :
            !string.Equals(maker, account.Owner, StringComparison.OrdinalIgnoreCase) ? "MAKER_NOT_ACCOUNT" :
            Market(hash) is not { } market || (string?)market["status"] != "ACTIVE" ? "MARKET_NOT_ACTIVE" :
            odds <= 0 || odds >= Hundred ? "BAD_ODDS" :
            !string.Equals((string?)o["baseToken"], (string?)Metadata["activeAsset"]!["baseToken"], StringComparison.OrdinalIgnoreCase) ? "BAD_BASE_TOKEN" :
            account.Available < size ? "INSUFFICIENT_BALANCE" :
            Orders.ContainsKey(id) ? "DUPLICATE_ORDER" : null;
        if (failure != null)
            return new { orderId = id, status = "FAILED", failureReason = failure };

        var taker = new SxRestingOrder
        {
            Id = id, MarketHash = hash, EventId = EventOf(hash), Maker = maker, IsBettingOutcomeOne = (bool)o["isMakerBettingOutcomeOne"]!,
            PercentageOdds = odds, TotalBetSize = size, RemainingSize = size, ClientOrderId = (string?)o["clientOrderId"]
        };
        Orders[id] = taker;

        List<string> matchIds = [];
        decimal filled = 0, returned = 0;
        var makers = Orders.Values
            .Where(m => m.Status == "ACTIVE" && m != taker && m.IsBettingOutcomeOne != taker.IsBettingOutcomeOne
                        && string.Equals(m.MarketHash, hash, StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(m.Maker, maker, StringComparison.OrdinalIgnoreCase)
                        && m.PercentageOdds + odds >= Hundred)
            .OrderByDescending(m => m.PercentageOdds).ThenBy(m => m.CreatedAt).ToList();
        foreach (var m in makers)
        {
            if (taker.RemainingSize <= 0) break;
            decimal takerOdds = Hundred - m.PercentageOdds;
            decimal take = Math.Min(taker.RemainingSize, Math.Floor(m.RemainingSize * takerOdds / m.PercentageOdds));
            if (take <= 0) continue;
            decimal give = Math.Min(m.RemainingSize, Math.Round(take * m.PercentageOdds / takerOdds, 0));
            taker.RemainingSize -= take;
            m.RemainingSize -= give;
            if (m.RemainingSize <= 0) (m.Status, m.InactiveReason) = ("INACTIVE", "FILLED");

            string matchId = "match-" + Interlocked.Increment(ref _matches);
            matchIds.Add(matchId);
            filled += take;
            returned += take + give;
            var at = DateTimeOffset.UtcNow;
            AddFill(new SxFillRow(taker.Maker, matchId, taker.Id, hash, taker.ClientOrderId, taker.IsBettingOutcomeOne, false, takerOdds, take, take + give, at));
            AddFill(new SxFillRow(m.Maker, matchId, m.Id, hash, m.ClientOrderId, m.IsBettingOutcomeOne, true, m.PercentageOdds, give, take + give, at));
            var trade = new JsonObject
            {
                ["tradeId"] = matchId, ["marketHash"] = hash, ["eventId"] = taker.EventId, ["isBettingOutcomeOne"] = taker.IsBettingOutcomeOne,
                ["isParlay"] = false, ["totalStake"] = take, ["totalReturn"] = take + give, ["weightedAverageOdds"] = takerOdds, ["betTime"] = at
            };
            Trades.Add(trade);
            App.MarketHistory.BetSxTrade(this, hash, taker.IsBettingOutcomeOne, takerOdds, take);
            Published?.Invoke("recent_trades_v3:global", new { trade });
            OrderChanged(m);
        }

        bool ioc = (string?)o["timeInForce"] == "IOC";
        if (taker.RemainingSize <= 0) (taker.Status, taker.InactiveReason) = ("INACTIVE", "FILLED");
        else if (ioc) (taker.Status, taker.InactiveReason) = ("INACTIVE", "CANCELLED");
        string state = taker.RemainingSize <= 0 ? "MATCHED" : filled > 0 ? "PARTIALLY_MATCHED" : ioc ? "CANCELLED" : "RESTING";
        OrderChanged(taker);
        BookChanged(hash);

        return new
        {
            orderId = id, status = "PLACED",
            outcome = new
            {
                state, fillAmount = filled, remainingAmount = ioc ? 0 : taker.RemainingSize,
                blendedOdds = filled > 0 ? Math.Round(Hundred - Hundred * (returned - filled) / returned, 0) : (decimal?)null,
                matchIds
            }
        };
    }

    /// <summary>
    /// Each fill moves its amount from Available to Escrowed. Nothing in this stub settles a market
    /// or releases escrow, unlike the exchange, which pays out when a market settles, so escrowed
    /// funds stay put and Available only goes down.
    /// </summary>
    void AddFill(SxFillRow fill)
    {
        Fills.Add(fill);
        if (AccountByOwner(fill.Owner) is { } account)
        {
            account.Available -= fill.FillAmount;
            account.Escrowed += fill.FillAmount;
        }
        Published?.Invoke("account:fills_v3_#" + fill.Owner, new { fill = fill.Json() });
    }

    /// <summary>Cancels the account's active order, the reason when it cannot.</summary>
    public string? Cancel(SxAccount account, string orderId)
    {
        if (!Orders.TryGetValue(orderId, out var order) || !string.Equals(order.Maker, account.Owner, StringComparison.OrdinalIgnoreCase))
            return "ORDER_NOT_FOUND";
        if (order.Status != "ACTIVE")
            return "ORDER_NOT_ACTIVE";
        (order.Status, order.InactiveReason) = ("INACTIVE", "CANCELLED");
        OrderChanged(order);
        BookChanged(order.MarketHash);
        return null;
    }

    /// <summary>One row per market the account holds fills on.</summary>
    public IEnumerable<object> Positions(SxAccount account) =>
        Fills.Where(f => string.Equals(f.Owner, account.Owner, StringComparison.OrdinalIgnoreCase))
            .GroupBy(f => f.MarketHash, StringComparer.OrdinalIgnoreCase)
            .Select(g =>
            {
                decimal stake = g.Sum(f => f.FillAmount);
                decimal? Odds(bool one) => g.Where(f => f.IsBettingOutcomeOne == one).ToList() is { Count: > 0 } side
                    ? Math.Round(side.Sum(f => f.FillOdds * f.FillAmount) / side.Sum(f => f.FillAmount), 0) : null;
                decimal Win(bool one) => g.Where(f => f.IsBettingOutcomeOne == one).Sum(f => f.ReturnAmount) - stake;
                decimal one = Win(true), two = Win(false);
                return (object)new
                {
                    marketHash = g.Key, market = Market(g.Key), totalStake = stake, maxWin = Math.Max(one, two),
                    netMaxWin = Math.Max(one, two), maxLoss = -Math.Min(one, two), isOutcomeOneMaxWin = one >= two,
                    odds = new { outcomeOne = Odds(true), outcomeTwo = Odds(false) }, tradeCount = g.Count(),
                    betTime = g.Min(f => f.CreatedAt)
                };
            });

    /// <summary>The EIP-712 digest SX signs an order under, in the metadata's domain.</summary>
    byte[] Digest(JsonObject o)
    {
        var domain = Metadata["domain"]!;
        byte[] Word(BigInteger v)
        {
            var raw = v.ToByteArray(isUnsigned: true, isBigEndian: true);
            var word = new byte[32];
            raw.CopyTo(word, 32 - raw.Length);
            return word;
        }
        byte[] Hex(string? hex) => Word(new BigInteger(EthCrypto.FromHex(hex ?? ""), isUnsigned: true, isBigEndian: true));
        BigInteger Int(string name) => BigInteger.Parse(o[name]!.ToString(), CultureInfo.InvariantCulture);

        byte[] separator = EthCrypto.Keccak256([
            .. EthCrypto.Keccak256("EIP712Domain(string name,string version,uint256 chainId,address verifyingContract)"),
            .. EthCrypto.Keccak256((string)domain["name"]!), .. EthCrypto.Keccak256((string)domain["version"]!),
            .. Word((long)domain["chainId"]!), .. Hex((string?)domain["verifyingContract"])]);
        byte[] structHash = EthCrypto.Keccak256([
            .. EthCrypto.Keccak256("Order(bytes32 marketHash,address baseToken,uint256 totalBetSize,uint256 percentageOdds," +
                                   "uint256 salt,uint256 expiry,address maker,bool isMakerBettingOutcomeOne)"),
            .. Hex((string?)o["marketHash"]), .. Hex((string?)o["baseToken"]), .. Word(Int("totalBetSize")),
            .. Word(Int("percentageOdds")), .. Hex((string?)o["salt"]), .. Word(Int("expiry")), .. Hex((string?)o["maker"]),
            .. Word((bool)o["isMakerBettingOutcomeOne"]! ? 1 : 0)]);
        return EthCrypto.Keccak256([0x19, 0x01, .. separator, .. structHash]);
    }
}
