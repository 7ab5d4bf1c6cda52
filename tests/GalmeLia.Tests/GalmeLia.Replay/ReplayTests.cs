/*
 * Checks the market recorder and the replay pipeline on files in a temporary root. The first test
 * writes one market and one row of each kind with RecordWriter and reads them back through
 * TennisFolder. The second lays out a day folder by hand, reads it into an HourTape and runs the
 * engine over it with HourRun. The third checks the fair up-probability series. Times are offsets
 * from the fixed Start: microseconds in the files and milliseconds in the rows read back.
 */
using System.Text.Json;
using GalmeLia.Engine.Tasks;
using GalmeLia.Engine.Workers;
using GalmeLia.Replay.Exchange;
using GalmeLia.Replay.Fair;
using GalmeLia.Replay.Reading;
using GalmeLia.Replay.Records;
using GalmeLia.Replay.Running;
using GalmeLia.Replay.Tape;
using GalmeLia.Replay.Writing;
using GalmeLia.Stock.Orders;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace GalmeLia.Tests.Replay;

public sealed class ReplayTests : IDisposable
{
    private static readonly DateTimeOffset Start = new(2025, 3, 4, 10, 0, 0, TimeSpan.Zero);
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own root, and Dispose
    /// deletes it.
    /// </summary>
    private readonly string _root = Directory.CreateTempSubdirectory("replay-").FullName;

    public void Dispose() => Directory.Delete(_root, recursive: true);

    /// <summary>
    /// Two runners with up as the winner; the hand-written day folder keeps the default empty key.
    /// </summary>
    private static RecordedMarket Market(string key = "") => new()
    {
        Market = "m1", Key = key, Series = "s1", Name = "Up or Down", Start = Start, End = Start.AddHours(1),
        StartMs = Start.ToUnixTimeMilliseconds(), Runners = [new("up", "Up"), new("down", "Down")], Winner = "up",
    };

    /// <summary>
    /// Turns an offset in seconds from Start into the microsecond form used in the recorded CSV
    /// rows.
    /// </summary>
    private static long Micros(int seconds) => RecordTime.Micros(Start.AddSeconds(seconds));

    [Fact]
    public void RecordWriterWritesADayThatTennisFolderReadsBack()
    {
        var key = RecordWriter.Key("Polymarket", "m1");
        var at = Start.UtcDateTime;
        using (var writer = new RecordWriter(_root, NullLogger.Instance))
        {
            writer.Market(at, JsonSerializer.Serialize(Market(key), RecordJsonContext.Default.RecordedMarket));
            writer.Top(at.AddSeconds(1), 111, key, 2.0m, 50m, null, 0m);
            writer.Trade(at.AddSeconds(2), 222, key, StockSide.Back, 2.02m, 12.5m);
            writer.Score(at.AddSeconds(3), key, "InPlay", 1, 0, 0, 2, 1, "15", "40", "h");
        }
        // A writer started later compresses the finished hour.
        new RecordWriter(_root, NullLogger.Instance).Dispose();
        // The top file for the hour that starts at Start is now gzipped inside the day folder.
        Assert.True(File.Exists(Path.Combine(_root, "2025-03-04", "top-10.csv.gz")));

        var folder = new TennisFolder(_root);
        var market = Assert.Single(folder.Markets());
        Assert.Equal(("m1", key), (market.Market, market.Key));
        Assert.True(TennisFolder.IsTennis(_root));
        long from = Start.ToUnixTimeMilliseconds(), to = Start.AddHours(1).ToUnixTimeMilliseconds();
        // Rows come back with millisecond times, so the row written one second in reads as from +
        // 1000.
        Assert.Equal(new TennisTopRow(from + 1000, 111, key, 2.0m, 50m, null, 0m), Assert.Single(folder.Top(key, from, to)));
        // StockSide.Back reads back as true.
        Assert.Equal(new TennisTradeRow(from + 2000, 222, key, true, 2.02m, 12.5m), Assert.Single(folder.Trades(key, from, to)));
        var score = Assert.Single(folder.Scores(key, from, to));
        Assert.Equal((2, 1, "15", "40", "h"), (score.HomeGames, score.AwayGames, score.HomePoints, score.AwayPoints, score.Serve));
        // Rows are kept per key, so another key finds nothing.
        Assert.Empty(folder.Top("other", from, to));
    }

    [Fact]
    public async Task AnHourReplaysTheEngineOverTheTape()
    {
        var day = Directory.CreateDirectory(Path.Combine(_root, "2025-03-04")).FullName;
        File.WriteAllText(Path.Combine(day, "markets.jsonl"), JsonSerializer.Serialize(Market(), RecordJsonContext.Default.RecordedMarket) + "\n");
        // Each CSV begins with its header; recv holds microsecond times and the venue column is
        // left empty.
        File.WriteAllLines(Path.Combine(day, "top-10.csv"),
            ["recv,venue,stock,market,runner,back,back_size,lay,lay_size", $"{Micros(1)},,Polymarket,m1,up,1.96,50,2.0,4"]);
        File.WriteAllLines(Path.Combine(day, "trades-10.csv"),
            ["recv,venue,stock,market,runner,side,price,size", $"{Micros(5)},,Polymarket,m1,up,back,2.1,100", $"{Micros(6)},,Binance,BTCUSDT,BTCUSDT,back,65000,1"]);

        var folder = new RecordFolder(_root);
        var tape = HourTape.Read(folder, Assert.Single(folder.Markets()));
        // Two events for the market, its top row and its own trade; the trade for the other stock
        // goes to References instead.
        Assert.Equal(2, tape.Events.Count);
        Assert.Equal("Binance", Assert.Single(tape.References).Stock);

        // Back Up at 2.0 for 10: 4 taken from the book (taker fee), the other 6 filled by the print.
        var result = await HourRun.RunAsync(tape,
            m => new LimitTaskSetting { EventId = m.Series, MarketId = m.Market, RunnerId = "up", Side = StockSide.Back, Price = 2.0m, Size = 10m },
            new ReplaySettings(), ct: TestContext.Current.CancellationToken);

        Assert.Null(result.Error);
        Assert.Single(result.Orders);
        Assert.Equal([(4m, false), (6m, true)], result.Fills.Select(f => (f.Size, f.IsMaker)));
        Assert.Equal(0.14m, result.Fees);
        Assert.Equal(10m, result.Stake);
        // 9.86 = 20 shares paying 1 each because up wins, minus the 10 stake, minus 0.14 fees; the
        // 20 shares come from the 10 stake at price 2.0.
        Assert.Equal(9.86m, result.Pnl);
        Assert.Equal(20m, result.Position);
        Assert.Equal(EngineWorkerStatus.Completed, Assert.Single(result.Workers).Status);

        var trade = Assert.Single(ReplayTrades.Of(result));
        // The entry probability 0.5 is 1 / 2.0, and Realized is 1 because the backed runner won.
        Assert.Equal((20m, 0.5m, 1m, 9.86m), (trade.Shares, trade.EntryProbability, trade.Realized, trade.Pnl));
    }

    [Fact]
    public void FairUpFollowsThePriceAgainstItsOpen()
    {
        // A price that zig-zags a tenth of a percent around 100 for the warm-up, then climbs.
        var prices = new Dictionary<long, double>();
        for (long s = 0; s < 1000; s++) prices[s] = s < 900 ? (s % 2 == 0 ? 100.0 : 100.1) : 100.0 + (s - 900) * 0.01;

        // Only seconds 900 to 999 are in the series, and the earlier prices serve as the warm-up.
        var series = FairSeries.Build(prices, start: 900, end: 1000);

        Assert.Equal(100.0, FairSeries.OpenPrice(prices, 900));
        Assert.Equal(Enumerable.Range(900, 100).Select(s => (long)s), series.Select(p => p.Second));
        // At second 900 the price equals the open of 100.0, so fair up is near one half.
        Assert.InRange(series[0].FairUp, 0.45, 0.55);
        // By second 999 the price is 100 + 99 × 0.01 = 100.99, well above the open, so fair up
        // passes 0.9.
        Assert.True(series[^1].FairUp > 0.9);
        Assert.Equal(1.0, FairUp.Probability(101, 100, 0.001, 0));
        // With only a single price inside the window, no series is built.
        Assert.Empty(FairSeries.Build(new Dictionary<long, double> { [950] = 100.0 }, start: 900, end: 1000));
    }
}
