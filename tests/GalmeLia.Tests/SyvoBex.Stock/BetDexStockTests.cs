/*
 * Runs the stock built by the factory end to end against the venue: login and automatic session
 * renewal, browsing categories, events and markets, price ladders and books, streamed price and
 * status frames, and order placement, cancellation, matching and rejection. Most tests log in
 * first. Stream-driven tests register an event handler that completes a TaskCompletionSource, then
 * await it through Within, so a missing push fails after a bounded wait instead of hanging. Each
 * trading test filters events by market, runner or its own order reference, because other runs on
 * the same wallet can leave orders and exposure behind.
 */
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using SyvoBex.Stock;
using SyvoBex.Stock.Account;
using Xunit;

namespace GalmeLia.Tests.SyvoBexStock;

/// <summary>
/// BetDexStock as StockFactory makes it, against the BetDEX stand-in (stubs/standin) on prod.api.btdx.io and
/// prod.stream.btdx.io. The stand-in's seed (stubs/StandIn/BetDex/seed.json) holds the apps, wallets and markets named here.
/// The ladder tests trade the same wallet, so these run in their collection, one at a time.
/// </summary>
[Collection("Markets")]
public sealed class BetDexStockTests
{
    /// <summary>
    /// Bounds every awaited stream event and the renewal polling loop, so a missing push fails the
    /// test after 20 seconds.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

    // The calls StockFactory.GetStock(StockType.BetDex, appId, apiKey, walletId, useSandbox: false) makes.
    private static BetDexStock Create(string appId = "standin-app", string apiKey = "standin-api-key", string walletId = "w-standin")
        => (BetDexStock)new GalmeLia.Api.StockFactory().GetStock(StockType.BetDex, appId, apiKey, walletId, useSandbox: false);

    /// <summary>
    /// Login success is asserted here, so a later failure is not mistaken for a session problem.
    /// </summary>
    private static async Task<BetDexStock> LoggedInAsync(string appId = "standin-app", string apiKey = "standin-api-key", string walletId = "w-standin")
    {
        var stock = Create(appId, apiKey, walletId);
        Assert.True(await stock.LoginAsync(TestContext.Current.CancellationToken));
        return stock;
    }

    /// <summary>
    /// Casts to the concrete stock to fetch a market by id alone. Assert.Single fails if the runner
    /// is missing or appears twice.
    /// </summary>
    private static async Task<StockRunner> RunnerAsync(IStock stock, string marketId, string runnerId)
    {
        var market = await ((BetDexStock)stock).GetMarketAsync(marketId, TestContext.Current.CancellationToken);
        return Assert.Single(market!.Runners, r => r.Id == runnerId);
    }

    /// <summary>
    /// WaitAsync throws a TimeoutException after Wait, or stops early if the test is cancelled.
    /// </summary>
    private static async Task<T> Within<T>(TaskCompletionSource<T> source) =>
        await source.Task.WaitAsync(Wait, TestContext.Current.CancellationToken);

    // Subscriptions reach the stream once it has authenticated, in the order they were made: the market's
    // first price frame shows the order and wallet subscriptions made before it are live.
    private static async Task StreamReadyAsync(IStock venue, string marketId)
    {
        // RunContinuationsAsynchronously keeps the awaiting test code off the thread that raises
        // the event. TrySetResult ignores later frames instead of throwing.
        var first = new TaskCompletionSource<StockPriceUpdate>(TaskCreationOptions.RunContinuationsAsynchronously);
        Action<StockPriceUpdate> seen = u => { if (u.MarketId == marketId) first.TrySetResult(u); };
        venue.PriceUpdated += seen;
        await venue.SubscribeMarketsAsync([marketId], TestContext.Current.CancellationToken);
        await Within(first);
        // The handler is detached so it does not keep firing for the rest of the test.
        venue.PriceUpdated -= seen;
    }

    [Fact]
    public async Task Login_keeps_the_session_renewed_before_the_token_expires()
    {
        // The short app's access token lives 9 seconds, so the session keeper renews it within the test.
        using var stock = await LoggedInAsync("standin-short", "standin-short-key", "w-short");
        // The account address is the wallet id the stock was created with.
        Assert.Equal("w-short", stock.Account!.Address);
        var first = stock.SessionRefreshToken;
        Assert.False(string.IsNullOrEmpty(first));

        // Polls every 250 ms until the refresh token changes or 20 seconds pass. A 9-second token
        // has to be renewed well before that deadline.
        var until = DateTime.UtcNow + Wait;
        while (stock.SessionRefreshToken == first && DateTime.UtcNow < until)
            await Task.Delay(250, TestContext.Current.CancellationToken);

        Assert.NotEqual(first, stock.SessionRefreshToken);
        // The expiry is in Unix milliseconds, so it is compared with the current time in the same
        // unit.
        Assert.True(stock.SessionRefreshExpiresAt > DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        // A balance read after renewal shows the renewed session is accepted.
        var balance = Assert.Single(await stock.GetBalancesAsync(TestContext.Current.CancellationToken));
        Assert.Equal("USDT", balance.Currency);
    }

    [Fact]
    public async Task Login_with_a_wrong_api_key_is_refused()
    {
        // Only created, not logged in. LoginAsync below is the call the venue refuses.
        using var stock = Create(apiKey: "not-the-key");

        Assert.False(await stock.LoginAsync(TestContext.Current.CancellationToken));
        Assert.Null(stock.Account);
        // Without a session, GetBalancesAsync returns an empty list rather than throwing.
        Assert.Empty(await stock.GetBalancesAsync(TestContext.Current.CancellationToken));
    }

    [Fact]
    public async Task Browse_lists_categories_events_and_markets()
    {
        using var stock = await LoggedInAsync();
        IStock venue = stock;
        var ct = TestContext.Current.CancellationToken;

        // With an empty filter, GetNodesAsync returns the top-level categories. Node ids are
        // prefixed, and ParentId takes that prefixed form.
        var sports = await venue.GetNodesAsync(new StockMarketFilter(), ct);
        Assert.Contains(sports.Nodes, n => n.Id == "t:cat-sports" && n.Name == "Sports");

        var events = await venue.GetNodesAsync(new StockMarketFilter { ParentId = "t:cat-sports", Sort = StockNodeSort.StartsAt }, ct);
        // Sorting by start time makes the order exact, so the whole sequence is compared.
        Assert.Equal(["e:ev-tennis-1", "e:ev-soccer-1", "e:ev-tennis-2"], events.Nodes.Select(n => n.Id));

        // TypeId takes the bare category id. A limit of 2 over three events returns two and a
        // next-page token of "1".
        var page = await venue.GetEventsAsync(new StockMarketFilter { TypeId = "cat-sports", Limit = 2 }, ct);
        Assert.Equal(2, page.Events.Count);
        Assert.Equal("1", page.NextPageToken);

        var tennis = await venue.GetEventAsync("ev-tennis-1", ct);
        Assert.Equal("Tennis", tennis!.SportName);
        var markets = await venue.GetEventMarketsAsync(tennis, ct);
        var winner = Assert.Single(markets, m => m.Name == "Match Odds");
        Assert.Equal(["Alpha Player", "Beta Player"], winner.Runners.Select(r => r.Title));

        var market = await venue.GetMarketAsync(tennis, "mk-tennis-1-sets", ct);
        Assert.Equal(StockMarketState.Open, market!.State);
        // An unknown event id yields null, not an exception.
        Assert.Null(await venue.GetEventAsync("no-such-event", ct));
    }

    [Fact]
    public async Task Prices_read_the_ladder_and_the_book()
    {
        using var stock = await LoggedInAsync();
        IStock venue = stock;
        var ct = TestContext.Current.CancellationToken;

        var ladder = await venue.GetLadderAsync("mk-cs-1", ct);
        Assert.Equal(1.01m, ladder!.Prices[0]);
        Assert.Contains(1.9m, ladder.Prices);
        Assert.Contains(2.26m, ladder.Prices);

        var book = await venue.GetBookAsync("mk-cs-1", ct);
        // A one-off book read is flagged as a snapshot, just like the first streamed frame.
        Assert.True(book!.IsSnapshot);
        Assert.Contains(book.Levels, l => l.RunnerId == "o-one" && l.Side == StockSide.Lay && l.Price == 1.9m);

        Assert.Null(await venue.GetBookAsync("no-such-market", ct));
    }

    [Fact]
    public async Task Stream_pushes_price_and_status_updates_of_subscribed_markets()
    {
        using var stock = await LoggedInAsync();
        IStock venue = stock;
        var prices = new TaskCompletionSource<StockPriceUpdate>(TaskCreationOptions.RunContinuationsAsynchronously);
        var status = new TaskCompletionSource<StockPriceUpdate>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Frames carrying a State count as status updates and frames carrying levels count as
        // prices. Each source keeps only the first frame of its kind for this market.
        venue.PriceUpdated += u =>
        {
            if (u.MarketId != "mk-soccer-1") return;
            if (u.State is not null) status.TrySetResult(u);
            else if (u.Levels.Count > 0) prices.TrySetResult(u);
        };

        await venue.SubscribeMarketsAsync(["mk-soccer-1"], TestContext.Current.CancellationToken);

        var snapshot = await Within(prices);
        Assert.True(snapshot.IsSnapshot);
        Assert.Contains(snapshot.Levels, l => l.RunnerId == "o-draw" && l.Side == StockSide.Lay && l.Price == 3.4m);
        var state = await Within(status);
        Assert.Equal(StockMarketState.Open, state.State);
        // Link reports Up once the stream has delivered frames.
        Assert.Equal(StockLink.Up, venue.Link);
    }

    [Fact]
    public async Task Order_is_placed_streamed_listed_cancelled_and_kept_in_history()
    {
        using var stock = await LoggedInAsync();
        IStock venue = stock;
        var ct = TestContext.Current.CancellationToken;
        // The reference lets the handler skip updates for other orders, including ones left by
        // earlier runs on this wallet.
        var reference = stock.GetCustomOrderId();
        var cancelled = new TaskCompletionSource<StockOrderUpdate>(TaskCreationOptions.RunContinuationsAsynchronously);
        var streamed = new TaskCompletionSource<StockOrderUpdate>(TaskCreationOptions.RunContinuationsAsynchronously);
        venue.OrderUpdated += u =>
        {
            if (u.CustomOrderId != reference) return;
            streamed.TrySetResult(u);
            // streamed takes the first update of any status, while cancelled waits for the
            // Cancelled one.
            if (u.Status == StockOrderStatus.Cancelled) cancelled.TrySetResult(u);
        };
        // Waiting for the market's first frame ensures the order subscription made at login is
        // live, so the placement's update is not missed.
        await StreamReadyAsync(venue, "mk-tennis-2");
        var runner = await RunnerAsync(venue, "mk-tennis-2", "o-delta");

        // Nobody lays Delta at 50, so the order rests unmatched.
        var placed = await venue.PlaceOrderAsync(runner,
            new StockOrderRequest { Side = StockSide.Back, Price = 50m, Size = 2m, CustomOrderId = reference }, ct);
        var order = placed.Order!;
        Assert.Equal(StockOrderStatus.Unmatched, order.Status);
        Assert.Equal(("mk-tennis-2", "o-delta", 2m), (order.MarketId, order.RunnerId, order.SizeRemaining));
        Assert.Equal(order.OrderId, (await Within(streamed)).OrderId);
        Assert.Equal(50m, (await venue.GetOrderAsync(order.OrderId, ct))!.Price);
        Assert.Contains(await venue.GetOpenOrdersAsync(ct), o => o.OrderId == order.OrderId);

        var cancel = await venue.CancelOrderAsync(order.OrderId, ct);
        // A null Reason means the venue accepted the cancel.
        Assert.Null(cancel.Reason);
        Assert.Equal(order.OrderId, (await Within(cancelled)).OrderId);
        Assert.DoesNotContain(await venue.GetOpenOrdersAsync(ct), o => o.OrderId == order.OrderId);
        var history = Assert.Single(await venue.GetOrderHistoryAsync("mk-tennis-2", ct), o => o.OrderId == order.OrderId);
        Assert.Equal(StockOrderStatus.Cancelled, history.Status);
        // No trades, because the order was cancelled before anything matched it.
        Assert.Empty(history.Trades);

        // A second cancel finds nothing unmatched and is answered with BetDEX's reason.
        var again = await venue.CancelOrderAsync(order.OrderId, ct);
        // The venue's rejection code is passed through unchanged, and the reason maps to Other.
        Assert.Equal((StockRejectReason.Other, "OrderNotCancellable"), (again.Reason, again.Code));
    }

    [Fact]
    public async Task Matched_order_moves_balance_trades_traded_amounts_and_positions()
    {
        using var stock = await LoggedInAsync();
        IStock venue = stock;
        var ct = TestContext.Current.CancellationToken;
        var before = Assert.Single(await venue.GetBalancesAsync(ct));
        var balances = new TaskCompletionSource<IReadOnlyList<StockBalance>>(TaskCreationOptions.RunContinuationsAsynchronously);
        await venue.SubscribeBalancesAsync(ct);
        await StreamReadyAsync(venue, "mk-tennis-1");
        // Attached only after the stream is ready. Only a single-balance update whose Available
        // differs from before is accepted, which skips pushes that repeat the starting balance.
        venue.BalancesUpdated += b => { if (b.Count == 1 && b[0].Available != before.Available) balances.TrySetResult(b); };
        var runner = await RunnerAsync(venue, "mk-tennis-1", "o-alpha");

        // Alpha is laid at 1.8, so backing it at 1.8 matches at once.
        var placed = await venue.PlaceOrderAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = 1.8m, Size = 5m }, ct);
        var order = placed.Order!;
        // The answer carries the trade, so nothing reads the order matched without its fill.
        Assert.Equal((StockOrderStatus.Matched, 5m), (order.Status, Assert.Single(order.Trades).Size));

        var streamed = (await Within(balances))[0].Available;
        // Matching moves money from available to held, so the wallet's total stays the same.
        Assert.Equal(before.Total, Assert.Single(await venue.GetBalancesAsync(ct)).Total);

        // IsType narrows the result to the venue's trade type, which exposes SportName.
        var trade = Assert.IsType<BetDexTrade>(Assert.Single(await venue.GetTradeHistoryAsync(50, ct), t => t.OrderId == order.OrderId));
        Assert.Equal(("o-alpha", 1.8m, 5m, "Tennis"), (trade.RunnerId, trade.Price, trade.Size, trade.SportName));
        var history = Assert.Single(await venue.GetOrderHistoryAsync("mk-tennis-1", ct), o => o.OrderId == order.OrderId);
        Assert.Equal(5m, Assert.Single(history.Trades).Size);
        // Size is checked with >= 5 because earlier runs may have traded at the same price on this
        // market.
        Assert.Contains(await venue.GetTradedAsync("mk-tennis-1", ct), l => l.RunnerId == "o-alpha" && l.Price == 1.8m && l.Size >= 5m);

        var position = Assert.IsType<BetDexPosition>(Assert.Single(await venue.GetPositionsAsync(ct), p => p.MarketId == "mk-tennis-1"));
        Assert.Equal(("o-alpha", "Tennis"), (position.RunnerId, position.SportName));
        Assert.Equal(["Alpha Player", "Beta Player"], position.Exposures.Select(e => e.Title));
        Assert.True(position.Exposures[0].Amount > 0m);
        Assert.True(position.Exposures[1].Amount < 0m);

        // Backing Alpha for 5 wins 4 if Alpha wins and loses 5 if Beta wins. The wallet holds back what the market's
        // worst outcome can lose, so what an earlier run left on the market counts too.
        static decimal Held(decimal alpha, decimal beta) => Math.Max(0m, -Math.Min(alpha, beta));
        var (alpha, beta) = (position.Exposures[0].Amount, position.Exposures[1].Amount);
        // The position already includes this order, so subtracting its +4/-5 recovers what was
        // held before the order was placed.
        Assert.Equal(before.Available - Held(alpha, beta) + Held(alpha - 4m, beta + 5m), streamed);
    }

    [Fact]
    public async Task Order_beyond_the_available_balance_is_rejected_with_the_venue_code()
    {
        using var stock = await LoggedInAsync();
        IStock venue = stock;
        var runner = await RunnerAsync(venue, "mk-tennis-2", "o-gamma");

        var result = await venue.PlaceOrderAsync(runner,
            new StockOrderRequest { Side = StockSide.Lay, Price = 1.5m, Size = 1_000_000m }, TestContext.Current.CancellationToken);

        Assert.Null(result.Order);
        Assert.Equal((StockRejectReason.Other, "InsufficientFunds"), (result.Reason, result.Code));
    }

    [Fact]
    public async Task Tennis_matches_are_the_winner_markets_of_tennis_events_starting_within_the_lead()
    {
        using var stock = await LoggedInAsync();

        // With a three-hour lead, exactly one winner market qualifies and is returned with its
        // sport name.
        var matches = await stock.GetTennisMatchesAsync(TimeSpan.FromHours(3), TestContext.Current.CancellationToken);

        var match = Assert.Single(matches);
        Assert.Equal(("mk-tennis-1", "Tennis"), (match.Id, match.SportName));
    }
}
