/*
 * AppliesTo matches only a non-null category whose slug equals "sports" exactly, compared
 * ordinally and with case.
 */
namespace Polymarket.Stock;

public static class PolyScopes
{
    public const string GamesTagId = "100639";
    public const string GamesTagSlug = "games";
    public const string SportsSlug = "sports";

    public static bool AppliesTo(PolyCategory? category) => category is not null && category.Slug == SportsSlug;
}
