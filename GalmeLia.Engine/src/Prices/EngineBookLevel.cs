/*
 * Holds one order-book price and size; a non-positive price means the level is empty.
 */
namespace GalmeLia.Engine.Prices;

public readonly record struct EngineBookLevel(decimal Price, decimal Size)
{
    public bool IsEmpty => Price <= decimal.Zero;
}
