/*
 * Immutable record naming a league with its sport, country and logo.
 */
namespace Polymarket.Stock.Browse;

internal sealed record League(string Name, string Sport, string Country, string Logo);
