using SyvoBex.Net.Api;

namespace SyvoBex.Stock.Games;

/// <summary>
/// What BetDex&#39;s sports barely name: the subcategory is what a caller
/// filters by, and the limb decides what game feed can say of it.
/// </summary>
public static class BetDexSports
{
    private const string Tennis = "Tennis";

    /// <summary>An event&#39;s subcategory, picked off the lists its page returned.</summary>
    public static SubcategorySummary? Of(EventSummary e, IReadOnlyList<EventGroupSummary>? groups,
        IReadOnlyList<SubcategorySummary>? subcategories)
    {
        // Only the first group id is considered. A missing link at any step returns null.
        var groupId = e.EventGroup?.Ids?.FirstOrDefault();
        if (groupId is not { Length: > 0 } || groups is null) return null;

        string? subcategoryId = null;
        foreach (var group in groups)
            if (group.Id == groupId)
            {
                // Likewise, only the group's first subcategory id is followed.
                subcategoryId = group.Subcategory?.Ids?.FirstOrDefault();
                break;
            }

        if (subcategoryId is not { Length: > 0 } || subcategories is null) return null;

        foreach (var sport in subcategories)
            if (sport.Id == subcategoryId) return sport;

        return null;
    }

    /// <summary>
    /// Whether a subcategory (or overall game) is tennis, the one sport the
    /// BetDex game feed watches. Case-insensitive, and by name as well as id
    /// in case the casing or the id differs.
    /// </summary>
    public static bool IsTennis(string? sportId, string? sportName) =>
        string.Equals(sportName, Tennis, StringComparison.OrdinalIgnoreCase)
        || string.Equals(sportId, Tennis, StringComparison.OrdinalIgnoreCase);
}
