/*
 * One tag's label, published flag and set of event ids; duplicates count once.
 */
namespace Polymarket.Stock.Browse;

internal sealed record TagTally(string Label, bool Published, HashSet<string> Events)
{
    public int Count => Events.Count;
}
