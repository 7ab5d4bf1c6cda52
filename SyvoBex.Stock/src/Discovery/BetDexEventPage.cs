/*
 * Carries leagues and events together as two read-only lists.
 */
namespace SyvoBex.Stock.Discovery;

public sealed record BetDexEventPage(IReadOnlyList<BetDexLeague> Leagues, IReadOnlyList<BetDexEvent> Events);
