namespace GalmeLia.Replay.Tape;

using GalmeLia.Replay.Reading;
using GalmeLia.Replay.Records;

/// <summary>
/// One collected market's hour, prepared: its <see cref="Market"/> row plus the ordered
/// <see cref="TapeEvent">events</see> of both recorded streams inside the window, and the reference trades
/// of other stocks. A trade row counts as this market's own print only when its <c>stock</c> is
/// <see cref="MarketStock"/> and its <c>market</c> field matches. Built by <see cref="Read"/>.
/// </summary>
public sealed class HourTape(
    RecordedMarket market,
    IReadOnlyList<TapeEvent> events,
    IReadOnlyList<TapeReference> references = null)
{
    /// <summary>The <see cref="RecordedMarket.Stock"/> a trade row whose <c>market</c> is this very id comes from - the market's own print stream, everything else a reference.</summary>
    public const string MarketStock = "Polymarket";

    /// <summary>How far back of the window's start reference <see cref="References"/> are read.</summary>
    public static readonly TimeSpan ReferenceHistory = TimeSpan.FromHours(1);

    public RecordedMarket Market { get; } = market;

    public IReadOnlyList<TapeEvent> Events { get; } = events;

    /// <summary>The non-Polymarket trade rows inside or shortly before the window, ordered by <see cref="TapeReference.Micros"/>.</summary>
    public IReadOnlyList<TapeReference> References { get; } = references ?? [];

    public long StartMicros => RecordTime.Micros(Market.Start);

    public long EndMicros => RecordTime.Micros(Market.End);

    /// <summary>
    /// Reads <paramref name="market"/>'s hour from <paramref name="folder"/>: the top quotes of this market
    /// inside the window, and the trade rows from <see cref="ReferenceHistory"/> before the window's start
    /// up to its end with a positive price. Rows whose <c>stock</c> is <see cref="MarketStock"/> become
    /// prints when they belong to this market and land at or after its start; every other stock's row,
    /// and every positive reference trade, becomes a <see cref="References">reference</see>. Runner names
    /// are mapped over the market's <see cref="RecordedMarket.Runners">declared</see> list; an unrecognised
    /// name keeps its own.
    /// </summary>
    public static HourTape Read(RecordFolder folder, RecordedMarket market)
    {
        var marketStart = RecordTime.Micros(market.Start);
        var events = new List<TapeEvent>();
        var references = new List<TapeReference>();
        // Each id maps to itself, so repeated names across rows share one string instance;
        // duplicate runner ids make ToDictionary throw.
        var names = market.Runners.ToDictionary(runner => runner.Id, runner => runner.Id, StringComparer.Ordinal);
        foreach (var row in folder.Top(market.Start, market.End))
        {
            if (row.Market == market.Market)
            {
                events.Add(new TapeBook(row.Recv, Name(names, row.Runner), row.Back, row.BackSize, row.Lay, row.LaySize));
            }
        }

        // Trades are read from ReferenceHistory before the start so references carry context; own
        // prints before the start are dropped below.
        foreach (var row in folder.Trades(market.Start - ReferenceHistory, market.End))
        {
            // Non-positive prices are discarded for prints and references alike.
            if (row.Price <= 0)
            {
                continue;
            }

            // Every non-Polymarket row is a reference, whatever market it belongs to.
            if (row.Stock != MarketStock)
            {
                references.Add(new TapeReference(row.Recv, Name(names, row.Stock), Name(names, row.Market), (double)row.Price));
            }
            else if (row.Market == market.Market && row.Recv >= marketStart)
            {
                events.Add(new TapePrint(row.Recv, Name(names, row.Runner), row.Price, row.Size));
            }
        }

        foreach (var row in folder.ReferenceTrades(market.Start - ReferenceHistory, market.End))
        {
            if (row.Price > 0)
            {
                references.Add(new TapeReference(row.Recv, Name(names, row.Stock), Name(names, row.Market), (double)row.Price));
            }
        }

        // OrderBy is stable, so at an equal Micros quotes stay ahead of prints, and trade-file
        // references ahead of ReferenceTrades rows.
        return new HourTape(
            market,
            new Bounded<TapeEvent>([.. events.OrderBy(e => e.Micros)]),
            new Bounded<TapeReference>([.. references.OrderBy(r => r.Micros)]));
    }

    /// <summary>
    /// Unknown names are added as they are met, so later rows reuse the same instance.
    /// </summary>
    private static string Name(Dictionary<string, string> names, string name) =>
        names.TryGetValue(name, out var mapped) ? mapped : names[name] = name;
}
