using System.Security.Cryptography;
using Avalonia.Headless.XUnit;
using NLog;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Services.Tennis;
using GalmeLia.App.Windows.MarketWindows;
using GalmeLia.Stock;
using GalmeLia.Stock.Orders;
using GalmeLia.Themes.Charts;
using Xunit;
using static GalmeLia.Tests.Markets.MarketKit;

namespace GalmeLia.Tests.Markets;

/// <summary>
/// A market chart opened after a trade on the Polymarket stand-in's "ATP: Sinner vs Alcaraz" draws that trade and
/// the book it left from the cloud stand-in's history.
/// </summary>
[Collection("Markets")]
public sealed class MarketChartHistoryTests
{
    private const string SinnerAlcaraz = "0xc1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1";

    [AvaloniaFact]
    public async Task Chart_opened_after_a_trade_draws_the_trade_and_the_changed_book_from_the_cloud_history()
    {
        var session = await LoginAsync(StockType.Polymarket, string.Empty, "0x" + Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(32)), string.Empty);
        var market = await MarketAsync(session, SinnerAlcaraz);
        session.Markets!.PriceUpdate((await session.Current!.GetBookAsync(market.Id, Ct))!);
        var favourite = market.Runners.Where(r => r.Book.BestBack is > 0).OrderBy(r => r.Book.BestBack).First();
        var price = favourite.Book.BestLay!.Value;
        var before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        // A back at the best lay takes part of it.
        var placed = await Get<SmartManager>().PlaceAsync(favourite, new StockOrderRequest { Side = StockSide.Back, Price = price, Size = 5m }, Ct);
        Assert.Null(placed.Reason);
        session.Markets.PriceUpdate((await session.Current.GetBookAsync(market.Id, Ct))!);

        // The chart's feed, opened now: what came before it is the cloud's history.
        using var feed = new MarketChartFeed(market, session, Get<ITennisScoreManager>(), Get<ILogger>());
        feed.Start();
        await feed.LoadHistoryAsync(null);
        List<TennisTick> ticks = [];
        List<TennisChartTrade> trades = [];
        feed.Fill(favourite.Id, ticks, trades);

        Assert.Contains(trades, t => t.Time >= before && t.IsBack && t.Price == (double)price);
        var book = feed.History!.Ticks[^1];
        Assert.True(book.Ms >= before);
        Assert.Equal((favourite.Book.BestBack, favourite.Book.BestLay, favourite.Book.Size(StockSide.Lay, price)), (book.Back, book.Lay, book.LaySize));
        Assert.Equal(new TennisTick(book.Ms, 100d / (double)book.Back!.Value, 100d / (double)price), ticks.Last(t => t.Time < feed.Opened));
    }
}
