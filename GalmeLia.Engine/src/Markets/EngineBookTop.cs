namespace GalmeLia.Engine.Markets;

/// <summary>
/// Best back and lay on the main line, with market context.
/// </summary>
internal readonly record struct EngineBookTop(decimal BackPrice, decimal BackSize, decimal LayPrice, decimal LaySize, bool InPlay, int State);
