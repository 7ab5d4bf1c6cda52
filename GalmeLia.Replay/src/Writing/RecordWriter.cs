namespace GalmeLia.Replay.Writing;

using System.Globalization;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Channels;
using Microsoft.Extensions.Logging;
using GalmeLia.Stock.Orders;

/// <summary>
/// Writes collected stock records under one folder: <c>markets.jsonl</c> per day, and the top, trades and
/// score streams per UTC hour - top-of-book quotes to <c>top-HH.csv</c>, traded prices and liquidity to
/// <c>trades-HH.csv</c>, scores to <c>score-HH.csv</c>. An hour's file is closed and compressed to
/// <c>.gz</c> once the next hour's first line lands, so a crash at worst leaves one file uncompressed. The
/// stock callback thread only enqueues; this class's own task does the CSV writes and the compression.
/// </summary>
public sealed class RecordWriter : IDisposable
{
    /// <summary>
    /// Column order in each header must match the field order Top, Trade and Score interpolate,
    /// since readers take fields by position.
    /// </summary>
    private const string TopHeader = "ms,st,key,back,back_size,lay,lay_size";
    private const string TradesHeader = "ms,st,key,side,price,size";
    private const string ScoreHeader = "ms,key,phase,set,hs,as,hg,ag,hp,ap,serve";
    private const string PriceFormat = "0.####";
    private const string SizeFormat = "0.##";
    /// <summary>
    /// Counted in hex characters, so 8 keeps the hash's first 4 bytes.
    /// </summary>
    private const int KeyHexLength = 8;
    private const string MarketsFile = "markets.jsonl";
    private static readonly TimeSpan DrainTimeout = TimeSpan.FromSeconds(10);
    private readonly ILogger _logger;
    private readonly Task _loop;
    /// <summary>
    /// Stock callbacks may enqueue from many threads, but only LoopAsync reads, so SingleReader
    /// holds.
    /// </summary>
    private readonly Channel<RecordLine> _lines = Channel.CreateUnbounded<RecordLine>(
        new UnboundedChannelOptions { SingleReader = true, SingleWriter = false });
    /// <summary>
    /// Touched only by the loop task, which is why it needs no lock; one open hour file per stream.
    /// </summary>
    private readonly Dictionary<RecordStream, (DateTime Hour, string Path, StreamWriter Writer)> _open = [];

    public RecordWriter(string folder, ILogger logger)
    {
        Folder = Root(folder);
        _logger = logger;
        Directory.CreateDirectory(Folder);
        // Runs before the loop starts, so no writer holds any of these files yet.
        CompressFinished(DateTime.UtcNow);
        _loop = Task.Run(LoopAsync);
    }

    public string Folder { get; }

    /// <summary>The folder both the writer and the replay reader resolve against - <c>record</c> in the user's home when none is given.</summary>
    public static string Root(string folder) => string.IsNullOrWhiteSpace(folder)
        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "record")
        : folder;

    /// <summary>UTC microseconds since the Unix epoch.</summary>
    public static long Micros(DateTime utc) => (utc.Ticks - DateTime.UnixEpoch.Ticks) / (TimeSpan.TicksPerMillisecond / 1000);

    /// <summary>UTC milliseconds - what the recorder's CSV lines use.</summary>
    public static long Millis(DateTime utc) => (utc.Ticks - DateTime.UnixEpoch.Ticks) / TimeSpan.TicksPerMillisecond;

    /// <summary>The reception stamp the stock supplies, in microseconds since the Unix epoch, else now.</summary>
    public static DateTime Received(long? receivedTime) =>
        receivedTime is { } value ? DateTime.UnixEpoch.AddTicks(value * (TimeSpan.TicksPerMillisecond / 1000)) : DateTime.UtcNow;

    /// <summary>
    /// The <c>stock:market</c> pair's record key: a stock-letter prefix (<c>f</c>/<c>x</c> for Betfair/BetSx,
    /// else the stock's first letter lowercased) plus the first four bytes of its SHA-256, hex, so a replay
    /// folder holding more than one stock stays unambiguous.
    /// </summary>
    public static string Key(string stock, string market) =>
        KeyLetter(stock) + Convert.ToHexString(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(stock + ":" + market)), 0, KeyHexLength / 2).ToLowerInvariant();

    /// <summary>
    /// A stock outside the two named ones must be non-empty, or stock[0] throws.
    /// </summary>
    private static char KeyLetter(string stock) => stock switch
        {
            "Betfair" => 'f',
            "BetSx" => 'x',
            _ => char.ToLowerInvariant(stock[0]),
        };

    /// <summary>
    /// A missing back or lay price leaves its field empty; stockTime is written as supplied,
    /// unconverted.
    /// </summary>
    public void Top(DateTime recv, long? stockTime, string key, decimal? back, decimal backSize, decimal? lay, decimal laySize) =>
        Write(RecordStream.Top, recv, $"{Millis(recv)},{Num(stockTime)},{key},{Price(back)},{Size(backSize)},{Price(lay)},{Size(laySize)}");

    /// <summary>
    /// Any side other than Back is recorded as "l".
    /// </summary>
    public void Trade(DateTime recv, long? stockTime, string key, StockSide side, decimal price, decimal size) =>
        Write(RecordStream.Trades, recv, $"{Millis(recv)},{Num(stockTime)},{key},{(side == StockSide.Back ? "b" : "l")},{Price(price)},{Size(size)}");

    public void Score(DateTime recv, string key, string phase, int? set, int? homeSets, int? awaySets,
        int? homeGames, int? awayGames, string homePoints, string awayPoints, string serve) =>
        Write(RecordStream.Score, recv, $"{Millis(recv)},{key},{phase},{Num(set)},{Num(homeSets)},{Num(awaySets)},{Num(homeGames)},{Num(awayGames)},{homePoints ?? string.Empty},{awayPoints ?? string.Empty},{serve}");

    /// <summary>A discovered market as one JSON line, filed under the given day.</summary>
    public void Market(DateTime day, string json) => Write(RecordStream.Markets, day, json);

    /// <summary>The <c>market</c> ids already in any folder's <c>markets.jsonl</c>, so a restart doesn't re-write them.</summary>
    public HashSet<string> SettledMarkets()
    {
        var ids = new HashSet<string>(StringComparer.Ordinal);
        foreach (var file in Directory.EnumerateFiles(Folder, MarketsFile, SearchOption.AllDirectories))
        {
            foreach (var line in File.ReadLines(file))
            {
                try
                {
                    using var document = JsonDocument.Parse(line);
                    if (document.RootElement.TryGetProperty("market", out var element) && element.GetString() is { } market)
                    {
                        ids.Add(market);
                    }
                }
                catch (JsonException exception)
                {
                    _logger.LogWarning(exception, "[REC] unreadable line skipped");
                }
            }
        }

        return ids;
    }

    /// <summary>
    /// Stops taking new lines, waits up to <see cref="DrainTimeout"/> for the writer task to flush, close
    /// and compress what it already holds - so a quit keeps its final hour's file without ever hanging on
    /// it.
    /// </summary>
    public void Dispose()
    {
        // After completion TryWrite returns false, so lines arriving from here on are dropped, and
        // the loop exits once the queue is empty.
        _lines.Writer.TryComplete();
        // On timeout the loop keeps running in the background; Dispose just stops waiting.
        if (!_loop.Wait(DrainTimeout))
        {
            _logger.LogWarning("[Recorder][Dispose] writer did not drain within {Seconds}s", DrainTimeout.TotalSeconds);
        }
    }

    /// <summary>
    /// On an unbounded channel TryWrite fails only after completion, so the result is ignored.
    /// </summary>
    private void Write(RecordStream stream, DateTime at, string text) => _lines.Writer.TryWrite(new RecordLine(stream, at, text));

    private async Task LoopAsync()
    {
        try
        {
            while (true)
            {
                // Drain the whole burst before flushing, so a flush costs once per burst rather
                // than once per line.
                while (_lines.Reader.TryRead(out var line))
                {
                    // One failing line is logged and skipped so the loop keeps serving the rest.
                    try { Append(line); }
                    catch (Exception exception) { _logger.LogError(exception, "[Recorder][Append] {Stream} line could not be written", line.Stream); }
                }

                // Flushing after each burst keeps the current hour's file readable up to its
                // latest line; readers share it through FileShare.Read.
                foreach (var open in _open.Values)
                {
                    await open.Writer.FlushAsync().ConfigureAwait(false);
                }

                // Returns false only once the writer is completed and the queue is empty.
                if (!await _lines.Reader.WaitToReadAsync().ConfigureAwait(false))
                {
                    break;
                }
            }
        }
        finally
        {
            // The last open hour files are closed but not compressed; the next start's
            // CompressFinished handles them once their hour has passed.
            foreach (var open in _open.Values)
            {
                await open.Writer.DisposeAsync().ConfigureAwait(false);
            }

            _open.Clear();
        }
    }

    private void Append(RecordLine line)
    {
        // The markets file is opened and closed per line, filed under the day of line.At.
        if (line.Stream == RecordStream.Markets)
        {
            var day = Path.Combine(Folder, Day(line.At));
            Directory.CreateDirectory(day);
            File.AppendAllText(Path.Combine(day, MarketsFile), line.Text + "\n", new System.Text.UTF8Encoding(false));
            return;
        }

        var hour = Hour(line.At);
        // Rolls only forward: a late line stamped in an earlier hour goes into the file already
        // open for the later hour.
        if (!_open.TryGetValue(line.Stream, out var current) || hour > current.Hour)
        {
            var path = HourPath(line.Stream, hour);
            // Null on this stream's first line, when nothing is open yet.
            if (current.Writer != null)
            {
                current.Writer.Dispose();
                var finished = current.Path;
                // Compressing off the loop keeps new lines flowing; Compress logs its own
                // failures.
                _ = Task.Run(() => Compress(finished, _logger));
            }

            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            // Checked before FileMode.Append creates the file, so reopening within the same hour
            // after a restart adds no second header.
            var created = !File.Exists(path);
            // No BOM and a fixed "\n", so the first line is exactly the header on every platform.
            var writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.Read), new System.Text.UTF8Encoding(false)) { NewLine = "\n" };
            if (created)
            {
                writer.WriteLine(Header(line.Stream));
            }

            current = (hour, path, writer);
            _open[line.Stream] = current;
        }

        current.Writer.WriteLine(line.Text);
    }

    /// <summary>
    /// Everything other than Top and Score falls to trades; Markets never reaches here.
    /// </summary>
    private static string Header(RecordStream stream) => stream == RecordStream.Top
        ? TopHeader
        : stream == RecordStream.Score
            ? ScoreHeader
            : TradesHeader;

    private static string FilePrefix(RecordStream stream) => stream == RecordStream.Top
        ? "top"
        : stream == RecordStream.Score
            ? "score"
            : "trades";

    /// <summary>
    /// Truncates to the hour and marks it UTC without converting, so callers must pass UTC.
    /// </summary>
    private static DateTime Hour(DateTime at) => new(at.Year, at.Month, at.Day, at.Hour, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// For example, hour 07 of a day gives Folder/yyyy-MM-dd/top-07.csv.
    /// </summary>
    private string HourPath(RecordStream stream, DateTime at) => Path.Combine(Folder, Day(at), $"{FilePrefix(stream)}-{at:HH}.csv");

    /// <summary>Compresses any un-compressed <c>top-HH</c>/<c>trades-HH</c>/<c>score-HH</c> left from a crash, except the current hour's files.</summary>
    private void CompressFinished(DateTime now)
    {
        // Full paths built the same way EnumerateFiles returns them, so the ordinal comparison
        // matches.
        var current = new HashSet<string>(StringComparer.Ordinal) { HourPath(RecordStream.Top, now), HourPath(RecordStream.Trades, now), HourPath(RecordStream.Score, now) };
        foreach (var file in Directory.EnumerateFiles(Folder, "top-??.csv", SearchOption.AllDirectories)
                     .Concat(Directory.EnumerateFiles(Folder, "trades-??.csv", SearchOption.AllDirectories))
                     .Concat(Directory.EnumerateFiles(Folder, "score-??.csv", SearchOption.AllDirectories)))
        {
            if (!current.Contains(file))
            {
                Compress(file, _logger);
            }
        }
    }

    public static void Compress(string path, ILogger logger)
    {
        try
        {
            var destination = path + ".gz";
            using (var source = File.OpenRead(path))
            using (var gzip = new GZipStream(File.Create(destination), CompressionLevel.Optimal))
            {
                source.CopyTo(gzip);
            }

            // The source is deleted only after the gzip stream is disposed, so a failure partway
            // keeps the CSV; File.Create overwrites any partial .gz on a retry.
            File.Delete(path);
        }
        catch (Exception exception)
        {
            logger.LogError(exception, "[Recorder][Compress] {Path} could not be compressed", path);
        }
    }

    private static string Day(DateTime at) => at.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// <summary>
    /// Up to four decimals with trailing zeros dropped: 1.5000 gives "1.5", 2.123456 gives
    /// "2.1235".
    /// </summary>
    private static string Price(decimal? value) => value?.ToString(PriceFormat, CultureInfo.InvariantCulture) ?? string.Empty;

    /// <summary>
    /// Two decimals at most: 12.347 gives "12.35", 100 gives "100".
    /// </summary>
    private static string Size(decimal value) => value.ToString(SizeFormat, CultureInfo.InvariantCulture);

    private static string Num(int? value) => value?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;

    private static string Num(long? value) => value?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
}
