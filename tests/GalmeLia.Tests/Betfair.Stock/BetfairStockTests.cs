/*
 * Runs each Betfair job of BetfairStock against seeded servers, one fact per job: sign-in, the
 * licence steps, balances, browsing, prices, the price and order streams, orders, positions,
 * settled history and scores. Every stock comes from Make, which goes through StockFactory as the
 * program does. Most tests sign in through LoggedIn first and reach runners through Runner, whose
 * ids join a market id and a selection id with a slash. Tests that wait for pushes hand them to
 * TaskCompletionSource objects and await them through Within, so a push that never comes fails the
 * test instead of hanging it.
 */
using Betfair.Net;
using Betfair.Stock;
using Betfair.Stock.Account;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;
using StockTrade = GalmeLia.Stock.Account.StockTrade;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace GalmeLia.Tests.Betfair;

/// <summary>
/// Every Betfair job through BetfairStock, made as StockFactory makes it, against the stand-in
/// (stubs/StandIn/Betfair) reached at identitysso.betfair.com, api.betfair.com, ips.betfair.com,
/// stream-api.betfair.com and the licence server. The build must carry an application key
/// (BetfairAppKey). Each account is used by one kind of test only: carol reads, alice orders,
/// bob watches his funds, dave holds positions and a settled history.
/// </summary>
public sealed class BetfairStockTests
{
    // Seeded: Arsenal v Chelsea (event 32000001) with Match Odds and Over/Under 2.5, Alcaraz v Sinner Match Odds,
    // Ascot 1m2f Hcap, and Liverpool v Everton in play with a score.
    const string MatchOdds = "1.100000001", OverUnder = "1.100000002", Tennis = "1.100000004", Race = "1.100000005";

    /// <summary>
    /// The xUnit test context's token, passed to every call so that the calls stop when the runner
    /// cancels the test.
    /// </summary>
    static CancellationToken Ct => TestContext.Current.CancellationToken;

    /// <summary>As StockFactory.GetStock(StockType.Betfair, appId, apiKey, walletId, useSandbox: false).</summary>
    static BetfairStock Make(string user, string password) =>
        (BetfairStock)new GalmeLia.Api.StockFactory().GetStock(StockType.Betfair, user, password, "Global", useSandbox: false);

    /// <summary>
    /// Builds the password from the user name, so "carol" signs in with "carol-pass".
    /// </summary>
    static async Task<BetfairStock> LoggedIn(string user)
    {
        BetfairStock stock = Make(user, user + "-pass");
        // Asserting here makes a refused sign-in fail the calling test at once, not at its first
        // call that needs a session.
        Assert.True(await stock.LoginAsync(Ct));
        return stock;
    }

    /// <summary>
    /// Reads the market afresh on each call, then picks the runner by its joined id: market
    /// "1.100000005" and selection 402 give "1.100000005/402".
    /// </summary>
    static async Task<StockRunner> Runner(BetfairStock stock, string market, long selection)
    {
        StockMarket? found = await stock.GetMarketAsync(market, Ct);
        Assert.NotNull(found);
        // Single throws if the selection is missing or appears twice, so a changed seed fails
        // here.
        return found.Runners.Single(r => r.Id == market + "/" + selection);
    }

    /// <summary>
    /// Sets only Side, Price and Size on the request; everything else keeps its default.
    /// </summary>
    static Task<StockOrderResult> Back(BetfairStock stock, StockRunner runner, decimal price, decimal size)
        => stock.PlaceOrderAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = price, Size = size }, Ct);

    /// <summary>
    /// WaitAsync throws TimeoutException after 15 seconds, or OperationCanceledException if Ct
    /// fires. Only the wait stops; the awaited task itself is left running.
    /// </summary>
    static async Task<T> Within<T>(Task<T> task) => await task.WaitAsync(TimeSpan.FromSeconds(15), Ct);

    [Fact]
    public async Task Login_signs_in_and_finds_no_subscription()
    {
        using BetfairStock stock = await LoggedIn("carol");

        // A None status with IsLicensed false means the sign-in worked but carol holds no
        // subscription.
        Assert.Equal(BetfairSubscriptionStatus.None, stock.Subscription.Status);
        Assert.False(stock.IsLicensed);
        // Without a licence the sign-in stops before the account is opened.
        Assert.Null(stock.Account);
        // The probe is expected to report no access either.
        Assert.False(await stock.ProbeAccessAsync(Ct));
    }

    [Fact]
    public async Task Login_with_a_wrong_password_is_refused()
    {
        using BetfairStock stock = Make("carol", "not-her-password");

        // The refusal comes as an InvalidOperationException whose message carries the server's
        // code, so only that code is matched, not the full text.
        InvalidOperationException refused = await Assert.ThrowsAsync<InvalidOperationException>(() => stock.LoginAsync(Ct));
        Assert.Contains("INVALID_USERNAME_OR_PASSWORD", refused.Message);
    }

    [Fact]
    public async Task Login_without_an_application_key_throws()
    {
        using BetfairStock stock = new(new BetfairRestClient(new HttpClient(), string.Empty, NullLogger.Instance));

        // The stock is built directly on a REST client with an empty application key, bypassing
        // StockFactory. Only the exception type is checked.
        await Assert.ThrowsAsync<InvalidOperationException>(() => stock.LoginAsync(Ct));
    }

    [Fact]
    public async Task Licence_journey_is_refused_at_every_step()
    {
        using BetfairStock stock = await LoggedIn("carol");

        // The request for a code is refused with Blocked for this account.
        BetfairCodeResult code = await stock.RequestCodeAsync("carol@example.com", Ct);
        Assert.False(code.IsSuccessful);
        Assert.Equal(BetfairCodeRefusal.Blocked, code.Refusal);
        // No code went out, so there is none to confirm, and no confirmed email to issue against.
        Assert.Equal(BetfairCodeRefusal.NoPendingRequest, (await stock.ConfirmCodeAsync("carol@example.com", "123456", Ct)).Refusal);
        // Issuing a licence with no confirmed address is refused with EmailUnverified.
        BetfairLicenseResult licence = await stock.IssueLicenseAsync(Ct);
        Assert.False(licence.IsSuccessful);
        Assert.Equal(BetfairLicenseRefusal.EmailUnverified, licence.Refusal);
        // Activation returns the server's error text; an unknown token gives
        // INVALID_SUBSCRIPTION_TOKEN.
        Assert.Equal("INVALID_SUBSCRIPTION_TOKEN", await stock.ActivateLicenseAsync("made-up-token", Ct));
        // After all four refusals the stock is still unlicensed.
        Assert.False(stock.IsLicensed);
    }

    [Fact]
    public async Task Balances_follow_an_open_bet_and_its_cancel()
    {
        using BetfairStock stock = await LoggedIn("bob");
        // Assert.Single requires exactly one balance entry and returns it as the baseline.
        StockBalance before = Assert.Single(await stock.GetBalancesAsync(Ct));
        StockRunner runner = await Runner(stock, Race, 402);

        // Nobody offers 20 on Night Runner, so the bet stays open and its stake is held.
        StockOrderResult placed = await Back(stock, runner, 20m, 5m);
        StockBalance held = Assert.Single(await stock.GetBalancesAsync(Ct));
        // The stake of 5 is held: with a baseline Available of 100, the held reading must be 95,
        // while Total stays the same.
        Assert.Equal(before.Available - 5m, held.Available);
        Assert.Equal(before.Total, held.Total);

        // Cancelling the open bet must release the 5 in full, so Available returns to the
        // baseline.
        await stock.CancelOrderAsync(placed.Order!.OrderId, Ct);
        Assert.Equal(before.Available, Assert.Single(await stock.GetBalancesAsync(Ct)).Available);
    }

    [Fact]
    public async Task Browse_walks_sports_events_markets_and_sections()
    {
        using BetfairStock stock = await LoggedIn("carol");
        DateTimeOffset now = DateTimeOffset.UtcNow;
        // Each filter looks from two hours back to one day ahead, so an event that has already
        // started is still listed.
        StockMarketFilter Under(string? parent) => new() { ParentId = parent, From = now.AddHours(-2), To = now.AddDays(1) };

        // A null ParentId lists the top level. Each later call passes the Id of the node found one
        // level up: sport, then event, then its markets.
        StockNodePage sports = await stock.GetNodesAsync(Under(null), Ct);
        StockNode soccer = Assert.Single(sports.Nodes, n => n.Name == "Soccer");
        StockNodePage events = await stock.GetNodesAsync(Under(soccer.Id), Ct);
        StockNode arsenal = Assert.Single(events.Nodes, n => n.Name == "Arsenal v Chelsea");
        StockNodePage markets = await stock.GetNodesAsync(Under(arsenal.Id), Ct);
        // Order() sorts the names, so the check does not depend on the order the server returns
        // them in.
        Assert.Equal(["Match Odds", "Over/Under 2.5 Goals"], markets.Nodes.Select(n => n.Name).Order());

        // Searching "Arsenal" with a limit of 10 must find exactly the two markets of that event.
        StockMarketPage found = await stock.GetMarketsAsync(new StockMarketFilter { Search = "Arsenal", Limit = 10 }, Ct);
        Assert.Equal(2, found.Markets.Count);
        // Sections are read by event id; 32000001 is Arsenal v Chelsea, which gives two.
        IReadOnlyList<StockMarketSection> sections = await stock.GetSectionsAsync("32000001", Ct);
        Assert.Equal(2, sections.Count);

        StockMarket? market = await stock.GetMarketAsync(MatchOdds, Ct);
        Assert.NotNull(market);
        Assert.Equal("Arsenal v Chelsea", market.EventName);
        // Runner titles are compared as a sequence, so their order is checked too.
        Assert.Equal(["Arsenal", "Chelsea", "The Draw"], market.Runners.Select(r => r.Title));
        Assert.Equal(StockMarketState.Open, market.State);
    }

    [Fact]
    public async Task Prices_come_as_ladder_book_and_traded_volume()
    {
        using BetfairStock stock = await LoggedIn("carol");

        StockLadder ladder = await stock.GetLadderAsync(MatchOdds, Ct);
        // The ladder read for this market must hold 350 prices.
        Assert.Equal(350, ladder.Count);
        StockPriceUpdate? book = await stock.GetBookAsync(MatchOdds, Ct);
        Assert.NotNull(book);
        Assert.True(book.IsSnapshot);
        // The snapshot must show runner 101 with size on the Lay side at 2.1 and on the Back side
        // at 2.12.
        Assert.Contains(book.Levels, l => l.RunnerId == MatchOdds + "/101" && l.Side == StockSide.Lay && l.Price == 2.1m && l.Size > 0);
        Assert.Contains(book.Levels, l => l.RunnerId == MatchOdds + "/101" && l.Side == StockSide.Back && l.Price == 2.12m);
        IReadOnlyList<StockTradedLevel> traded = await stock.GetTradedAsync(MatchOdds, Ct);
        // >= leaves room for trades that other tests add at 2.1 on the same runner.
        Assert.Contains(traded, t => t.RunnerId == MatchOdds + "/101" && t.Price == 2.1m && t.Size >= 1500m);
    }

    [Fact]
    public async Task Stream_pushes_the_book_then_its_changes()
    {
        using BetfairStock stock = await LoggedIn("carol");
        // Two completion sources split the pushes: the first snapshot of the market, and the first
        // change that carries a level at 5.
        TaskCompletionSource<StockPriceUpdate> image = new(), change = new();
        stock.PriceUpdated += u =>
        {
            // Pushes for any other market are ignored.
            if (u.MarketId != MatchOdds) return;
            // TrySetResult keeps the first match and quietly ignores later ones, so repeated
            // snapshots do not throw.
            if (u.IsSnapshot) image.TrySetResult(u);
            else if (u.Levels.Any(l => l.Price == 5m)) change.TrySetResult(u);
        };

        // The handler is attached before subscribing, so the first snapshot cannot slip past it.
        await stock.SubscribeMarketsAsync([MatchOdds], Ct);
        Assert.Contains((await Within(image.Task)).Levels, l => l.RunnerId == MatchOdds + "/101" && l.Price == 2.1m);
        // Once a snapshot has arrived, the link must read Open.
        Assert.Equal(StockLink.Open, stock.Link);

        // A back at 5 on Chelsea finds no taker and rests where layers can take it.
        StockOrderResult placed = await Back(stock, await Runner(stock, MatchOdds, 102), 5m, 2m);
        // The change must hold exactly one level at 5, on runner 102's back side.
        StockPriceLevel rested = Assert.Single((await Within(change.Task)).Levels, l => l.Price == 5m);
        Assert.Equal((MatchOdds + "/102", StockSide.Back), (rested.RunnerId, rested.Side));
        // >= allows for other money resting at the same price.
        Assert.True(rested.Size >= 2m);
        // The resting bet is cancelled so that it does not stay on the market's book.
        await stock.CancelOrderAsync(placed.Order!.OrderId, Ct);
    }

    [Fact]
    public async Task Orders_are_placed_read_listed_and_cancelled()
    {
        using BetfairStock stock = await LoggedIn("alice");
        StockRunner alcaraz = await Runner(stock, Tennis, 301);

        // 1.9 is on offer, so this one matches at once.
        StockOrderUpdate matched = (await Back(stock, alcaraz, 1.9m, 2m)).Order!;
        // A full match at 1.9 gives status Matched, with the whole stake of 2 matched.
        Assert.Equal(StockOrderStatus.Matched, matched.Status);
        Assert.Equal(2m, matched.Matched);

        // Nobody offers 3.0, so this one stays open until cancelled.
        StockOrderUpdate open = (await Back(stock, alcaraz, 3m, 2m)).Order!;
        Assert.Equal(StockOrderStatus.Live, open.Status);
        // The open order reads Live both in the placement result and in a fresh read by id.
        Assert.Equal(StockOrderStatus.Live, (await stock.GetOrderAsync(open.OrderId, Ct)).Status);
        Assert.Contains(await stock.GetOpenOrdersAsync(Ct), o => o.OrderId == open.OrderId);
        // A fully matched order must not appear in the open list.
        Assert.DoesNotContain(await stock.GetOpenOrdersAsync(Ct), o => o.OrderId == matched.OrderId);

        // Cancelling returns the order as Cancelled; a later read and the open list must agree
        // with it.
        StockOrderResult cancelled = await stock.CancelOrderAsync(open.OrderId, Ct);
        Assert.Equal(StockOrderStatus.Cancelled, cancelled.Order!.Status);
        Assert.Equal(StockOrderStatus.Cancelled, (await stock.GetOrderAsync(open.OrderId, Ct)).Status);
        Assert.DoesNotContain(await stock.GetOpenOrdersAsync(Ct), o => o.OrderId == open.OrderId);
    }

    [Fact]
    public async Task Order_stream_reports_a_fill()
    {
        using BetfairStock stock = await LoggedIn("alice");
        StockRunner sinner = await Runner(stock, Tennis, 302);
        // A concurrent queue is used because OrderUpdated may fire on a stream thread while the
        // loop below reads it.
        System.Collections.Concurrent.ConcurrentQueue<StockOrderUpdate> pushes = new();
        // The handler is attached before placing, so the push for the fill is captured.
        stock.OrderUpdated += pushes.Enqueue;

        // Placing subscribes the order stream first; 2.06 is on offer, so the bet fills at once.
        StockOrderUpdate placed = (await Back(stock, sinner, 2.06m, 3m)).Order!;
        StockOrderUpdate? pushed = null;
        // Polls up to 150 times, 100 ms apart (about 15 seconds). It stops at the first push for
        // this order that carries a trade and skips pushes that carry none.
        for (int i = 0; i < 150 && pushed is null; i++, await Task.Delay(100, Ct))
            pushed = pushes.FirstOrDefault(u => u.OrderId == placed.OrderId && u.Trades.Count > 0);

        Assert.NotNull(pushed);

        Assert.Equal(StockOrderStatus.Matched, pushed.Status);
        StockTradeUpdate trade = Assert.Single(pushed.Trades);
        // The single trade must be at the order's own price of 2.06, for the full stake of 3, on
        // the back side.
        Assert.Equal((2.06m, 3m, StockSide.Back), (trade.Price, trade.Size, trade.Side));
    }

    [Fact]
    public async Task An_order_off_the_tick_ladder_is_rejected()
    {
        using BetfairStock stock = await LoggedIn("alice");

        // 2.03 lies between the steps of the price ladder, so the server refuses it.
        StockOrderResult result = await Back(stock, await Runner(stock, Tennis, 301), 2.03m, 2m);

        // A refusal gives no Order; the result then carries the Refused reason and the server's
        // code.
        Assert.Null(result.Order);
        Assert.Equal(StockRejectReason.Refused, result.Reason);
        Assert.Equal("INVALID_ODDS", result.Code);
    }

    [Fact]
    public async Task Positions_show_each_runner_of_a_matched_market()
    {
        using BetfairStock stock = await LoggedIn("dave");
        // The placement result is not checked; the test reads the position the order adds to.
        await Back(stock, await Runner(stock, OverUnder, 47972), 2.2m, 4m);

        // The position is the Betfair subtype, which carries the names and one exposure per
        // selection.
        BetfairPosition position = Assert.IsType<BetfairPosition>(
            Assert.Single(await stock.GetPositionsAsync(Ct), p => p.MarketId == OverUnder));

        // The soccer market must report sport id "1".
        Assert.Equal(("Over/Under 2.5 Goals", "Arsenal v Chelsea", "1"), (position.MarketName, position.EventName, position.SportId));
        BetfairExposure under = Assert.Single(position.Exposures, e => e.Title == "Under 2.5 Goals");
        BetfairExposure over = Assert.Single(position.Exposures, e => e.Title == "Over 2.5 Goals");
        // >= allows for stake already held on this runner. For a stake of 4 at 2.2, Under winning
        // pays 4 × 1.2 = 4.8 before commission, and Over winning loses the 4.
        Assert.True(under.BackStake >= 4m);
        Assert.Equal(2.2m, under.BackPrice);
        // Under wins 1.2 per unit staked less commission; Over winning loses the stake.
        Assert.True(under.Amount > 0 && over.Amount < 0);
    }

    [Fact]
    public async Task Trade_history_is_settled_bets_newest_first_with_market_commission()
    {
        using BetfairStock stock = await LoggedIn("dave");

        // The named argument ct leaves every other parameter at its default.
        IReadOnlyList<StockTrade> trades = await stock.GetTradeHistoryAsync(ct: Ct);

        // dave holds three settled bets; because the list is newest first, index 0 is the latest.
        Assert.Equal(3, trades.Count);
        BetfairTrade lost = Assert.IsType<BetfairTrade>(trades[0]);
        // The lost bet shows -50 with no commission charged.
        Assert.Equal(("290000000003", "Medvedev v Rune", -50m, 0m), (lost.TradeId, lost.EventName, lost.ProfitLoss, lost.MarketCommission));
        // Man Utd v Leeds won 40 net, so 5% of it is charged on each of its bets.
        BetfairTrade won = Assert.IsType<BetfairTrade>(trades.First(t => t.TradeId == "290000000001"));
        // Worked example: 5% of the market's 40 net is 2, charged on this bet, whose own profit is
        // 30.
        Assert.Equal((30m, 2m, "Soccer"), (won.ProfitLoss, won.MarketCommission, won.SportName));
    }

    [Fact]
    public async Task Scores_are_read_and_watched()
    {
        using BetfairStock stock = await LoggedIn("carol");

        // Two events are read in one call: one in play and one that has ended.
        IReadOnlyList<StockGameUpdate> games = await stock.GetGamesAsync(["32000002", "31999003"], Ct);
        StockGameUpdate live = Assert.Single(games, g => g.GameId == "32000002");
        // The game in play must show Liverpool at home, a 1-0 score and the live flag.
        Assert.Equal(("Liverpool", 1, 0, true), (live.HomeTeam, live.HomeScore, live.AwayScore, live.IsLive));
        Assert.True(Assert.Single(games, g => g.GameId == "31999003").HasEnded);

        // Watching a football match reads its timeline too, which names the half being played.
        TaskCompletionSource<StockGameUpdate> watched = new();
        // The handler keeps only the first update for the watched game.
        stock.GameUpdated += u => { if (u.GameId == "32000002") watched.TrySetResult(u); };
        await stock.SubscribeGamesAsync(["32000002"], Ct);
        // Board may be null; ?. then yields null, which fails the equality instead of throwing.
        Assert.Equal(StockGamePhase.FirstHalf, (await Within(watched.Task)).Board?.Phase);
    }
}
