namespace GalmeLia.Replay.Tape;

/// <summary>
/// One sample of the asset's own price, as a reference feed reported it.
/// </summary>
public sealed record TapeReference(long Micros, string Stock, string Instrument, double Price);
