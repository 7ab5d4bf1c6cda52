/*
 * Bundles the clock, shared activity counter and market manager used across the engine; every time
 * reading goes through Clock, so a substitute TimeProvider changes them all.
 */
using GalmeLia.Engine.Scores;
using GalmeLia.Stock.Markets;

namespace GalmeLia.Engine.Runtime;

public sealed record EngineRuntime(
    TimeProvider Clock,
    EngineActivity Activity,
    StockMarketManager Markets
)
{
    public static EngineRuntime CreateSystem(StockMarketManager markets) =>
        new(TimeProvider.System, new EngineActivity(), markets);

    /// <summary>
    /// Stays null unless set in an initializer.
    /// </summary>
    public IEngineScores Scores { get; init; } = null!;

    public DateTimeOffset Now => Clock.GetUtcNow();
    public DateTime UtcNow => Clock.GetUtcNow().UtcDateTime;
    public long NowMilliseconds => Clock.GetUtcNow().ToUnixTimeMilliseconds();
}
