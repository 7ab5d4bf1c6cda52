/*
 * Names a category by id, slug and display name; PolyScopes matches on Slug.
 */
namespace Polymarket.Stock.Browse;

public sealed record PolyCategory(string Id, string Slug, string Name);
