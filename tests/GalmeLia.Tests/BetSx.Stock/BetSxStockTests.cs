using BetSx.Stock;
using BetSx.Stock.Account;
using BetSx.Stock.Discovery;
using BetSx.Stock.Market;
using GalmeLia.Engine.Executors;
using GalmeLia.Engine.Orders;
using GalmeLia.Engine.Tasks;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using GalmeLia.Tests.Engine;
using Xunit;

namespace GalmeLia.Tests.BetSx;

/// <summary>
/// Every SX Bet job through BetSxStock, made as StockFactory makes it, against the stand-in
/// (stubs/StandIn/BetSx) reached at api.sx.bet and realtime.sx.bet.
/// </summary>
public sealed class BetSxStockTests
{
    const string ApiKey = "sx-standin-key";
    // The stand-in's account owner is this key's wallet (0xf39F…2266); OtherKey's wallet owns nothing.
    const string PrivateKey = "0xa96c63994b28db34f2a83f2685318bef97bf9bc0a8089260553b72727189361a";
    const string OtherKey = "0x59c6995e998f97a5a0044966f0945389dc9e86dae88c7a8412f4603b6b78690d";
    // Seeded markets: Alpha v Bravo winner and total (L_T1), Charlie v Delta winner in play (L_T2).
    static readonly string Winner = "0x" + string.Concat(Enumerable.Repeat("a1", 32));
    static readonly string Total = "0x" + string.Concat(Enumerable.Repeat("a2", 32));
    static readonly string Live = "0x" + string.Concat(Enumerable.Repeat("b1", 32));

    /// <summary>
    /// The xUnit test's token, so a run that is stopped cancels every call below.
    /// </summary>
    static CancellationToken Ct => TestContext.Current.CancellationToken;

    /// <summary>As StockFactory.GetStock(StockType.BetSx, appId, apiKey, walletId, useSandbox: false).</summary>
    static BetSxStock Make(string apiKey, string privateKey) =>
        (BetSxStock)new GalmeLia.Api.StockFactory().GetStock(StockType.BetSx, apiKey, privateKey, string.Empty, useSandbox: false);

    static async Task<BetSxStock> LoggedIn()
    {
        BetSxStock stock = Make(ApiKey, PrivateKey);
        // Asserting here makes any test built on LoggedIn fail at the login rather than at a later
        // call.
        Assert.True(await stock.LoginAsync(Ct));
        return stock;
    }

    static async Task<StockRunner> Runner(BetSxStock stock, string market, int outcome)
    {
        StockMarket? found = await stock.GetMarketAsync(market, Ct);
        Assert.NotNull(found);
        return found.Runners.Single(r => r.Id == market + "/" + outcome);
    }

    /// <summary>
    /// Stream pushes may never come, so each wait ends after 15 seconds or when the test is
    /// cancelled.
    /// </summary>
    static async Task<T> Within<T>(Task<T> task) =>
        await task.WaitAsync(TimeSpan.FromSeconds(15), Ct);

    [Fact]
    public async Task Login_checks_the_api_key_the_proxy_and_the_owner()
    {
        using BetSxStock stock = await LoggedIn();

        Assert.Equal(BetSxRefusal.None, stock.Refusal);
        // The account address is not the owner wallet named above but the proxy wallet that login
        // reads.
        Assert.Equal("0x5aB0000000000000000000000000000000005a01", stock.Account?.Address);
    }

    /// <summary>
    /// An unknown key fails first; a key with no proxy wallet fails at the wallet; an empty private
    /// key leaves a good key that cannot sign; OtherKey's wallet does not own the proxy.
    /// </summary>
    [Theory]
    [InlineData("not-a-key", PrivateKey, BetSxRefusal.ApiKeyRefused)]
    [InlineData("sx-standin-no-proxy", PrivateKey, BetSxRefusal.NoWallet)]
    [InlineData(ApiKey, "", BetSxRefusal.ApiKeyAccepted)]
    [InlineData(ApiKey, OtherKey, BetSxRefusal.WrongPrivateKey)]
    public async Task Login_refusals_name_the_credential_at_fault(string apiKey, string privateKey, BetSxRefusal refusal)
    {
        using BetSxStock stock = Make(apiKey, privateKey);

        Assert.False(await stock.LoginAsync(Ct));
        Assert.Equal(refusal, stock.Refusal);
        // A failed login never leaves an account behind, whichever credential was at fault.
        Assert.Null(stock.Account);
    }

    [Fact]
    public async Task Browse_lists_sports_leagues_and_events_without_stale_ones()
    {
        using BetSxStock stock = Make(ApiKey, PrivateKey);

        Assert.Contains(await stock.GetSportsAsync(Ct), s => s is { Id: 6, Name: "Tennis" });
        BetSxLeague league = Assert.Single(await stock.GetLeaguesAsync(6, Ct));
        Assert.Contains(league.Groups, g => g.Name == "Game Lines");

        // The browse takes its league id from the single league found above rather than a fixed
        // number.
        IReadOnlyList<BetSxEventInfo> events = await stock.GetEventsAsync(new BetSxBrowse { SportId = 6, LeagueId = league.Id }, Ct);
        // Echo v Foxtrot started ten hours ago and SX still calls it not started: left out.
        Assert.Equal(["L_T2", "L_T1"], events.Select(e => e.Id));
        Assert.True(events[0].InPlay);
        Assert.Equal(2, events[1].Markets.Count);

        BetSxEventInfo found = Assert.Single(await stock.SearchAsync("alpha", 6, Ct));
        Assert.Equal("Alpha v Bravo", found.Name);
        // Search is narrowed by sport id, so the same text under sport 5 finds nothing.
        Assert.Empty(await stock.SearchAsync("alpha", 5, Ct));
    }

    [Fact]
    public async Task Event_markets_and_volumes_are_read_for_the_markets_screen()
    {
        using BetSxStock stock = await LoggedIn();

        StockEvent? stockEvent = await stock.GetEventAsync("L_T1", Ct);
        Assert.NotNull(stockEvent);
        IReadOnlyList<StockMarket> markets = await stock.GetEventMarketsAsync(stockEvent, Ct);
        BetSxMarket winner = Assert.IsType<BetSxMarket>(markets.Single(m => m.Id == Winner));
        Assert.Equal("Match Winner", winner.TypeName);
        Assert.Equal(["Alpha", "Bravo"], winner.Runners.Select(r => r.Title));
        Assert.Equal(1m, winner.MinStake);

        IReadOnlyDictionary<string, decimal> volumes = await stock.GetEventVolumesAsync("L_T1", Ct);
        Assert.True(volumes[Winner] >= 25m);
        Assert.True(volumes[Total] >= 10m);
    }

    [Fact]
    public async Task Prices_come_as_a_book_a_ladder_and_traded_levels()
    {
        using BetSxStock stock = await LoggedIn();

        // Makers on Charlie at 0.6 for 400 and on Delta at 0.38 for 400 (Charlie v Delta is never traded here).
        StockPriceUpdate? book = await stock.GetBookAsync(Live, Ct);
        Assert.NotNull(book);
        // A maker at 0.6 reads as a back of Charlie at 1 / 0.6 = 1.666667 for its 400 stake.
        Assert.Contains(book.Levels, l => l is { RunnerId: var r, Side: StockSide.Back, Price: 1.666667m, Size: 400m } && r == Live + "/1");
        // The same maker seen from a taker lays Delta at 1 / (1 - 0.6) = 2.5 for 400 × 0.4 / 0.6 =
        // 266.666667.
        Assert.Contains(book.Levels, l => l is { RunnerId: var r, Side: StockSide.Lay, Price: 2.5m, Size: 266.666667m } && r == Live + "/2");

        StockLadder? ladder = await stock.GetLadderAsync(Winner, Ct);
        Assert.NotNull(ladder);
        // 0.0025 steps: 399 rungs plus the two off-grid prices 1000 and 1.001001.
        Assert.Equal(401, ladder.Prices.Count);
        // 2.5 is probability 0.4, a rung of the grid; 1000 is 1 / 0.001 and 1.001001 is 1 / 0.999.
        Assert.Contains(2.5m, ladder.Prices);
        Assert.Contains(1000m, ladder.Prices);

        IReadOnlyList<StockTradedLevel> traded = await stock.GetTradedAsync(Total, Ct);
        // A price of 2 is probability 0.5.
        Assert.Contains(traded, t => t.RunnerId == Total + "/2" && t.Price == 2m && t.Size >= 10m);
    }

    [Fact]
    public async Task Stream_pushes_book_changes_and_trades_of_watched_markets()
    {
        using BetSxStock stock = await LoggedIn();
        // Continuations run asynchronously so the stream's callback does not run the rest of the
        // test inline.
        TaskCompletionSource<StockPriceUpdate> rested = new(TaskCreationOptions.RunContinuationsAsynchronously);
        TaskCompletionSource<StockPriceUpdate> traded = new(TaskCreationOptions.RunContinuationsAsynchronously);
        stock.PriceUpdated += update =>
        {
            // TrySetResult keeps the first matching update, and later pushes leave it as it is.
            if (update.Levels.Any(l => l.RunnerId == Total + "/1" && l.Side == StockSide.Back && l.Price == 4m)) rested.TrySetResult(update);
            if (update.PublicTrades.Any(t => t.RunnerId == Total + "/2")) traded.TrySetResult(update);
        };
        // Subscribing before placing means the book change and the trade arrive as pushes for this
        // market.
        await stock.SubscribeMarketsAsync([Total], Ct);

        // A back of Over at 4 (0.25) rests; a back of Under at 1.8 crosses the seeded maker on Over at 0.5.
        Assert.NotNull((await stock.PlaceOrderAsync(await Runner(stock, Total, 1), new StockOrderRequest { Side = StockSide.Back, Price = 4m, Size = 2m }, Ct)).Order);
        Assert.NotNull((await stock.PlaceOrderAsync(await Runner(stock, Total, 2), new StockOrderRequest { Side = StockSide.Back, Price = 1.8m, Size = 2m }, Ct)).Order);

        Assert.Equal(Total, (await Within(rested.Task)).MarketId);
        StockPublicTrade print = (await Within(traded.Task)).PublicTrades.First(t => t.RunnerId == Total + "/2");
        // Under fills against the maker's 0.5 on Over, so the taker's print is at 1 / 0.5 = 2, not
        // the 1.8 asked.
        Assert.Equal(2m, print.Price);
    }

    [Fact]
    public async Task A_signed_order_matches_and_shows_in_get_history_and_fills()
    {
        using BetSxStock stock = await LoggedIn();
        TaskCompletionSource<StockFillUpdate> filled = new(TaskCreationOptions.RunContinuationsAsynchronously);
        stock.FillUpdated += fill => filled.TrySetResult(fill);
        // The reference is sent with the order and read back at the stored order below.
        string reference = stock.GetCustomOrderId();

        // Back Alpha at 2.2 (0.4545, signed on the ladder at 0.4525) crosses the maker on Bravo at 0.55: filled at 0.45.
        StockOrderResult placed = await stock.PlaceOrderAsync(await Runner(stock, Winner, 1),
            new StockOrderRequest { Side = StockSide.Back, Price = 2.2m, Size = 10m, CustomOrderId = reference }, Ct);

        StockOrderUpdate order = Assert.IsType<StockOrderUpdate>(placed.Order);
        Assert.Equal(StockOrderStatus.Matched, order.Status);
        Assert.Equal(0m, order.SizeRemaining);
        // The order's price is the signed probability, 1 / 0.4525 = 2.209945, not the 2.2 asked.
        Assert.Equal(2.209945m, order.Price);
        Assert.Equal(order.OrderId, (await Within(filled.Task)).OrderId);

        StockOrderUpdate? stored = await stock.GetOrderAsync(order.OrderId, Ct);
        Assert.Equal(reference, stored?.CustomOrderId);
        StockOrderUpdate history = Assert.Single(await stock.GetOrderHistoryAsync(Winner, Ct), o => o.OrderId == order.OrderId);
        StockTradeUpdate trade = Assert.Single(history.Trades);
        // The trade is at the fill probability 0.45, so 1 / 0.45 = 2.222222, the whole 10 in a
        // single trade.
        Assert.Equal(2.222222m, trade.Price);
        Assert.Equal(10m, trade.Size);
        Assert.Contains(await stock.GetTradeHistoryAsync(100, Ct), t => t.OrderId == order.OrderId && t.Size == 10m);
    }

    [Fact]
    public async Task A_limit_task_completes_once_its_order_is_filled()
    {
        using BetSxStock stock = await LoggedIn();
        // TestEngine runs the engine over this stock with an in-memory store and is disposed at
        // the end of the test.
        await using TestEngine engine = new(stock, new TestStore());
        List<string> pushed = [];
        stock.OrderUpdated += update => { lock (pushed) pushed.Add(update.OrderId); };

        // Back Alpha at 2.2 for 1 crosses the maker on Bravo at 0.55 and fills at once.
        EngineTask task = await engine.Host.StartAsync(new LimitTaskSetting
        {
            Name = "limit", EventId = "L_T1", MarketId = Winner, RunnerId = Winner + "/1", Side = StockSide.Back, Price = 2.2m, Size = 1m,
        }, Ct);
        // UntilAsync polls, since the task finishes on the engine's own schedule.
        await TestEngine.UntilAsync(() => task.Status.IsFinished());

        Assert.Equal(EngineTaskStatus.Completed, task.Status);
        // The entry executor of the Winner worker placed exactly one order for the task.
        EngineOrder order = Assert.Single(task.Workers[Winner].Executors[EngineExecutorRole.Entry].Orders);
        Assert.Equal(EngineOrderStatus.Completed, order.Status);
        // The venue's push of the filled order reads as matched too.
        await TestEngine.UntilAsync(() => { lock (pushed) return pushed.Contains(order.BetId); });
        // The engine's runtime market holds the venue's pushed order state, read by the bet id the
        // engine recorded.
        Assert.Equal(StockOrderStatus.Matched, engine.Runtime.Markets.GetMarket(Winner)?.Runner(Winner + "/1")?.Order(order.BetId)?.Status);
    }

    [Fact]
    public async Task A_lay_is_signed_as_a_back_of_the_other_outcome_risking_the_liability()
    {
        using BetSxStock stock = await LoggedIn();

        StockOrderResult placed = await stock.PlaceOrderAsync(await Runner(stock, Winner, 1),
            new StockOrderRequest { Side = StockSide.Lay, Price = 3m, Size = 5m }, Ct);

        StockOrderUpdate order = Assert.IsType<StockOrderUpdate>(placed.Order);
        // A lay of Alpha becomes a back of Bravo, the other runner of the two.
        Assert.Equal(Winner + "/2", order.RunnerId);
        // The back risks the lay's liability, 5 × (3 - 1) = 10.
        Assert.Equal(10m, order.Size);
    }

    [Fact]
    public async Task A_resting_order_is_open_until_cancelled_once()
    {
        using BetSxStock stock = await LoggedIn();

        // Back Charlie at 2 (0.5) does not cross the maker on Delta at 0.38, so it rests.
        StockOrderResult placed = await stock.PlaceOrderAsync(await Runner(stock, Live, 1),
            new StockOrderRequest { Side = StockSide.Back, Price = 2m, Size = 3m }, Ct);
        string id = Assert.IsType<StockOrderUpdate>(placed.Order).OrderId;
        // Nothing matched, so the order is Live with all 3 remaining.
        Assert.Equal((StockOrderStatus.Live, 3m), (placed.Order.Status, placed.Order.SizeRemaining));
        Assert.Contains(await stock.GetOpenOrdersAsync(Ct), o => o.OrderId == id);

        Assert.Null((await stock.CancelOrderAsync(id, Ct)).Reason);
        Assert.Equal(StockOrderStatus.Cancelled, (await stock.GetOrderAsync(id, Ct))?.Status);
        Assert.DoesNotContain(await stock.GetOpenOrdersAsync(Ct), o => o.OrderId == id);

        StockOrderResult again = await stock.CancelOrderAsync(id, Ct);
        // A second cancel is refused with the venue's code rather than treated as done.
        Assert.Equal(StockRejectReason.Rejected, again.Reason);
        Assert.Equal("ORDER_NOT_ACTIVE", again.Code);
    }

    [Fact]
    public async Task Orders_below_the_minimum_or_off_the_runner_are_refused()
    {
        using BetSxStock stock = await LoggedIn();
        StockRunner runner = await Runner(stock, Winner, 1);

        StockOrderResult small = await stock.PlaceOrderAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = 2m, Size = 0.5m }, Ct);
        // 0.5 is below the market's minimum stake of 1 read in the markets test.
        Assert.Equal(StockRejectReason.MinimumStake, small.Reason);
        Assert.Equal("TOTAL_BET_SIZE_TOO_LOW", small.Code);

        StockOrderResult odds = await stock.PlaceOrderAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = 1m, Size = 5m }, Ct);
        // A price of 1 is probability 1, above the ladder's highest rung at 0.9975.
        Assert.Equal("BAD_ORDER", odds.Code);
    }

    [Fact]
    public async Task Positions_and_balances_follow_fills()
    {
        using BetSxStock stock = await LoggedIn();
        Assert.NotNull((await stock.PlaceOrderAsync(await Runner(stock, Winner, 2),
            new StockOrderRequest { Side = StockSide.Back, Price = 1.5m, Size = 4m, CancelUnmatched = true }, Ct)).Order);

        Assert.Contains(await stock.GetPositionsAsync(Ct), p => p.RunnerId == Winner + "/2" && p.EventName == "Alpha v Bravo");
        StockBalance balance = Assert.Single(await stock.GetBalancesAsync(Ct));
        Assert.Equal("USDC", balance.Currency);
        // The stake of 4 is no longer available once the order is placed and its unmatched part
        // cancelled.
        Assert.True(balance.Available <= balance.Total - 4m);
    }

    [Fact]
    public async Task Live_scores_become_game_updates()
    {
        using BetSxStock stock = await LoggedIn();
        TaskCompletionSource<StockGameUpdate> game = new(TaskCreationOptions.RunContinuationsAsynchronously);
        stock.GameUpdated += update => game.TrySetResult(update);

        // A subscribe that ends before the stream is open leaves the games to the next one.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => stock.SubscribeGamesAsync(["L_T2"], new CancellationToken(true)));
        await stock.SubscribeGamesAsync(["L_T2"], Ct);

        StockGameBoard board = Assert.IsType<StockGameBoard>((await Within(game.Task)).Board);
        Assert.Equal(StockGameKind.Tennis, board.Kind);
        // Home holds games 6 and 2 in its two sets and has won one set, while Away's point score
        // is 30.
        Assert.Equal([6, 2], board.Home.SetGames);
        Assert.Equal(1, board.Home.Sets);
        Assert.Equal("30", board.Away.Score);
        Assert.True(board.Home.IsServing);
    }
}
