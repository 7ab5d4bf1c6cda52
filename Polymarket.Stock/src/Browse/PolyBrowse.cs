/*
 * Bundles one browse request: sort, scope, date window and a page count that defaults to three.
 */
namespace Polymarket.Stock.Browse;

public sealed record PolyBrowse
{
    public const int DefaultPages = 3;

    public const int MaxPages = 5;

    public required PolySort Sort { get; init; }
    public required PolyScope Scope { get; init; }
    public required PolyDates Dates { get; init; }

    public int Pages { get; init; } = DefaultPages;
}
