namespace GalmeLia.Engine.Prices;

/// <summary>One live book level consumed by price ownership.</summary>
public readonly record struct EngineBookLevel(decimal Price, decimal Size)
{
    /// <summary>
    /// A zero or negative price marks the level as empty, whatever its size.
    /// </summary>
    public bool IsEmpty => Price <= 0m;
}
