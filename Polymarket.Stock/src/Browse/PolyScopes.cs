/*
 * Holds the games tag and sports slug; a scope applies only when the category's slug is sports,
 * and a null category gives false.
 */
namespace Polymarket.Stock.Browse;

public static class PolyScopes
{
    public const string GamesTagId = "100639";
    public const string GamesTagSlug = "games";
    public const string SportsSlug = "sports";

    public static bool AppliesTo(PolyCategory category) => category is not null && category.Slug == SportsSlug;
}
