namespace GalmeLia.Replay.Tape;

/// <summary>
/// A top-of-book quote landing at <see cref="TapeEvent.Micros"/> - one <c>top-HH.csv</c> row.
/// </summary>
public sealed record TapeBook(
    long Micros,
    string RunnerId,
    decimal? Back,
    decimal BackSize,
    decimal? Lay,
    decimal LaySize) : TapeEvent(Micros, RunnerId);
