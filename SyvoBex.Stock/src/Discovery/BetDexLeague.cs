/*
 * A league identified by id and name, with an optional sport id.
 */
namespace SyvoBex.Stock.Discovery;

public sealed record BetDexLeague(string Id, string Name, string? SportId);
