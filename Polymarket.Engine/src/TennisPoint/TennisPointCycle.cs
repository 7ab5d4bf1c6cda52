using GalmeLia.Engine.Scores;
using GalmeLia.Engine.Executors;

namespace Polymarket.Engine.TennisPoint;

/// <summary>One point, backed then laid: the score that armed it, both orders, what closed.</summary>
public sealed class TennisPointCycle
{
    /// <summary>The score revision the point was entered on.</summary>
    public required long Version { get; init; }

    /// <summary>The score the point was entered on.</summary>
    public required EngineScore Score { get; init; }

    /// <summary>The back placed on entry.</summary>
    public required EngineExecutor Entry { get; init; }

    /// <summary>The lay the stake is closed at.</summary>
    public required decimal TargetPrice { get; init; }

    /// <summary>The lay itself, placed once the back is matched.</summary>
    public EngineExecutor? Target { get; set; }

    /// <summary>Whether the point has ended and the position is being closed.</summary>
    public bool PointEnded { get; set; }

    /// <summary>Stake already closed on this point.</summary>
    public decimal ClosedSize { get; set; }

    /// <summary>Value they brought.</summary>
    public decimal ClosedValue { get; set; }
}
