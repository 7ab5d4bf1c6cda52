namespace GalmeLia.Replay.Tape;

/// <summary>
/// A last trade price: a trade that printed at <see cref="Price"/> for
/// <see cref="Size"/>.
/// </summary>
public sealed record TapePrint(long Micros, string RunnerId, decimal Price, decimal Size)
  : TapeEvent(Micros, RunnerId);
