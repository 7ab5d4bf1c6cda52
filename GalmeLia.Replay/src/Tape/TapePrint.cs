namespace GalmeLia.Replay.Tape;

/// <summary>
/// A traded amount on this market's own Polymarket instrument landing at <see cref="TapeEvent.Micros"/> -
/// a <c>trades-HH.csv</c> row whose <c>stock</c> is <c>Polymarket</c> and whose market id is this tape's own.
/// </summary>
public sealed record TapePrint(long Micros, string RunnerId, decimal Price, decimal Size) : TapeEvent(Micros, RunnerId);
