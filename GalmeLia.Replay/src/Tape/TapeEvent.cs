namespace GalmeLia.Replay.Tape;

/// <summary>
/// One step of a replayed market hour, stamped in microseconds since the Unix epoch, so merging two
/// streams is a numeric sort. Either a top-of-book quote or a traded amount.
/// </summary>
public abstract record TapeEvent(long Micros, string RunnerId);
