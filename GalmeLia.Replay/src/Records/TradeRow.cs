namespace GalmeLia.Replay.Records;

/// <summary>A replay feed row, uniform across the live trade rows and the reference CSVs.
/// <see cref="Runner"/> is the event's runner label, <see cref="Market"/> the record market name
/// for the bot's ladders, and <see cref="Venue"/> the row's own venue id where known.</summary>
public readonly record struct TradeRow(
    long Recv,
    long? Venue,
    string Stock,
    string Market,
    string Runner,
    bool IsBack,
    decimal Price,
    decimal Size);
