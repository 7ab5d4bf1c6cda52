namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Which task a stored row restores into. Stored as its number, so values never move; plugins add
/// their own from 300 up (Polymarket's tennis point is 304).
/// </summary>
public enum EngineTaskType
{
    Unknown = 0,
    Limit = 1,
    PolymarketTennisPoint = 304,
}
