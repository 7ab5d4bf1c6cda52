using System.Globalization;
using System.Text.Json;
using GalmeLia.Replay.Records;

namespace GalmeLia.Replay.Reading;

/// <summary>Reads the record folder for replay: markets, hourly top-of-book snapshots, live trade
/// rows, and reference trade rows.</summary>
public sealed class RecordFolder
{
    private const string MarketsFile = "markets.jsonl";
    private const string TopStream = "top";
    private const string TradesStream = "trades";
    private const char ByteOrderMark = '\uFEFF';

    public RecordFolder(string path)
    {
        Root = path;
        // A folder holding markets.jsonl, or one named as a day, is replayed alone. Otherwise its
        // yyyy-MM-dd subfolders are the days, and ordinal order on those names is also date order.
        Days = File.Exists(Path.Combine(path, MarketsFile)) || IsDay(Path.GetFileName(path))
            ? [path]
            : [.. Directory.EnumerateDirectories(path).Where(d => IsDay(Path.GetFileName(d))).Order(StringComparer.Ordinal)];
    }

    public string Root { get; }

    /// <summary>Recorded days, ordered oldest first.</summary>
    public IReadOnlyList<string> Days { get; }

    /// <summary>Recorded markets, the latest description of each market kept, ordered by start.</summary>
    public IReadOnlyList<RecordedMarket> Markets()
    {
        var byMarket = new Dictionary<string, RecordedMarket>(StringComparer.Ordinal);
        foreach (var day in Days)
        {
            var file = Path.Combine(day, MarketsFile);
            if (!File.Exists(file))
            {
                continue;
            }

            foreach (var line in File.ReadLines(file))
            {
                // A leading byte order mark would make the line fail to parse as JSON.
                var text = line.TrimStart(ByteOrderMark);
                if (string.IsNullOrWhiteSpace(text))
                {
                    continue;
                }

                if (JsonSerializer.Deserialize(text, RecordJsonContext.Default.RecordedMarket) is { } market)
                {
                    // Days run oldest first, so a market described again on a later day replaces
                    // its earlier description.
                    byMarket[market.Market] = market;
                }
            }
        }

        return [.. byMarket.Values.OrderBy(m => m.Start)];
    }

    /// <summary>Top-of-book snapshots received in [from, to), oldest first.</summary>
    public IEnumerable<TopRow> Top(DateTimeOffset from, DateTimeOffset to)
    {
        foreach (var fields in Lines(TopStream, from, to))
        {
            if (ParseTop(fields) is { } row && InRange(row.Recv, from, to))
            {
                yield return row;
            }
        }
    }

    /// <summary>Live trade rows received in [from, to), oldest first.</summary>
    public IEnumerable<TradeRow> Trades(DateTimeOffset from, DateTimeOffset to)
    {
        foreach (var fields in Lines(TradesStream, from, to))
        {
            if (ParseTrade(fields) is { } row && InRange(row.Recv, from, to))
            {
                yield return row;
            }
        }
    }

    /// <summary>Reference trade rows in [from, to), from the per-runner reference CSVs, oldest
    /// first. They fill the gaps between live trade rows.</summary>
    public IEnumerable<TradeRow> ReferenceTrades(DateTimeOffset from, DateTimeOffset to)
    {
        // Floors from to its UTC hour. From 10:37 and to 12:15 read the hours 10, 11, 12 and 13,
        // and InRange then drops rows outside the window.
        var hour = new DateTimeOffset(from.UtcDateTime.Date.AddHours(from.UtcDateTime.Hour), TimeSpan.Zero);
        var last = to.AddHours(1);
        while (hour < last)
        {
            foreach (var (stock, runner, file) in ReferenceFiles(hour))
            {
                // Rows come hour by hour and, within an hour, file by file, not merged across
                // runners.
                foreach (var fields in Lines(file))
                {
                    if (ParseReference(fields, stock, runner) is { } row && InRange(row.Recv, from, to))
                    {
                        yield return row;
                    }
                }
            }

            hour = hour.AddHours(1);
        }
    }

    /// <summary>The reference trade files for one hour of the day, as (stock, runner, path).</summary>
    private IEnumerable<(string Stock, string Runner, string Path)> ReferenceFiles(DateTimeOffset hour)
    {
        var suffix = "-" + hour.UtcDateTime.ToString("HH", CultureInfo.InvariantCulture) + ".csv";
        var day = hour.UtcDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        foreach (var dir in Days.Where(d => Path.GetFileName(d) == day || !IsDay(Path.GetFileName(d))))
        {
            // The trailing * matches both .csv and .csv.gz names. The set lets a plain file be
            // checked for a .gz twin.
            var names = Directory.EnumerateFiles(dir, TradesStream + "-*" + suffix + "*").Select(Path.GetFileName).OfType<string>().ToHashSet(StringComparer.Ordinal);
            foreach (var name in names)
            {
                var plain = name.EndsWith(".gz", StringComparison.Ordinal) ? name[..^3] : name;
                // As in HourFile, a .gz hour file wins over its plain twin.
                if (!plain.EndsWith(suffix, StringComparison.Ordinal) || (plain == name && names.Contains(name + ".gz")))
                {
                    continue;                                   // another hour, or the plain twin of a .gz
                }

                // The text between "trades-" and "-HH.csv", split at its first dash. For example
                // "a-b-c" gives venue "a" and runner "b-c".
                var key = plain[(TradesStream.Length + 1)..^suffix.Length];
                var dash = key.IndexOf('-');
                // A key with no dash, or with a dash at either end, has no venue or no runner.
                if (dash <= 0 || dash == key.Length - 1)
                {
                    continue;                                   // a trade file of another kind
                }

                var venue = key[..dash];
                var runner = key[(dash + 1)..];
                // A venue that names a stock type, in any case, is stored by the enum's own name.
                // Otherwise it is kept as written.
                var stock = Enum.TryParse<GalmeLia.Stock.StockType>(venue, ignoreCase: true, out var parsed)
                    ? parsed.ToString()
                    : venue;
                yield return (stock, runner, Path.Combine(dir, name));
            }
        }
    }

    /// <summary>The data lines of one stream, hour by hour from the hour of from up to the hour
    /// after to, across the recorded days.</summary>
    private IEnumerable<string[]> Lines(string stream, DateTimeOffset from, DateTimeOffset to)
    {
        // Same hour walk as ReferenceTrades: from the hour of from through the first hour at or
        // after to.
        var hour = new DateTimeOffset(from.UtcDateTime.Date.AddHours(from.UtcDateTime.Hour), TimeSpan.Zero);
        var last = to.AddHours(1);
        while (hour < last)
        {
            if (HourFile(stream, hour) is { } file)
            {
                foreach (var fields in Lines(file))
                {
                    yield return fields;
                }
            }

            hour = hour.AddHours(1);
        }
    }

    /// <summary>
    /// Half-open window: a row received exactly at to is left out.
    /// </summary>
    private static bool InRange(long recv, DateTimeOffset from, DateTimeOffset to) =>
        recv >= RecordTime.Micros(from) && recv < RecordTime.Micros(to);

    /// <summary>The compressed hour file, else the .csv one, in the day folders of that UTC day or
    /// in a folder not named as a day.</summary>
    private string? HourFile(string stream, DateTimeOffset hour)
    {
        var name = stream + "-" + hour.UtcDateTime.ToString("HH", CultureInfo.InvariantCulture) + ".csv";
        var day = hour.UtcDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        foreach (var dir in Days.Where(d => Path.GetFileName(d) == day || !IsDay(Path.GetFileName(d))))
        {
            // The first day folder with either file wins, and within it the .gz file.
            var compressed = Path.Combine(dir, name + ".gz");
            if (File.Exists(compressed))
            {
                return compressed;
            }

            var plain = Path.Combine(dir, name);
            if (File.Exists(plain))
            {
                return plain;
            }
        }

        return null;
    }

    /// <summary>A gzipped hour file as written by the recorder, else its plain .csv.</summary>
    internal static IEnumerable<string[]> Lines(string file)
    {
        // ReadWrite sharing lets a file the recorder still holds open for writing be read.
        using var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        using Stream input = file.EndsWith(".gz", StringComparison.OrdinalIgnoreCase)
            ? new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress)
            : stream;
        using var reader = new StreamReader(input);
        // The first line of every file is taken as the header, even when it is empty.
        var first = true;
        while (ReadLine(reader) is { } line)
        {
            if (first)
            {
                first = false;
                continue;                    // the column header
            }

            if (line.Length > 0)
            {
                // A plain comma split with no quoting, so no field may contain a comma.
                yield return line.Split(',');
            }
        }
    }

    private static string? ReadLine(StreamReader reader)
    {
        try
        {
            return reader.ReadLine();
        }
        catch (InvalidDataException)          // a truncated gzip tail — the rest of the hour is missing
        {
            // Ends this file quietly. Rows read before the damage are kept, and later hours still
            // load.
            return null;
        }
    }

    /// <summary>recv,venue,stock,market,runner, then bid price, bid size, ask price, ask size.</summary>
    private static TopRow? ParseTop(string[] f) =>
        f.Length < 9 || Long(f[0]) is not { } recv ? null : new TopRow(
            recv, Long(f[1]),
            f[2], f[3], f[4],
            Dec(f[5]), Dec(f[6]) ?? 0, Dec(f[7]), Dec(f[8]) ?? 0);

    /// <summary>recv,venue,stock,market,runner,side,price,size — the recorder's column order.</summary>
    private static TradeRow? ParseTrade(string[] f) =>
        f.Length < 8 || Long(f[0]) is not { } recv || Dec(f[6]) is not { } price ? null : new TradeRow(
            recv,
            Long(f[1]),
            f[2], f[3], f[4],
            f[5] == "back",
            price,
            Dec(f[7]) ?? 0);

    /// <summary>recv_us,traded_us,side,price,volume — side 'b' is a back; the size is price times
    /// volume.</summary>
    private static TradeRow? ParseReference(string[] f, string stock, string runner) =>
        f.Length < 5 || Long(f[0]) is not { } recv || Dec(f[3]) is not { } price || Dec(f[4]) is not { } size
            ? null : new TradeRow(recv, Long(f[1]) * 1000L, stock, runner, runner, f[2] == "b", price, price * size);

    /// <summary>
    /// Invariant culture keeps parsing the same whatever the machine's locale.
    /// </summary>
    private static long? Long(string s) => long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : null;

    /// <summary>
    /// Float style accepts a "." decimal point and an exponent, but not thousands separators.
    /// </summary>
    private static decimal? Dec(string s) => decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : null;

    internal static bool IsDay(string? name) => DateTime.TryParseExact(name, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _);

}
