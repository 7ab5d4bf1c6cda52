/*
 * Exercises PolymarketStock end to end against the running test server, each test using a fresh
 * random wallet or no key at all. It covers login and wallet kinds, browsing categories and
 * events, books and ladders, the market, user, balance and sports streams, orders from placement
 * through fills and history, and redeeming settled positions through the relayer. Stream checks
 * follow a fixed order: subscribe with Collect, act, then wait with Until, which gives up after
 * ten seconds. Stakes and odds are converted to share prices as price = 1/odds and shares =
 * stake/price.
 */
using Xunit;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;
using Polymarket.Net;
using Polymarket.Net.Signing;
using Polymarket.Stock.Browse;
using static GalmeLia.Tests.PolyStock.PolyKit;

namespace GalmeLia.Tests.PolyStock;

public class PolymarketStockTests
{
    [Fact]
    public async Task Login_TradesFromTheDeployedDepositWallet()
    {
        var key = NewKey();
        using var stock = NewStock(key);
        Assert.True(await stock.LoginAsync(Ct));

        // The owner address is derived from the key, and the trading account is the deposit wallet
        // derived from that owner and the mainnet factory and implementation addresses.
        var owner = PolySessionAuthorization.DeriveAddress(key);
        Assert.Equal(owner, stock.OwnerAddress);
        Assert.Equal(PolyWallet.DeriveUupsDepositWallet(owner, PolyNetwork.Mainnet.DepositWalletFactory,
            PolyNetwork.Mainnet.DepositWalletImplementation), stock.Account.Address);
        Assert.Equal("Deposit Wallet", stock.Account.Kind);
    }

    [Fact]
    public async Task Login_RefusesAnOlderAccountAndNeedsAKey()
    {
        // The stand-in's seed holds this key's account as a legacy proxy wallet.
        using var legacy = NewStock("0x" + new string('0', 63) + "1");
        // For this account, login throws instead of returning false.
        var refusal = await Assert.ThrowsAsync<InvalidOperationException>(() => legacy.LoginAsync(Ct));
        Assert.Contains("older Polymarket account", refusal.Message);
        // The account kind is filled in even though the login was refused.
        Assert.Equal("Polymarket Proxy", legacy.Account.Kind);

        using var keyless = NewStock(null);
        // Without a key, login returns false instead of throwing.
        Assert.False(await keyless.LoginAsync(Ct));
    }

    [Fact]
    public async Task Browse_CategoriesSportsGroupsEventsAndSearch()
    {
        using var stock = NewStock(null);
        // Browsing works without a login.
        Assert.Contains(await stock.GetCategoriesAsync(Ct), c => c.Slug == "sports" && c.Name == "Sports");

        var browse = new PolyBrowse { Sort = PolySort.Volume, Scope = PolyScope.All, Dates = PolyDates.All };
        // A category node id is built from kind t and the category slug; its children are the
        // sport nodes.
        var sports = await stock.GetNodesAsync(new StockMarketFilter { ParentId = StockNodeId.Make("t", "sports"), Limit = 100 }, browse, Ct);
        var soccer = Assert.Single(sports.Nodes, n => n.Name == "Soccer");
        Assert.Contains(sports.Nodes, n => n.Name == "Tennis");

        // A sport node's id lists its games as event-level nodes.
        var games = await stock.GetNodesAsync(new StockMarketFilter { ParentId = soccer.Id, Limit = 100 }, browse, Ct);
        Assert.Contains(games.Nodes, n => n.Level == StockNodeLevel.Event && n.Name == "EPL: Arsenal vs Chelsea");

        var found = await stock.GetNodesAsync(new StockMarketFilter { Search = "bitcoin", Limit = 10 }, browse, Ct);
        Assert.Equal("Bitcoin above $150k on December 31?", Assert.Single(found.Nodes).Name);

        var page = await stock.GetEventsAsync(new StockMarketFilter { Limit = 100 }, Ct);
        Assert.Contains(page.Events, e => e.Id == "e-crypto-1");
        Assert.DoesNotContain(page.Events, e => e.Id == "e-world-1");
    }

    [Fact]
    public void Browse_DaysAreSentInTheGregorianCalendarWhateverTheCulture()
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // Thai culture uses the Buddhist calendar by default, so its years differ from Gregorian
        // ones, and a culture-sensitive format would send the wrong date.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
        try
        {
            // The expected date is formatted with the invariant culture, which uses the Gregorian
            // calendar.
            var today = DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(("event_date", today), Assert.Single(PolyDateWindows.Wire(PolyDates.Today)));
        }
        finally
        {
            // Restores the culture so later tests on this thread are unaffected.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public async Task Prices_MarketBookLadderAndTradedVolume()
    {
        using var stock = NewStock(null);
        var market = await stock.GetMarketAsync(BobBurns, Ct);
        Assert.Equal("e-politics-1", market!.EventId);
        Assert.Contains(market.Runners, r => r.Id == "1101003");

        // The house offers 1000 shares at 0.40: a lay at odds 2.5 of 400 stake.
        var book = await stock.GetBookAsync(BobBurns, Ct);
        // Odds are 1/0.40 = 2.5, and the stake is 1000 × 0.40 = 400.
        Assert.Contains(book!.Levels, l => l is { RunnerId: "1101003", Side: StockSide.Lay, Price: 2.5m, Size: 400m });

        var ladder = await stock.GetLadderAsync(BobBurns, Ct);
        Assert.Equal(99, ladder!.Count);

        var traded = await stock.GetTradedAsync(BobBurns, Ct);
        Assert.Contains(traded, t => t.RunnerId == "1101003" && t.Size > 0);
    }

    [Fact]
    public async Task MarketStream_PushesBookPriceChangesAndLastTrades()
    {
        using var watcher = NewStock(null);
        // The handler is attached before subscribing, so the first snapshot is not missed.
        var updates = Collect<StockPriceUpdate>(h => watcher.PriceUpdated += h);
        await watcher.SubscribeMarketsAsync([Wta], Ct);
        // Waits for a snapshot that includes this runner before placing anything.
        await Until(updates, u => u.IsSnapshot && u.Levels.Any(l => l.RunnerId == "3302001"));

        using var trader = await LoggedInAsync();
        var runner = (await trader.GetMarketAsync(Wta, Ct))!.Runner("3302001")!;
        // Odds of 1/0.47 mean a share price of 0.47, so a stake of 4.7 buys 10 shares; the order
        // rests on the book.
        var rest = await trader.PlaceOrderAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = 1 / 0.47m, Size = 4.7m }, Ct);
        Assert.Null(rest.Code);
        // The price is compared within 0.0001 because 1/0.47 is not exact in decimal.
        await Until(updates, u => u.Levels.Any(l => l.RunnerId == "3302001" && l.Side == StockSide.Back && Math.Abs(l.Price - 1 / 0.47m) < 0.0001m));

        // Odds of 1.25 allow a share price of up to 0.80, which crosses the house offer and
        // trades.
        await trader.PlaceOrderAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = 1.25m, Size = 8m }, Ct);
        var trade = await Until(updates, u => u.PublicTrades.Any(t => t.RunnerId == "3302001"));
        // The trade prints at 0.55 and is reported as odds 1/0.55, rounded to six places.
        Assert.Equal(Math.Round(1 / 0.55m, 6), trade.PublicTrades[0].Price);
    }

    [Fact]
    public async Task Orders_PlaceGetOpenCancelFillAndHistory()
    {
        using var stock = await LoggedInAsync();
        var orders = Collect<StockOrderUpdate>(h => stock.OrderUpdated += h);
        var fills = Collect<StockFillUpdate>(h => stock.FillUpdated += h);
        var runner = (await stock.GetMarketAsync(Arsenal, Ct))!.Runner("2201001")!;

        // 4 at odds 2.5 buys 10 shares at 0.40, below the best offer: it rests.
        var placed = await stock.PlaceOrderAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = 2.5m, Size = 4m }, Ct);
        var id = placed.Order!.OrderId;
        Assert.Equal(StockOrderStatus.Live, placed.Order.Status);
        Assert.Equal(4m, (await stock.GetOrderAsync(id, Ct))!.Size);
        Assert.Contains(await stock.GetOpenOrdersAsync(Ct), o => o.OrderId == id);
        // The user stream also reports the new order.
        await Until(orders, o => o.OrderId == id);

        // A null Code means the cancel was accepted.
        Assert.Null((await stock.CancelOrderAsync(id, Ct)).Code);
        await Until(orders, o => o.OrderId == id && o.Status == StockOrderStatus.Cancelled);
        Assert.DoesNotContain(await stock.GetOpenOrdersAsync(Ct), o => o.OrderId == id);

        // Up to 0.80 for 10 shares takes the house offer at 0.55 whole.
        var taken = (await stock.PlaceOrderAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = 1.25m, Size = 8m }, Ct)).Order!;
        // The order fills at once: Matched, with nothing remaining.
        Assert.Equal((StockOrderStatus.Matched, 0m), (taken.Status, taken.SizeRemaining));
        var fill = await Until(fills, f => f.OrderId == taken.OrderId);
        // 10 shares at 0.55 cost 5.5, which is the fill's stake; the trade history reports the 10
        // shares.
        Assert.Equal(5.5m, fill.Trade.Size);
        Assert.Contains(await stock.GetTradeHistoryAsync(10, Ct), t => t.OrderId == taken.OrderId && t.Shares == 10m);
        // In the history, the same order reads as Filled.
        Assert.Contains(await stock.GetOrderHistoryAsync(Arsenal, Ct), o => o.OrderId == taken.OrderId && o.Status == StockOrderStatus.Filled);
    }

    [Fact]
    public async Task Orders_NeedALoginAndATickPrice()
    {
        using var guest = NewStock(null);
        var runner = (await guest.GetMarketAsync(Arsenal, Ct))!.Runner("2201001")!;
        var order = new StockOrderRequest { Side = StockSide.Back, Price = 1.8m, Size = 5m };
        // Placing an order without a login throws.
        await Assert.ThrowsAsync<InvalidOperationException>(() => guest.PlaceOrderAsync(runner, order, Ct));

        // Odds 1.8 sign a price of 0.5556, off the market's 0.01 tick: the exchange refuses it.
        using var stock = await LoggedInAsync();
        runner = (await stock.GetMarketAsync(Arsenal, Ct))!.Runner("2201001")!;
        var refused = await stock.PlaceOrderAsync(runner, order, Ct);
        // The exchange's refusal comes back as a result with Reason Venue, not as an exception.
        Assert.Equal(StockRejectReason.Venue, refused.Reason);
        Assert.Contains("invalid price", refused.Code);
    }

    [Fact]
    public async Task Balance_IsWatchedAndTheAllowanceRefreshedAfterAFill()
    {
        var log = new ListLogger();
        // With a logger given, raw request lines are logged too, and the last wait searches them.
        using var stock = await LoggedInAsync(log);
        var balances = Collect<IReadOnlyList<StockBalance>>(h => stock.BalancesUpdated += h);
        await stock.SubscribeBalancesAsync(Ct);
        // The first balance is 1000 pUSD.
        Assert.Equal("pUSD", (await Until(balances, b => b.Count == 1 && b[0].Available == 1000m))[0].Currency);

        // 10 shares at up to 0.40 fill at the house offer of 0.30.
        var runner = (await stock.GetMarketAsync(Bitcoin, Ct))!.Runner("4401001")!;
        await stock.PlaceOrderAsync(runner, new StockOrderRequest { Side = StockSide.Back, Price = 2.5m, Size = 4m }, Ct);
        // 10 shares at 0.30 cost 3, so 1000 − 3 = 997.
        await Until(balances, b => b.Count == 1 && b[0].Available == 997m);
        // After the fill, the client asks the server to refresh the conditional-token allowance
        // for this runner.
        await Until(log.Lines, l => l.Contains("/balance-allowance/update?asset_type=CONDITIONAL&token_id=4401001"));
    }

    [Fact]
    public async Task Positions_AndRedeemThroughTheRelayer()
    {
        using var stock = await LoggedInAsync();
        // Every new stand-in account holds 10 winning shares of a resolved market.
        Assert.Contains(await stock.GetPositionsAsync(Ct), p => p.RunnerId == "5501001" && p.Size == 10m && p.IsSettled);

        // Without a relayer key, redeem reports Missing instead of throwing.
        Assert.Equal(StockRedeemStatus.Missing, (await stock.RedeemAsync(Rain, Ct)).Status);
        stock.SetRelayerKey("standin-relayer-key");
        Assert.True(stock.HasRelayerKey);
        // With the key set, the redeem is confirmed and returns a transaction hash.
        var redeem = await stock.RedeemAsync(Rain, Ct);
        Assert.Equal(StockRedeemStatus.Confirmed, redeem.Status);
        Assert.NotNull(redeem.TransactionHash);

        Assert.DoesNotContain(await stock.GetPositionsAsync(Ct), p => p.MarketId == Rain);
        // The 10 winning shares pay 1 each, so 1000 + 10 = 1010.
        Assert.Equal(1010m, (await stock.GetBalancesAsync(Ct))[0].Available);
    }

    [Fact]
    public async Task SportsStream_ScoresTheWatchedGames()
    {
        using var stock = NewStock(null);
        var games = Collect<StockGameUpdate>(h => stock.GameUpdated += h);
        // Two games are watched, so updates for any other game, such as 90001, must not be raised.
        await stock.SubscribeGamesAsync(["90003", "90002"], Ct);

        var tennis = await Until(games, g => g.GameId == "90003" && g.Board is not null);
        // A tennis board is kept as sets, with the current set and each side's sets won.
        Assert.Equal(StockGameKind.Sets, tennis.Board!.Kind);
        Assert.Equal(2, tennis.Board.CurrentSet);
        Assert.Equal(1, tennis.Board.Home.Sets);

        var soccer = await Until(games, g => g.GameId == "90002" && g.Elapsed is not null);
        Assert.Equal((1, 0), (soccer.HomeScore, soccer.AwayScore));
        Assert.True(soccer.IsLive);
        Assert.DoesNotContain(games.ToList(), g => g.GameId == "90001");
    }
}
