using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using GalmeLia.Replay.Records;

namespace GalmeLia.Replay.Reading;

/// <summary>
/// <para>
/// The shape of a tennis recording. Every other connector's folder is one
/// stream broken out by market - <c>books/&lt;id&gt;.csv</c> - but the
/// probability grid's top of book is a single consolidated series across the
/// whole grid and so belongs to no market. The recorder writes all of them as
/// one clock-hour file per stream:
/// </para>
/// <para>
/// <c>markets.jsonl</c> - what was listed, appended to.<br />
/// <c>top-HH.csv</c> - the top of book of every runner of every market, on one
/// comparable basis.<br />
/// <c>trades-HH.csv</c> - the grid's own tape, every market together.<br />
/// <c>score-HH.csv</c> - the score feed. No market: it describes the match, so
/// a live session of one match serves every one of this folder's books.
/// </para>
/// <para>
/// Finding which files touch a span is arithmetic - the hours the window
/// overlaps - rather than a scan of what happens to be on disk.
/// </para>
/// <para>
/// The hour files live in per-day folders. A folder whose name is not a date
/// yields no hour files and so no rows.
/// </para>
/// </summary>
public sealed class TennisFolder
{
    /// <summary>
    /// The markets file. A file and not an hourly stream: a market is worth
    /// knowing about in any hour of its life, so each hour's file would either
    /// repeat it or leave an hour knowing less about an id than it could.
    /// </summary>
    private const string MarketsFile = "markets.jsonl";

    private const string TopStream = "top";
    private const string TradesStream = "trades";
    private const string ScoreStream = "score";
    private const string BackSide = "b";
    private const char ByteOrderMark = '\uFEFF';

    public TennisFolder(string path)
    {
        Root = path;

        // A path named as a day is read as that one day. Otherwise its day-named subfolders are
        // the days, and anything else inside is ignored.
        if (RecordFolder.IsDay(Path.GetFileName(path)))
        {
            Days = [path];
        }
        else
        {
            var listed = new List<string>();
            // Names are sorted ordinally. Hour files are only looked for in folders named
            // yyyy-MM-dd, and for those names ordinal order is date order.
            listed.AddRange(Directory.EnumerateDirectories(path)
                .Where(d => RecordFolder.IsDay(Path.GetFileName(d)))
                .Order(StringComparer.Ordinal));

            Days = listed;
        }
    }

    public string Root { get; }

    /// <summary>
    /// The days the folder holds, oldest first.
    /// </summary>
    public IReadOnlyList<string> Days { get; }

    /// <summary>
    /// Whether a folder is a tennis recording: it lists a market with a key.
    /// </summary>
    public static bool IsTennis(string path)
    {
        var folder = new TennisFolder(path);

        // Stops at the first market with a key, whatever the later lines hold.
        foreach (var market in folder.Markets())
        {
            if (market.Key is { Length: > 0 })
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Every market the folder lists, oldest-started first - across every day.
    /// </summary>
    /// <remarks>
    /// A market may be listed more than once, so the listing is merged by key,
    /// and the earlier start is kept where a later line carries a later one.
    /// A line that does not parse is skipped rather than failing the load.
    /// </remarks>
    public IReadOnlyList<RecordedMarket> Markets()
    {
        var byKey = new Dictionary<string, RecordedMarket>(StringComparer.Ordinal);

        foreach (var day in Days)
        {
            var path = Path.Combine(day, MarketsFile);

            if (!File.Exists(path))
            {
                continue;
            }

            foreach (var line in File.ReadLines(path))
            {
                // A byte order mark at the head of a line would fail the JSON parse.
                var text = line.TrimStart(ByteOrderMark);

                if (string.IsNullOrWhiteSpace(text))
                {
                    continue;
                }

                RecordedMarket? market;

                try
                {
                    market = JsonSerializer.Deserialize(text, RecordJsonContext.Default.RecordedMarket);
                }
                catch (JsonException)
                {
                    continue;
                }

                // A line that deserialises to null or has no key cannot be merged, so it is
                // dropped.
                if (market?.Key is not { Length: > 0 } key)
                {
                    continue;
                }

                // One entry kept per key, carrying the earliest start seen.
                if (byKey.TryGetValue(key, out var held)
                    && held.StartMs > 0 && held.StartMs < market.StartMs)
                {
                    // A held start of zero counts as unknown, so the later line's start replaces
                    // it. Every other field always comes from the latest line.
                    market = market with { Start = held.Start, StartMs = held.StartMs };
                }

                byKey[key] = market;
            }
        }

        var listed = new List<RecordedMarket>();
        // A market whose start is zero sorts ahead of any with a positive start.
        listed.AddRange(byKey.Values.OrderBy(m => m.StartMs));
        return listed;
    }

    /// <summary>
    /// Every top-of-book change of one book's runners, oldest first - across
    /// the clock hours of every day the span covers.
    /// </summary>
    public IEnumerable<TennisTopRow> Top(string key, long fromMs, long toMs)
    {
        foreach (var f in Lines(TopStream, fromMs, toMs))
        {
            // A row needs seven fields and this book's key in field 2. If a field from 4 or 6 is
            // unreadable it becomes zero, while an unreadable field from 3 or 5 stays null.
            if (f.Length < 7 || f[2] != key)
            {
                continue;
            }

            // The window is half-open: a row stamped at the start is kept and one stamped at the
            // end is not. A row with an unreadable timestamp is dropped.
            if (Long(f[0]) is not { } micros || micros < fromMs || micros >= toMs)
            {
                continue;
            }

            yield return new TennisTopRow(micros, Long(f[1]), key, Dec(f[3]), Dec(f[4]) ?? 0, Dec(f[5]), Dec(f[6]) ?? 0);
        }
    }

    /// <summary>
    /// Every recorded trade of one book, oldest first - across the clock
    /// hours of every day the span covers.
    /// </summary>
    public IEnumerable<TennisTradeRow> Trades(string key, long fromMs, long toMs)
    {
        foreach (var f in Lines(TradesStream, fromMs, toMs))
        {
            if (f.Length < 6 || f[2] != key)
            {
                continue;
            }

            if (Long(f[0]) is not { } micros || micros < fromMs || micros >= toMs)
            {
                continue;
            }

            // A trade with no readable price is dropped. An unreadable size becomes zero.
            if (Dec(f[4]) is not { } price)
            {
                continue;
            }

            // Only the exact field "b" counts as a back; any other value is taken as not back.
            yield return new TennisTradeRow(micros, Long(f[1]), key, f[3] == BackSide, price, Dec(f[5]) ?? 0);
        }
    }

    /// <summary>
    /// Every recorded score line, oldest first - across the clock hours of
    /// every day the span covers.
    /// </summary>
    public IEnumerable<TennisScoreRow> Scores(string key, long fromMs, long toMs)
    {
        foreach (var f in Lines(ScoreStream, fromMs, toMs))
        {
            // Score rows carry the key in field 1, not field 2. Unreadable counts in fields 3 to 7
            // come through as null.
            if (f.Length < 11 || f[1] != key)
            {
                continue;
            }

            if (Long(f[0]) is not { } micros || micros < fromMs || micros >= toMs)
            {
                continue;
            }

            yield return new TennisScoreRow(micros, key, f[2],
                Int(f[3]), Int(f[4]), Int(f[5]), Int(f[6]), Int(f[7]), f[8], f[9], f[10]);
        }
    }

    /// <summary>
    /// Every line of one stream's files the span overlaps, as split fields.
    /// </summary>
    private IEnumerable<string[]> Lines(string stream, long fromMs, long toMs)
    {
        var from = DateTimeOffset.FromUnixTimeMilliseconds(fromMs).UtcDateTime;
        // Truncated to the hour holding the window's start. Hours are then stepped through up to
        // and including the hour holding the end. Example: 10:30 to 12:00 reads hours 10, 11 and
        // 12.
        var hour = new DateTime(from.Year, from.Month, from.Day, from.Hour, 0, 0, DateTimeKind.Utc);
        var to = DateTimeOffset.FromUnixTimeMilliseconds(toMs).UtcDateTime;

        while (hour <= to)
        {
            var path = HourFile(stream, hour);

            // An hour with no file is skipped, so a gap in the recording only yields fewer rows.
            if (path is not null)
            {
                foreach (var fields in RecordFolder.Lines(path))
                {
                    yield return fields;
                }
            }

            hour = hour.AddHours(1);
        }
    }

    /// <summary>
    /// One stream's file for an hour rather than for a day: the hour in the
    /// file's name, the day in the folder around it.
    /// </summary>
    private string? HourFile(string stream, DateTime hour)
    {
        var name = stream + "-" + hour.ToString("HH", CultureInfo.InvariantCulture) + ".csv";
        var day = hour.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        foreach (var folder in Days)
        {
            if (Path.GetFileName(folder) != day)
            {
                continue;
            }

            // Where both files exist, the compressed one is read and the plain one is ignored.
            var compressed = Path.Combine(folder, name + ".gz");

            if (File.Exists(compressed))
            {
                return compressed;
            }

            var plain = Path.Combine(folder, name);
            if (File.Exists(plain))
            {
                return plain;
            }
        }

        return null;
    }

    /// <summary>
    /// Invariant culture, so "1.5" parses the same whatever the machine's locale. Float allows a
    /// sign, a decimal point and an exponent, but no thousands separators.
    /// </summary>
    private static long? Long(string s) =>
        long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : null;

    private static int? Int(string s) =>
        int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : null;

    private static decimal? Dec(string s) =>
        decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : null;
}
