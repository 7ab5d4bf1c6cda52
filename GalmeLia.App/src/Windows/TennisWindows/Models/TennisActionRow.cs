/*
 * Turns one engine action into display-ready values for the tennis actions grid. The init-only
 * fields hold the raw time, kind, quote, position and order values, and every other property works
 * them out again on each read as strings, lamp flags, Lucide glyphs or brushes. The section number
 * comes from dividing the kind by 100, and it drives the six lamps and whether the score and order
 * icons show. Most numeric columns share one formatter that prints a dash for null, zero or
 * negative values.
 */
using Avalonia.Media;
using Lucide.Avalonia;
using GalmeLia.Engine.Actions;

namespace GalmeLia.App.Windows.TennisWindows.Models;

/// <summary>
/// one row of the tennis actions grid — the view flattens each EngineActionType
/// into columns: engine task / score / market / position / executor / order,
/// with a lamp per section and blanks where the kind carries no value
/// </summary>
public sealed class TennisActionRow
{
    // EngineActionType ranges:
    // 100s engine task, 200s score, 300s market, 400s position, 500s executor, 600s order.
    private const int TaskSection = 1;
    private const int ScoreSection = 2;
    private const int MarketSection = 3;
    private const int PositionSection = 4;
    private const int ExecutorSection = 5;
    private const int OrderSection = 6;

    /// <summary>
    /// Unix epoch milliseconds, converted by TimeText.
    /// </summary>
    public required long Time { get; init; }

    public required EngineActionType Kind { get; init; }

    // quote (market section)
    public decimal? Back { get; init; }
    public decimal? Lay { get; init; }
    /// <summary>
    /// Unlike Back and Lay, a zero spread still prints as "0"; only null shows a dash.
    /// </summary>
    public int? Spread { get; init; }

    // position (position section)
    public decimal PositionBack { get; init; }
    /// <summary>
    /// Zero here means no position on that side, so PositionText shows a dash when both sides are
    /// zero or negative.
    /// </summary>
    public decimal PositionLay { get; init; }
    /// <summary>
    /// The sign drives CloseUp and CloseDown; null leaves both false, because a lifted comparison
    /// with null is false.
    /// </summary>
    public decimal? CloseNow { get; init; }

    // executor / order (kind-specific)
    public bool? IsBack { get; init; }
    /// <summary>
    /// Three states: true for back, false for lay, and null for a side-less kind, which blanks
    /// SideLetter and clears both IsBackSide and IsLaySide.
    /// </summary>
    public decimal? Price { get; init; }
    public decimal? Size { get; init; }
    public decimal? Matched { get; init; }
    public decimal? Average { get; init; }

    public string Score { get; init; } = string.Empty;

    /// <summary>
    /// Only "LIVE" and "SUSP" set IsLive or IsSuspended; any other text sets neither.
    /// </summary>
    public string Market { get; init; } = string.Empty;

    public string Order { get; init; } = string.Empty;

    public string Bet { get; init; } = string.Empty;

    /// <summary>
    /// Defaults to empty so Tip can read its Length without a null check.
    /// </summary>
    public string Note { get; init; } = string.Empty;

    // section ranges straight off EngineActionType (100s task, 200s score, ...)
    private int Section => (int)Kind / 100;
    /// <summary>
    /// At most one lamp is true: a kind of 312 gives 312 / 100 = 3 and lights only MarketLamp,
    /// while a kind outside 100–699 lights none.
    /// </summary>
    public bool TaskLamp => Section == TaskSection;
    public bool ScoreLamp => Section == ScoreSection;
    public bool MarketLamp => Section == MarketSection;
    public bool PositionLamp => Section == PositionSection;
    public bool ExecutorLamp => Section == ExecutorSection;
    public bool OrderLamp => Section == OrderSection;

    /// <summary>
    /// Shows the kind name alone, or appends " · " and the note when Note is non-empty.
    /// </summary>
    public string Tip => $"{Kind}{(Note.Length > 0 ? " · " + Note : string.Empty)}";

    public string TimeText
    {
        get
        {
            // Shown in the machine's local time zone; invariant culture keeps the 24-hour text
            // with milliseconds the same everywhere.
            var local = DateTimeOffset.FromUnixTimeMilliseconds(Time).ToLocalTime();
            return local.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Every score-section row gets an icon; kinds with no specific glyph fall back to Activity.
    /// </summary>
    public bool HasScoreIcon => ScoreLamp;

    /// <summary>Lucide glyph of the score column, by score action kind</summary>
    public LucideIconKind ScoreIcon => Kind switch
    {
        EngineActionType.ScoringPoint => LucideIconKind.Crown,
        EngineActionType.GameRollover => LucideIconKind.CircleDot,
        EngineActionType.PointLost => LucideIconKind.ThumbsDown,
        EngineActionType.ScoringDead => LucideIconKind.Equal,
        _ => LucideIconKind.Activity,
    };

    /// <summary>
    /// Only PointLost uses the bad colour.
    /// </summary>
    public IBrush ScoreBrush => Kind == EngineActionType.PointLost ? Bad : Plain;

    public bool HasOrderIcon => OrderLamp;

    /// <summary>Lucide glyph of the order column — send, replication, replace,
    /// acknowledge, cancel / void, fills, tick reset and stop; a neutral glyph
    /// otherwise.</summary>
    public LucideIconKind OrderIcon => Kind switch
    {
        EngineActionType.OrderSent => LucideIconKind.Zap,
        EngineActionType.ReplicationSent => LucideIconKind.Undo2,
        EngineActionType.Replacing or EngineActionType.SendReplace => LucideIconKind.RefreshCw,
        EngineActionType.OrderAcknowledged => LucideIconKind.Check,
        EngineActionType.Cancelling or EngineActionType.Void
            or EngineActionType.Clearing => LucideIconKind.Ban,
        EngineActionType.Filling => LucideIconKind.CircleDashed,
        EngineActionType.FinalFilled => LucideIconKind.CircleCheck,
        EngineActionType.ReplacePriceTickReset => LucideIconKind.Undo2,
        EngineActionType.StopReplacing => LucideIconKind.Hand,
        _ => LucideIconKind.Clock,
    };

    /// <summary>
    /// Clearing shares the Ban glyph with Cancelling and Void but falls through to Muted here, as
    /// do tick reset and stop.
    /// </summary>
    public IBrush OrderBrush => Kind switch
    {
        EngineActionType.OrderSent or EngineActionType.Replacing or EngineActionType.SendReplace
            or EngineActionType.ReplicationSent => Send,
        EngineActionType.OrderAcknowledged or EngineActionType.WaitingToAck
            or EngineActionType.RegularUpdate => Ack,
        EngineActionType.Filling or EngineActionType.FinalFilled => Fill,
        EngineActionType.Cancelling or EngineActionType.Void => Bad,
        _ => Muted,
    };

    /// <summary>
    /// Static, so all rows share one brush per colour instead of allocating one on each read.
    /// </summary>
    private static readonly IBrush Send = new SolidColorBrush(Color.Parse("#f59e0b"));
    private static readonly IBrush Ack = new SolidColorBrush(Color.Parse("#1e88e5"));
    private static readonly IBrush Fill = new SolidColorBrush(Color.Parse("#3fb950"));
    private static readonly IBrush Muted = new SolidColorBrush(Color.Parse("#8b8b8b"));
    private static readonly IBrush Bad = new SolidColorBrush(Color.Parse("#f85149"));
    private static readonly IBrush Plain = new SolidColorBrush(Color.Parse("#e6e6e6"));

    public bool IsLive => Market == "LIVE";
    public bool IsSuspended => Market == "SUSP";
    public bool IsBackSide => IsBack == true;
    public bool IsLaySide => IsBack == false;

    /// <summary>“B” / “L” side tag; blank for a side-less kind</summary>
    public string SideLetter => IsBack is null ? string.Empty : IsBack.Value ? "B" : "L";

    public string BackText => Text(Back);
    public string LayText => Text(Lay);
    public string SpreadText => Spread?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "—";

    /// <summary>
    /// Each side appears only when positive, and Trim drops the spare space: back 2 with lay 0
    /// gives "B 2", and back 2 with lay 1.25 gives "B 2 L 1.25".
    /// </summary>
    public string PositionText => PositionBack > 0m || PositionLay > 0m
        ? $"{(PositionBack > 0m ? "B " + PositionBack.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : string.Empty)} {(PositionLay > 0m ? "L " + PositionLay.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : string.Empty)}".Trim()
        : "—";

    /// <summary>
    /// The format string sets the sign per case: 1.5 gives "+1.50", -0.25 gives "-0.25", and zero
    /// gives "0.00".
    /// </summary>
    public string CloseText => CloseNow?.ToString("+0.00;-0.00;0.00", System.Globalization.CultureInfo.InvariantCulture) ?? "—";
    public bool CloseUp => CloseNow > 0m;
    public bool CloseDown => CloseNow < 0m;

    public string PriceText => Text(Price);
    public string SizeText => Text(Size);
    public string MatchedText => Text(Matched);
    public string AverageText => Text(Average);

    /// <summary>
    /// Only values above zero print, with two decimals (3 gives "3.00"); null, zero and negatives
    /// all show a dash, so a zero matched amount reads as a dash.
    /// </summary>
    private static string Text(decimal? value) => value is > 0m and var v ? v.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : "—";
}
