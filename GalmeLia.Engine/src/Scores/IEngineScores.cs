namespace GalmeLia.Engine.Scores;

/// <summary>
/// The live scores the engine's workers trade on, by market.
/// </summary>
public interface IEngineScores
{
    /// <summary>Raised for each new score.</summary>
    event Action<EngineScore>? Changed;

    /// <summary>The last score of a market, or null before any.</summary>
    EngineScore? Latest(string marketId);
}
