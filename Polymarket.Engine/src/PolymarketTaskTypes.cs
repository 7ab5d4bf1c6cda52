using GalmeLia.Engine.Tasks;

namespace Polymarket.Engine;

/// <summary>Task types this plugin adds.</summary>
public static class PolymarketTaskTypes
{
    /// <summary>Point by point tennis trading.</summary>
    public const EngineTaskType TennisPoint = EngineTaskType.PolymarketTennisPoint;
}
