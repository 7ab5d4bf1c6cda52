namespace SyvoBex.Stock.Discovery;

/// <summary>
/// Sport identity and display name for browsing.
/// </summary>
public sealed record BetDexSport(string Id, string Name);
